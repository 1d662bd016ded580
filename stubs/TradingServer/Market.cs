// Stand-in for the trading server: the symbols it serves and their current prices.
using System;
using System.Collections.Generic;

namespace TradingServer
{
    /// <summary>
    /// Holds four fixed symbols, found by code ignoring case; SetPrice locks the symbol while it
    /// writes bid, ask and time, so readers taking the same lock see them consistent.
    /// </summary>
    public class ServerSymbol
    {
        public int Id;
        public string Code;
        public string Name;
        public int Digits;
        public double Bid;
        public double Ask;
        public double Spread;
        public DateTime Time;
        /// <summary>The units of a lot.</summary>
        public double ContractSize = 100000;

        public double TickSize { get { return Math.Pow(10, -Digits); } }
    }

    public class Market
    {
        public Market()
        {
            Add(1, "EURUSD", "Euro vs US Dollar", 5, 1.08500, 0.00012);
            Add(2, "GBPUSD", "British Pound vs US Dollar", 5, 1.26700, 0.00015);
            Add(3, "USDJPY", "US Dollar vs Japanese Yen", 3, 151.200, 0.015);
            Add(4, "XAUUSD", "Gold vs US Dollar", 2, 2350.00, 0.40);
            Find("XAUUSD").ContractSize = 100;
        }

        public List<ServerSymbol> Symbols { get; } = new List<ServerSymbol>();

        public ServerSymbol Find(string code)
        {
            return Symbols.Find(s => string.Equals(s.Code, code, StringComparison.OrdinalIgnoreCase));
        }

        private void Add(int id, string code, string name, int digits, double bid, double spread)
        {
            var s = new ServerSymbol { Id = id, Code = code, Name = name, Digits = digits, Spread = spread };
            SetPrice(s, bid);
            Symbols.Add(s);
        }

        /// <summary>Sets the bid, rounded to the symbol's digits, the ask a spread above it, and the time.</summary>
        public void SetPrice(ServerSymbol s, double bid)
        {
            lock (s)
            {
                s.Bid = Math.Round(bid, s.Digits);
                s.Ask = Math.Round(s.Bid + s.Spread, s.Digits);
                s.Time = DateTime.UtcNow;
            }
        }
    }
}
