using System;

namespace MelnoNor.Trading.Components.WPF.PriceTicker
{
    /// <summary>
    /// A information of tickerSymbol.
    /// </summary>
    [Serializable]
    public class TickerSymbolSerializationInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TickerSymbolSerializationInfo"/> class.
        /// </summary>
        /// <param name="tickerSymbol">The ticker symbol.</param>
        public TickerSymbolSerializationInfo(TickerSymbol tickerSymbol)
        {
            // A snapshot taken at construction; later price changes are not reflected. A null
            // tickerSymbol throws NullReferenceException here.
            this.ItemCode = tickerSymbol.ItemCode;
            this.Ask = tickerSymbol.Ask;
            this.Bid = tickerSymbol.Bid;
            this.PreviousClose = tickerSymbol.PreviousClose;
            // Last stores LastOrBid, so a symbol with no trade (last 0) and a bid of 1.25
            // serializes Last as 1.25.
            this.Last = tickerSymbol.LastOrBid;
            this.DotPosition = tickerSymbol.DotPosition;
        }

        /// <summary>
        /// Gets the item code.
        /// </summary>
        /// <value>
        /// The item code.
        /// </value>
        public string ItemCode { get; private set; }

        /// <summary>
        /// Gets the price.
        /// </summary>
        /// <value>
        /// The price.
        /// </value>
        public double Bid { get; private set; }

        /// <summary>
        /// Gets the ask.
        /// </summary>
        /// <value>
        /// The ask.
        /// </value>
        public double Ask { get; private set; }

        /// <summary>
        /// Gets the previous close.
        /// </summary>
        /// <value>
        /// The previous close.
        /// </value>
        public double PreviousClose { get; private set; }

        /// <summary>
        /// Gets the last.
        /// </summary>
        /// <value>
        /// The last.
        /// </value>
        public double Last { get; private set; }

        /// <summary>
        /// Gets or sets the dot position.
        /// </summary>
        /// <value>
        /// The dot position.
        /// </value>
        public byte DotPosition { get; set; }
    }
}
