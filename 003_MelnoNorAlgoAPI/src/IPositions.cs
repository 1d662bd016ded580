namespace MelnoNor.Algo.API
{
    using System.Collections.Generic;

    /// <summary>
    /// accesses the list of all open positions
    /// </summary>
    /// <remarks>
    /// <para>It gives access to the information of the <see cref="IPosition"/> list and
    /// allows <see cref="IPosition"/> selection by index.</para>
    /// </remarks>
    public interface IPositions : IEnumerable<IPosition>
    {
        /// <summary>
        /// Gets the number of open positions for the selected account.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// retrieves a position from the Positions <see cref="IPositions"/> collection.
        /// </summary>
        /// <param name="positionId">
        /// specifies the position Id. 
        /// </param>
        /// <returns>the position.</returns>
        IPosition this[int positionId] { get; }
    }
}
