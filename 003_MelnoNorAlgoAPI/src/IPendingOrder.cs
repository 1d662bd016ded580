using System;

namespace MelnoNor.Algo.API
{
    /// <summary>
    /// contains information about a pending order.
    /// </summary>
    public interface IPendingOrder
    {
        /// <summary>
        /// gets the optional comment string.
        /// </summary>
        string Comment { get; }

        /// <summary>
        /// gets the optional expiration date for this order.
        /// </summary>
        DateTime? ExpirationTime { get; }

        /// <summary>
        /// get's the unique identifier for this order.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the optional order label e.g. algo name.
        /// </summary>
        string Label { get; }

        /// <summary>
        /// gets the order type.
        /// </summary>
        PendingOrderType OrderType { get; }

        /// <summary>
        /// gets the stop loss level of NULL if none exists.
        /// </summary>
        double? StopLoss { get; }

        /// <summary>
        /// gets the stop loss level in pips or NULL of none exists.
        /// </summary>
        double? StopLossPips { get; }

        /// <summary>
        /// gets the symbol code.
        /// </summary>
        string InstrumentCode { get; }

        /// <summary>
        /// gets the take profit level or NULL of none exist.
        /// </summary>
        double? TakeProfit { get; }

        /// <summary>
        /// gets the take profit level in price pips or NULL if none exists.
        /// </summary>
        double? TakeProfitPips { get; }

        /// <summary>
        /// gets the target price.
        /// </summary>
        double TargetPrice { get; }

        /// <summary>
        /// gets the direction of trade request.
        /// </summary>
        TradeSide TradeSide { get; }

        /// <summary>
        /// Quantity is fractional, matching the double quantity passed when placing and modifying
        /// orders.
        /// </summary>
        double Quantity { get; }
    }
}
