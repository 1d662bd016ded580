using System;

namespace MelnoNor.Algo.API
{
    /// <summary>
    /// contains information on an open position.
    /// </summary>
    public interface IPosition
    {
        /// <summary>
        /// gets the position id.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// gets the pending id of the pending order which generated this position.
        /// </summary>
        int PendingId { get; }

        /// <summary>
        /// gets the instrument code.
        /// </summary>
        string InstrumentCode { get; }

        /// <summary>
        /// gets the trade side.
        /// </summary>
        TradeSide TradeSide { get; }

        /// <summary>
        /// gets the quantity.
        /// </summary>
        double Quantity { get; }

        /// <summary>
        /// gets the entry price.
        /// </summary>
        double EntryPrice { get; }

        /// <summary>
        /// gets the entry time.
        /// </summary>
        DateTime EntryTime { get; }

        /// <summary>
        /// gets the unrealized profit.
        /// </summary>
        double UnrealizedProfit { get; }

        /// <summary>
        /// gets the pips.
        /// </summary>
        int Pips { get; }

        /// <summary>
        /// gets the take profit level or NULL if none exist.
        /// </summary>
        double? TakeProfit { get; }

        /// <summary>
        /// gets the stop loss level or NULL if none exists.
        /// </summary>
        double? StopLoss { get; }

        /// <summary>
        /// gets the commissions charged.
        /// </summary>
        double Commissions { get; }
    }
}
