// Stand-in for the trading server: binary option contracts on its symbols, their orders and their settlement.
//   client -> server (answered by RES|requestId|OK|fields... or RES|requestId|ERR|reason):
//     BOCONTRACTS                                   -> {contract}...   the open contracts, 7 fields each
//     BOORDER|account|contractId|mode|amount        -> {option}        mode Up or Down; the stake leaves the balance
//   server -> client:
//     BOCONTRACT|OPENED|{contract}, BOCONTRACT|CLOSED|{contract}   a contract opens when the last one of its
//                                                                  symbol and interval expires
//     BOORDER|SETTLED|{option}                                     at the contract's expiry, then ACCOUNT|{account}
//   {contract} = id|code|interval|expiryTicks|payoutPercent|lockOutSeconds|status   (interval in seconds, status Active or Closed)
//   {option}   = id|account|contractId|code|mode|amount|strike|expiryTicks|status|closePrice|paid
// Each symbol has a contract of 60 seconds (payout 80%) and one of 300 seconds (85%), expiring at the
// next whole multiple of the interval (UTC); orders are refused within the lock-out (10 seconds) before
// the expiry. The strike is the bid when the order arrives; at the expiry an Up option wins when the
// bid is above the strike, a Down option when it is below, and is paid its stake plus the payout; an
// unchanged bid (status Tie) returns the stake; a lost option pays nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TradingServer
{
    public class ServerContract
    {
        public int Id;
        public ServerSymbol Symbol;
        public int Interval;
        public DateTime Expiry;
        public double Payout;
        public double LockOut = 10;
        public bool Closed;
    }

    public class ServerBinaryOption
    {
        public int Id, AccountId;
        public ServerContract Contract;
        public bool Up;
        public double Amount, Strike, ClosePrice, Paid;
        public string Status = "Open";
    }

    public class BinaryOptions
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        private readonly Server server;
        private readonly object sync = new object();
        private readonly List<ServerContract> contracts = new List<ServerContract>();
        private readonly List<ServerBinaryOption> options = new List<ServerBinaryOption>();
        private int lastId;

        public BinaryOptions(Server server)
        {
            this.server = server;
            foreach (var s in server.Market.Symbols)
            {
                Open(s, 60, 80, DateTime.UtcNow);
                Open(s, 300, 85, DateTime.UtcNow);
            }
            server.Handlers["BOCONTRACTS"] = (c, a) => { lock (sync) { return contracts.Where(x => !x.Closed).SelectMany(Fields).ToArray(); } };
            server.Handlers["BOORDER"] = (c, a) => { lock (sync) { return Fields(Place(a)); } };
            server.Ticked += OnTicked;
        }

        private ServerContract Open(ServerSymbol s, int interval, double payout, DateTime now)
        {
            long step = TimeSpan.FromSeconds(interval).Ticks;
            var c = new ServerContract
            {
                Id = ++lastId, Symbol = s, Interval = interval, Payout = payout,
                Expiry = new DateTime((now.Ticks / step + 1) * step, DateTimeKind.Utc),
            };
            contracts.Add(c);
            return c;
        }

        private ServerBinaryOption Place(string[] a)
        {
            var contract = contracts.FirstOrDefault(x => x.Id.ToString(Invariant) == a[1]);
            if (contract == null || contract.Closed) { throw new RefusedException("No open contract " + a[1]); }
            if (DateTime.UtcNow > contract.Expiry.AddSeconds(-contract.LockOut)) { throw new RefusedException("The contract is in its lock-out"); }
            if (a[2] != "Up" && a[2] != "Down") { throw new RefusedException("Unknown mode " + a[2]); }
            double amount = double.Parse(a[3], Invariant);
            if (!(amount > 0)) { throw new RefusedException("The amount must be above zero"); }
            server.Accounts.Transfer(a[0], -amount);
            var o = new ServerBinaryOption
            {
                Id = ++lastId, AccountId = int.Parse(a[0], Invariant), Contract = contract, Up = a[2] == "Up", Amount = amount,
            };
            lock (contract.Symbol) { o.Strike = contract.Symbol.Bid; }
            options.Add(o);
            return o;
        }

        /// <summary>Settles the options of each expired contract and opens its successor.</summary>
        private void OnTicked()
        {
            var now = DateTime.UtcNow;
            lock (sync)
            {
                foreach (var c in contracts.Where(x => !x.Closed && x.Expiry <= now).ToList())
                {
                    c.Closed = true;
                    contracts.Remove(c);
                    server.Broadcast(new[] { "BOCONTRACT", "CLOSED" }.Concat(Fields(c)).ToArray());
                    double price;
                    lock (c.Symbol) { price = c.Symbol.Bid; }
                    foreach (var o in options.Where(x => x.Contract == c).ToList())
                    {
                        options.Remove(o);
                        o.ClosePrice = price;
                        bool tie = price == o.Strike, won = o.Up ? price > o.Strike : price < o.Strike;
                        o.Status = tie ? "Tie" : won ? "Won" : "Lost";
                        o.Paid = tie ? o.Amount : won ? Math.Round(o.Amount * (1 + c.Payout / 100), 2) : 0;
                        if (o.Paid > 0) { server.Accounts.Transfer(o.AccountId.ToString(Invariant), o.Paid); }
                        server.Broadcast(new[] { "BOORDER", "SETTLED" }.Concat(Fields(o)).ToArray());
                    }
                    var next = Open(c.Symbol, c.Interval, c.Payout, now);
                    server.Broadcast(new[] { "BOCONTRACT", "OPENED" }.Concat(Fields(next)).ToArray());
                }
            }
        }

        private static string[] Fields(ServerContract c)
        {
            return new[]
            {
                c.Id.ToString(Invariant), c.Symbol.Code, c.Interval.ToString(Invariant), c.Expiry.Ticks.ToString(Invariant),
                Server.F(c.Payout), Server.F(c.LockOut), c.Closed ? "Closed" : "Active",
            };
        }

        private static string[] Fields(ServerBinaryOption o)
        {
            return new[]
            {
                o.Id.ToString(Invariant), o.AccountId.ToString(Invariant), o.Contract.Id.ToString(Invariant), o.Contract.Symbol.Code,
                o.Up ? "Up" : "Down", Server.F(o.Amount), Server.F(o.Strike), o.Contract.Expiry.Ticks.ToString(Invariant), o.Status,
                Server.F(o.ClosePrice), Server.F(o.Paid),
            };
        }
    }
}
