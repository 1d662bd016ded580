/*
 * Holds one symbol's fixed identity and its live prices. Prices change only through UpdatePrice,
 * which moves the current bid and ask into the previous ones, seeds open, high and low from the
 * first bid, widens high and low, counts the tick and then raises PriceUpdated. Spread, price tick
 * and the formatted prices are worked out from the current fields and DotPosition each time they
 * are read.
 */
using System;
using System.Globalization;
using MelnoNor.Trading.Settings;
using MelnoNor.Trading.Utilities;

namespace MelnoNor.Trading.Data
{
    public class Symbol : ISymbol
    {
        /// <summary>
        /// Until the first UpdatePrice every price is 0 and Time is default(DateTime), which
        /// UpdatePrice takes to mean that no price has been received yet.
        /// </summary>
        public Symbol(int id, string itemCode, string name, byte dotPosition)
        {
            Id = id;
            ItemCode = itemCode;
            Name = name;
            DotPosition = dotPosition;
        }

        public int Id { get; }
        public string ItemCode { get; }
        public string Name { get; }
        public byte DotPosition { get; }
        public double Bid { get; private set; }
        public double Ask { get; private set; }
        public double PreviousBid { get; private set; }
        public double PreviousAsk { get; private set; }
        public double High { get; private set; }
        public double Low { get; private set; }
        public double Open { get; private set; }
        public DateTime Time { get; private set; }
        /// <summary>The last traded price; the server sends none, so 0 (no trade).</summary>
        public double Last { get; private set; }
        /// <summary>The close of the previous session; the first price received stands for it.</summary>
        public double PreviousClose { get { return Open; } }
        public double Spread { get { return Ask - Bid; } }
        public double Volume { get; private set; }
        public double Tick { get; private set; }
        /// <summary>
        /// For DotPosition 5 this gives 10^-5 = 0.00001; for 0 it gives 1.
        /// </summary>
        public double PriceTick { get { return Math.Pow(10, -DotPosition); } }
        public int TypeId { get; set; }
        public string ItemType { get; set; } = string.Empty;
        public int CurrencyId { get; set; }
        public bool Enabled { get; set; } = true;
        /// <summary>The size of one lot in units of the symbol.</summary>
        public double ContractSize { get; set; } = 1;
        public SessionSetting Session { get; set; }
        public string FormattedBid { get { return Format(Bid); } }
        public string FormattedAsk { get { return Format(Ask); } }
        public string FormattedLast { get { return Format(Last); } }
        public string FormattedHigh { get { return Format(High); } }
        public string FormattedLow { get { return Format(Low); } }
        public int MostSignificantDigitLength { get { return 2; } }
        /// <summary>
        /// An odd DotPosition such as 5 or 3 gives 1; an even one such as 4 or 2 gives 0.
        /// </summary>
        public int LeastSignificantDigitLength { get { return DotPosition % 2 == 1 ? 1 : 0; } }

        private string Format(double price)
        {
            return price.ToString(StringConstants.FixedNumberformat(DotPosition), CultureInfo.CurrentCulture);
        }

        public event EventHandler<PriceUpdateEventArgs> PriceUpdated;

        public override string ToString() { return ItemCode; }

        /// <summary>
        /// Takes a new price: the old one becomes the previous price, the first one the open,
        /// and the bid widens the high and low.
        /// </summary>
        public void UpdatePrice(double bid, double ask, DateTime time)
        {
            // Seeding from the first bid is needed because with Low still 0, Math.Min would keep
            // it at 0 for every positive price.
            if (Time == default(DateTime))
            {
                Open = High = Low = bid;
            }
            // On the first update Bid is still 0, so the previous price becomes the new price
            // rather than 0.
            PreviousBid = Bid == 0 ? bid : Bid;
            PreviousAsk = Ask == 0 ? ask : Ask;
            Bid = bid;
            Ask = ask;
            // Example: High 1.1010 and a bid of 1.1025 give High 1.1025 and leave Low unchanged.
            High = Math.Max(High, bid);
            Low = Math.Min(Low, bid);
            Time = time;
            Tick++;
            // Raised last and synchronously, so handlers read every field already updated.
            PriceUpdated?.Invoke(this, new PriceUpdateEventArgs(this));
        }
    }
}
