using System;

namespace MelnoNor.Trading.Data
{
    public class Symbol : ISymbol
    {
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

        public event EventHandler<PriceUpdateEventArgs> PriceUpdated;

        /// <summary>
        /// Takes a new price: the old one becomes the previous price, the first one the open,
        /// and the bid widens the high and low.
        /// </summary>
        public void UpdatePrice(double bid, double ask, DateTime time)
        {
            if (Time == default(DateTime))
            {
                Open = High = Low = bid;
            }
            PreviousBid = Bid == 0 ? bid : Bid;
            PreviousAsk = Ask == 0 ? ask : Ask;
            Bid = bid;
            Ask = ask;
            High = Math.Max(High, bid);
            Low = Math.Min(Low, bid);
            Time = time;
            PriceUpdated?.Invoke(this, new PriceUpdateEventArgs(this));
        }
    }
}
