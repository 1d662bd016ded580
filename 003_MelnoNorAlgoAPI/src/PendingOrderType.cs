using System;

namespace MelnoNor.Algo.API
{
    /// <summary>
    /// See <see cref="IPendingOrder.OrderType"/>
    /// </summary>
    public enum PendingOrderType
    {
        /// <summary>
        /// Type of pending order means Limit.
        /// </summary>
        Limit = 0,

        /// <summary>
        /// type of pending order means Stop.
        /// </summary>
        Stop = 1
    }
}
