using System;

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

        /// <summary>Raised on the connection's thread each time the prices change.</summary>
        event EventHandler<PriceUpdateEventArgs> PriceUpdated;
    }

    public class PriceUpdateEventArgs : EventArgs
    {
        public PriceUpdateEventArgs(ISymbol symbol) { Symbol = symbol; }

        public ISymbol Symbol { get; }
    }
}
