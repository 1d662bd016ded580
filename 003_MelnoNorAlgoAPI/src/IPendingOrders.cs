using System.Collections.Generic;

namespace MelnoNor.Algo.API
{
    /// <summary>
    /// accesses the list of active pending orders
    /// </summary>
    /// <remarks>
    /// <para>It gives access to the information of the <see cref="IPendingOrder"/> list and
    /// allows <see cref="IPendingOrder"/> selection by index.</para>
    /// </remarks>
    public interface IPendingOrders : IEnumerable<IPendingOrder>
    {
        /// <summary>
        /// Gets the number of active pending orders for the selected account.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// retrieves the specified pending order from the <see cref="IPendingOrders"/> collection.
        /// </summary>
        /// <param name="pendingId">
        /// specifies the id of the <see cref="IPendingOrder"/>. 
        /// </param>
        /// <returns>the pending order.</returns>
        IPendingOrder this[int pendingId] { get; }
    }
}
