using System.Collections;

namespace MelnoNor.Algo.API
{
    /// <summary>
    /// base interface which is used by derived interfaces which provide simple data sets.
    /// </summary>
    public interface IDataSeries: IEnumerable
    {
        /// <summary>
        /// Enumeration is untyped here; derived interfaces add the element type.
        /// </summary>
        string Name { get; }
    }
}
