// Stand-in for the trading server: the trading session each symbol is in and its market depth.
//   client -> server (answered by RES|requestId|OK|fields...):
//     SESSIONS                                 -> {code|session|argb}...   the session of each symbol, 3 fields each
//   server -> client:
//     SESSION|code|session|argb                when a symbol's session changes (checked on each price step)
//     DEPTH|code|bid|bidQty|ask|askQty|...     on each price step: five levels, best first, 4 fields each
// The session follows the hour in UTC: Asia from 0, Europe from 7, America from 13, Pacific from 21;
// argb is its colour as a signed 32-bit ARGB number. Depth levels are a tick apart from the best
// bid and ask, their quantities (lots) drawn at random.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TradingServer
{
    public class MarketData
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        public const int DepthLevels = 5;
        private readonly Server server;
        private readonly Random random = new Random();
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();

        public MarketData(Server server)
        {
            this.server = server;
            server.Handlers["SESSIONS"] = (c, a) => server.Market.Symbols.SelectMany(s => Session(s.Code, DateTime.UtcNow)).ToArray();
            server.Ticked += OnTicked;
        }

        /// <summary>The session of the hour (UTC) and its colour.</summary>
        public static string[] Session(string code, DateTime utc)
        {
            int h = utc.Hour;
            if (h < 7) { return new[] { code, "Asia", "-2830136" }; }          // light gold
            if (h < 13) { return new[] { code, "Europe", "-6045190" }; }       // light blue
            if (h < 21) { return new[] { code, "America", "-5374161" }; }      // light green
            return new[] { code, "Pacific", "-3368449" };                      // light violet
        }

        private void OnTicked()
        {
            foreach (var s in server.Market.Symbols)
            {
                var session = Session(s.Code, DateTime.UtcNow);
                string old;
                lock (sessions)
                {
                    sessions.TryGetValue(s.Code, out old);
                    sessions[s.Code] = session[1];
                }
                if (old != null && old != session[1]) { server.Broadcast(new[] { "SESSION" }.Concat(session).ToArray()); }

                var fields = new List<string> { "DEPTH", s.Code };
                double bid, ask;
                lock (s) { bid = s.Bid; ask = s.Ask; }
                for (int i = 0; i < DepthLevels; i++)
                {
                    int bq, aq;
                    lock (random) { bq = random.Next(1, 21); aq = random.Next(1, 21); }
                    fields.Add(Server.F(Math.Round(bid - i * s.TickSize, s.Digits)));
                    fields.Add(bq.ToString(Invariant));
                    fields.Add(Server.F(Math.Round(ask + i * s.TickSize, s.Digits)));
                    fields.Add(aq.ToString(Invariant));
                }
                server.Broadcast(fields.ToArray());
            }
        }
    }
}
