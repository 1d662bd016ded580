using System.Collections.Generic;

namespace MelnoNor.Algo.API.Collections
{
    /// <summary>
    /// Represent a simple readonly list of <see cref="IIndicatorData"/>. The readonly list
    /// extend IEnumerable so the content of the list can be looped through.
    /// </summary>
    public interface IReadonlyCollection<out T> : IEnumerable<T>
    {
        /// <summary>
        /// Gets the number of IIndicatorData objects in the IReadonlyCollection
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets an IIndicatorData objects by index.
        /// </summary>
        T this[int index] { get; }
    }
}
