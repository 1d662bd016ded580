// Stand-in for the trading server: the bars (OHLC of the bid) of each symbol, a history made by
// the same random walk that moves the prices, then live bars built from the prices as they move.
//   client -> server: REQ|requestId|BARS|code|count
//   server -> client: RES|requestId|OK|time|open|high|low|close|volume|time|...   the last `count` closed bars, oldest first, 6 fields each
//                     BAR|code|time|open|high|low|close|volume                     each bar as it closes
// A bar's time is its opening time in UTC ticks; volume is its count of prices.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TradingServer
{
    public class ServerBar
    {
        public DateTime Time;
        public double Open, High, Low, Close;
        public int Volume;

        public void Add(double price)
        {
            if (Volume == 0) { Open = High = Low = price; }
            High = Math.Max(High, price);
            Low = Math.Min(Low, price);
            Close = price;
            Volume++;
        }

        public string[] Fields()
        {
            return new[] { Time.Ticks.ToString(CultureInfo.InvariantCulture), Server.F(Open), Server.F(High), Server.F(Low), Server.F(Close), Volume.ToString(CultureInfo.InvariantCulture) };
        }
    }

    public class BarHistory
    {
        private readonly Server server;
        private readonly Dictionary<ServerSymbol, List<ServerBar>> closed = new Dictionary<ServerSymbol, List<ServerBar>>();
        private readonly Dictionary<ServerSymbol, ServerBar> current = new Dictionary<ServerSymbol, ServerBar>();

        public BarHistory(Server server, TimeSpan period, int historyCount, int pricesPerBar)
        {
            this.server = server;
            Period = period;
            var random = new Random();
            DateTime start = Floor(DateTime.UtcNow);
            foreach (var s in server.Market.Symbols)
            {
                // The walk runs backwards from the current bid, so the history ends where the prices start.
                var prices = new double[historyCount * pricesPerBar];
                double price = s.Bid;
                for (int i = prices.Length - 1; i >= 0; i--)
                {
                    prices[i] = price;
                    price = Math.Max(s.TickSize, Math.Round(price - (random.NextDouble() - 0.5) * 10 * s.TickSize, s.Digits));
                }
                var bars = new List<ServerBar>();
                for (int b = 0; b < historyCount; b++)
                {
                    var bar = new ServerBar { Time = start - TimeSpan.FromTicks(Period.Ticks * (historyCount - b)) };
                    for (int i = 0; i < pricesPerBar; i++) { bar.Add(prices[b * pricesPerBar + i]); }
                    bars.Add(bar);
                }
                closed[s] = bars;
                current[s] = new ServerBar { Time = start };
            }
            server.Handlers["BARS"] = (session, args) => Closed(Symbol(args[0]), int.Parse(args[1], CultureInfo.InvariantCulture)).SelectMany(b => b.Fields()).ToArray();
            server.Ticked += OnTicked;
        }

        /// <summary>The length of a bar.</summary>
        public TimeSpan Period { get; }

        public IList<ServerBar> Closed(ServerSymbol symbol, int count)
        {
            lock (this) { var bars = closed[symbol]; return bars.Skip(Math.Max(0, bars.Count - count)).ToList(); }
        }

        private ServerSymbol Symbol(string code)
        {
            var s = server.Market.Find(code);
            if (s == null) { throw new RefusedException("Unknown symbol " + code); }
            return s;
        }

        private DateTime Floor(DateTime time)
        {
            return new DateTime(time.Ticks - time.Ticks % Period.Ticks, DateTimeKind.Utc);
        }

        /// <summary>Each price goes into its symbol's bar; a price past the bar's end closes it first.</summary>
        private void OnTicked()
        {
            lock (this)
            {
                foreach (var s in server.Market.Symbols)
                {
                    if (s.Time >= current[s].Time + Period) { Close(s, Floor(s.Time)); }
                    current[s].Add(s.Bid);
                }
            }
        }

        /// <summary>Closes every symbol's bar now, as if its period had ended.</summary>
        public void CloseBars()
        {
            lock (this)
            {
                foreach (var s in server.Market.Symbols)
                {
                    Close(s, current[s].Time + Period);
                    current[s].Add(s.Bid);
                }
            }
        }

        private void Close(ServerSymbol s, DateTime next)
        {
            var bar = current[s];
            if (bar.Volume > 0)
            {
                closed[s].Add(bar);
                server.Broadcast(new[] { "BAR", s.Code }.Concat(bar.Fields()).ToArray());
            }
            current[s] = new ServerBar { Time = next > bar.Time ? next : bar.Time + Period };
        }
    }
}
