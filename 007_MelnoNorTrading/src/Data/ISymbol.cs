using System;
using MelnoNor.Trading.Settings;

namespace MelnoNor.Trading.Data
{
    /// <summary>
    /// A tradable symbol and its current prices, updated from the trading server.
    /// </summary>
    public interface ISymbol
    {
        int Id { get; }
        string ItemCode { get; }
        string Name { get; }
        /// <summary>The number of decimal places of the symbol's prices.</summary>
        byte DotPosition { get; }
        double Bid { get; }
        double Ask { get; }
        double PreviousBid { get; }
        double PreviousAsk { get; }
        double High { get; }
        double Low { get; }
        double Open { get; }
        DateTime Time { get; }
        double Last { get; }
        double PreviousClose { get; }
        double Spread { get; }
        double Volume { get; }
        /// <summary>The count of price updates received.</summary>
        double Tick { get; }
        /// <summary>The smallest step of a price: one unit of the last decimal place.</summary>
        double PriceTick { get; }
        int TypeId { get; }
        string ItemType { get; }
        int CurrencyId { get; }
        bool Enabled { get; }
        string FormattedBid { get; }
        string FormattedAsk { get; }
        string FormattedLast { get; }
        string FormattedHigh { get; }
        string FormattedLow { get; }
        /// <summary>The count of digits shown large in a price (the big figure's pips).</summary>
        int MostSignificantDigitLength { get; }
        /// <summary>The count of digits after the pips (the fractional pip), shown small.</summary>
        int LeastSignificantDigitLength { get; }
        /// <summary>The trading session the symbol is in; null when none is set.</summary>
        SessionSetting Session { get; }

        /// <summary>Raised on the connection's thread each time the prices change.</summary>
        event EventHandler<PriceUpdateEventArgs> PriceUpdated;
    }

    public class PriceUpdateEventArgs : EventArgs
    {
        public PriceUpdateEventArgs(ISymbol symbol) { Symbol = symbol; }

        public ISymbol Symbol { get; }
    }
}
