// Stand-in for the trading server: accounts, their positions and pending orders, filled from its own prices.
//   client -> server (each answered by RES|requestId|OK|fields... or RES|requestId|ERR|reason):
//     ACCOUNTS                                         -> {account}...   5 fields each
//     POSITIONS|account                                -> {position}...  the open positions, 12 fields each
//     ORDERS|account                                   -> {order}...     the pending orders, 11 fields each
//     ORDER|account|code|side|type|quantity|price|tpPips|slPips
//                                                      -> {position} for a Market order, {order} for a Limit or Stop order
//     MODIFYORDER|orderId|price|quantity|tpPips|slPips -> {order}
//     CANCEL|orderId                                   -> {order}
//     CLOSE|positionId|quantity                        -> {position}     the closed part, its profit realised
//     MODIFY|positionId|tpPips|slPips                  -> {position}
//   server -> client:
//     ACCOUNT|{account}                                 after each change and each price step
//     POSITION|OPENED|{position}, POSITION|CHANGED|{position} (also on each price step), POSITION|CLOSED|{position}
//     ORDER|CREATED|{order}, ORDER|CHANGED|{order}, ORDER|CANCELLED|{order}, ORDER|FILLED|{order}
//   {account}  = id|balance|equity|margin|leverage
//   {position} = id|account|pendingId|code|side|quantity|entryPrice|entryTime|takeProfit|stopLoss|profit|pips
//   {order}    = id|account|code|side|type|quantity|targetPrice|tpPips|slPips|takeProfit|stopLoss
// side is Buy or Sell, type Market, Limit or Stop; an empty pips field or level means none; a pip is the
// symbol's last digit. A market order fills at the ask (Buy) or the bid (Sell); a Limit order fills when the
// price reaches its target from above (Buy) or below (Sell), a Stop order the other way round. The take
// profit and stop loss of a market order are measured from its fill price, of a pending order from its
// target, of a modified position from its current closing price. A pending order whose fill the free margin
// doesn't cover is cancelled. Quantities are lots (ContractSize units of the symbol); the profit of a symbol
// quoted in another currency than USD (USDxxx) is converted at the bid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TradingServer
{
    public class ServerAccount
    {
        public int Id;
        public double Balance;
        public double Leverage;
    }

    public class ServerPosition
    {
        public int Id, AccountId, PendingId;
        public ServerSymbol Symbol;
        public bool Buy;
        public double Quantity, EntryPrice;
        public DateTime EntryTime;
        public double? TakeProfit, StopLoss;

        /// <summary>The price the position closes at: the bid for a buy, the ask for a sell.</summary>
        public double ClosePrice { get { return Buy ? Symbol.Bid : Symbol.Ask; } }

        public double Profit(double quantity)
        {
            double profit = (Buy ? ClosePrice - EntryPrice : EntryPrice - ClosePrice) * quantity * Symbol.ContractSize;
            return Math.Round(Symbol.Code.StartsWith("USD", StringComparison.Ordinal) ? profit / Symbol.Bid : profit, 2);
        }

        public ServerPosition Clone() { return (ServerPosition)MemberwiseClone(); }

        public double Margin(double leverage)
        {
            return Math.Round(Quantity * Symbol.ContractSize * (Symbol.Code.StartsWith("USD", StringComparison.Ordinal) ? 1 : EntryPrice) / leverage, 2);
        }
    }

    public class ServerOrder
    {
        public int Id, AccountId;
        public ServerSymbol Symbol;
        public bool Buy, Limit;
        public double Quantity, TargetPrice;
        public int? TakeProfitPips, StopLossPips;
        public double? TakeProfit { get { return Level(TargetPrice, TakeProfitPips, Buy, Symbol); } }
        public double? StopLoss { get { return Level(TargetPrice, -StopLossPips, Buy, Symbol); } }

        /// <summary>The price that fills the order, once the market reaches its target.</summary>
        public bool Reached
        {
            get
            {
                double price = Buy ? Symbol.Ask : Symbol.Bid;
                return Buy == Limit ? price <= TargetPrice : price >= TargetPrice;
            }
        }

        /// <summary>A price pips away from a base, upwards for a buy's take profit; null without pips.</summary>
        public static double? Level(double basePrice, int? pips, bool buy, ServerSymbol s)
        {
            if (pips == null) { return null; }
            return Math.Round(basePrice + (buy ? 1 : -1) * pips.Value * s.TickSize, s.Digits);
        }
    }

    public class Accounts
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        private readonly Server server;
        private readonly object sync = new object();
        private readonly List<ServerAccount> accounts = new List<ServerAccount>();
        private readonly Dictionary<int, ServerPosition> positions = new Dictionary<int, ServerPosition>();
        private readonly Dictionary<int, ServerOrder> orders = new Dictionary<int, ServerOrder>();
        private int lastId;

        public Accounts(Server server)
        {
            this.server = server;
            accounts.Add(new ServerAccount { Id = 1001, Balance = 1000000, Leverage = 100 });
            accounts.Add(new ServerAccount { Id = 1002, Balance = 10000, Leverage = 50 });
            server.Handlers["ACCOUNTS"] = (c, a) => Locked(() => accounts.SelectMany(Fields).ToArray());
            server.Handlers["POSITIONS"] = (c, a) => Locked(() => positions.Values.Where(p => p.AccountId == Account(a[0]).Id).SelectMany(Fields).ToArray());
            server.Handlers["ORDERS"] = (c, a) => Locked(() => orders.Values.Where(o => o.AccountId == Account(a[0]).Id).SelectMany(Fields).ToArray());
            server.Handlers["ORDER"] = (c, a) => Locked(() => Order(a));
            server.Handlers["MODIFYORDER"] = (c, a) => Locked(() => ModifyOrder(a));
            server.Handlers["CANCEL"] = (c, a) => Locked(() =>
            {
                var o = FindOrder(a[0]);
                orders.Remove(o.Id);
                Push("ORDER", "CANCELLED", Fields(o));
                return Fields(o);
            });
            server.Handlers["CLOSE"] = (c, a) => Locked(() => Close(FindPosition(a[0]), Double(a[1])));
            server.Handlers["MODIFY"] = (c, a) => Locked(() =>
            {
                var p = FindPosition(a[0]);
                p.TakeProfit = ServerOrder.Level(p.ClosePrice, Pips(a[1]), p.Buy, p.Symbol);
                p.StopLoss = ServerOrder.Level(p.ClosePrice, -Pips(a[2]), p.Buy, p.Symbol);
                Push("POSITION", "CHANGED", Fields(p));
                return Fields(p);
            });
            server.Ticked += OnTicked;
        }

        /// <summary>Adds the amount (a stake when below zero) to the account's balance and reports the account;
        /// refused when the balance doesn't cover a stake.</summary>
        public void Transfer(string accountId, double amount)
        {
            lock (sync)
            {
                var a = Account(accountId);
                if (a.Balance + amount < 0) { throw new RefusedException("Not enough balance"); }
                a.Balance += amount;
                Push("ACCOUNT", Fields(a));
            }
        }

        private string[] Locked(Func<string[]> handler)
        {
            lock (sync) { return handler(); }
        }

        private string[] Order(string[] a)
        {
            var account = Account(a[0]);
            var symbol = server.Market.Find(a[1]);
            if (symbol == null) { throw new RefusedException("Unknown symbol " + a[1]); }
            bool buy = Side(a[2]);
            double quantity = Double(a[4]);
            if (!(quantity > 0)) { throw new RefusedException("The quantity must be above zero"); }
            string type = a[3];
            if (type == "Market")
            {
                var p = new ServerPosition
                {
                    Id = ++lastId, AccountId = account.Id, Symbol = symbol, Buy = buy, Quantity = quantity,
                    EntryPrice = buy ? symbol.Ask : symbol.Bid, EntryTime = DateTime.UtcNow,
                };
                p.TakeProfit = ServerOrder.Level(p.EntryPrice, Pips(a[6]), buy, symbol);
                p.StopLoss = ServerOrder.Level(p.EntryPrice, -Pips(a[7]), buy, symbol);
                Open(account, p);
                return Fields(p);
            }
            if (type != "Limit" && type != "Stop") { throw new RefusedException("Unknown order type " + type); }
            var o = new ServerOrder
            {
                Id = ++lastId, AccountId = account.Id, Symbol = symbol, Buy = buy, Limit = type == "Limit", Quantity = quantity,
                TargetPrice = Double(a[5]), TakeProfitPips = Pips(a[6]), StopLossPips = Pips(a[7]),
            };
            if (!(o.TargetPrice > 0)) { throw new RefusedException("The target price must be above zero"); }
            orders[o.Id] = o;
            Push("ORDER", "CREATED", Fields(o));
            return Fields(o);
        }

        private string[] ModifyOrder(string[] a)
        {
            var o = FindOrder(a[0]);
            double price = Double(a[1]), quantity = Double(a[2]);
            if (!(quantity > 0)) { throw new RefusedException("The quantity must be above zero"); }
            if (!(price > 0)) { throw new RefusedException("The target price must be above zero"); }
            o.TargetPrice = price;
            o.Quantity = quantity;
            o.TakeProfitPips = Pips(a[3]);
            o.StopLossPips = Pips(a[4]);
            Push("ORDER", "CHANGED", Fields(o));
            return Fields(o);
        }

        private bool Covers(ServerAccount account, ServerPosition p)
        {
            return p.Margin(account.Leverage) <= Equity(account) - Margin(account);
        }

        /// <summary>Opens the position if the account's free margin covers it.</summary>
        private void Open(ServerAccount account, ServerPosition p)
        {
            if (!Covers(account, p)) { throw new RefusedException("Not enough free margin"); }
            positions[p.Id] = p;
            Push("POSITION", "OPENED", Fields(p));
            Push("ACCOUNT", Fields(account));
        }

        /// <summary>Closes a quantity of the position at its closing price and realises its profit.</summary>
        private string[] Close(ServerPosition p, double quantity)
        {
            if (!(quantity > 0) || quantity > p.Quantity) { throw new RefusedException("The quantity to close must be above zero and at most " + Server.F(p.Quantity)); }
            var account = accounts.First(x => x.Id == p.AccountId);
            var part = p.Clone();
            part.Quantity = quantity;
            account.Balance += p.Profit(quantity);
            p.Quantity -= quantity;
            if (p.Quantity <= 0)
            {
                positions.Remove(p.Id);
                Push("POSITION", "CLOSED", Fields(part));
            }
            else
            {
                Push("POSITION", "CHANGED", Fields(p));
            }
            Push("ACCOUNT", Fields(account));
            return Fields(part);
        }

        /// <summary>Fills the orders whose price is reached (cancels those the free margin doesn't cover), closes positions at their take profit or stop loss, and reports the profits.</summary>
        private void OnTicked()
        {
            lock (sync)
            {
                foreach (var o in orders.Values.Where(x => x.Reached).ToList())
                {
                    orders.Remove(o.Id);
                    var p = new ServerPosition
                    {
                        Id = ++lastId, AccountId = o.AccountId, PendingId = o.Id, Symbol = o.Symbol, Buy = o.Buy, Quantity = o.Quantity,
                        EntryPrice = o.Buy ? o.Symbol.Ask : o.Symbol.Bid, EntryTime = DateTime.UtcNow, TakeProfit = o.TakeProfit, StopLoss = o.StopLoss,
                    };
                    var account = accounts.First(x => x.Id == o.AccountId);
                    if (!Covers(account, p)) { Push("ORDER", "CANCELLED", Fields(o)); continue; }
                    Push("ORDER", "FILLED", Fields(o));
                    Open(account, p);
                }
                foreach (var p in positions.Values.ToList())
                {
                    double price = p.ClosePrice;
                    bool takeProfit = p.TakeProfit.HasValue && (p.Buy ? price >= p.TakeProfit : price <= p.TakeProfit);
                    bool stopLoss = p.StopLoss.HasValue && (p.Buy ? price <= p.StopLoss : price >= p.StopLoss);
                    if (takeProfit || stopLoss) { Close(p, p.Quantity); }
                    else { Push("POSITION", "CHANGED", Fields(p)); }
                }
                foreach (var a in accounts) { Push("ACCOUNT", Fields(a)); }
            }
        }

        private double Equity(ServerAccount a)
        {
            return a.Balance + positions.Values.Where(p => p.AccountId == a.Id).Sum(p => p.Profit(p.Quantity));
        }

        private double Margin(ServerAccount a)
        {
            return positions.Values.Where(p => p.AccountId == a.Id).Sum(p => p.Margin(a.Leverage));
        }

        private ServerAccount Account(string id)
        {
            var a = accounts.FirstOrDefault(x => x.Id.ToString(Invariant) == id);
            if (a == null) { throw new RefusedException("Unknown account " + id); }
            return a;
        }

        private ServerPosition FindPosition(string id)
        {
            ServerPosition p;
            if (!positions.TryGetValue(int.Parse(id, Invariant), out p)) { throw new RefusedException("No open position " + id); }
            return p;
        }

        private ServerOrder FindOrder(string id)
        {
            ServerOrder o;
            if (!orders.TryGetValue(int.Parse(id, Invariant), out o)) { throw new RefusedException("No pending order " + id); }
            return o;
        }

        private static bool Side(string side)
        {
            if (side != "Buy" && side != "Sell") { throw new RefusedException("Unknown side " + side); }
            return side == "Buy";
        }

        private static double Double(string s) { return double.Parse(s, Invariant); }

        private static int? Pips(string s) { return string.IsNullOrEmpty(s) ? (int?)null : int.Parse(s, Invariant); }

        private static string N(double? value) { return value.HasValue ? Server.F(value.Value) : ""; }

        private static string N(int? value) { return value.HasValue ? value.Value.ToString(Invariant) : ""; }

        private void Push(params object[] parts)
        {
            server.Broadcast(parts.SelectMany(x => x as string[] ?? new[] { (string)x }).ToArray());
        }

        private string[] Fields(ServerAccount a)
        {
            return new[] { a.Id.ToString(Invariant), Server.F(a.Balance), Server.F(Equity(a)), Server.F(Margin(a)), Server.F(a.Leverage) };
        }

        private static string[] Fields(ServerPosition p)
        {
            int pips = (int)Math.Round((p.Buy ? p.ClosePrice - p.EntryPrice : p.EntryPrice - p.ClosePrice) / p.Symbol.TickSize);
            return new[]
            {
                p.Id.ToString(Invariant), p.AccountId.ToString(Invariant), p.PendingId.ToString(Invariant), p.Symbol.Code, p.Buy ? "Buy" : "Sell",
                Server.F(p.Quantity), Server.F(p.EntryPrice), p.EntryTime.Ticks.ToString(Invariant), N(p.TakeProfit), N(p.StopLoss),
                Server.F(p.Profit(p.Quantity)), pips.ToString(Invariant),
            };
        }

        private static string[] Fields(ServerOrder o)
        {
            return new[]
            {
                o.Id.ToString(Invariant), o.AccountId.ToString(Invariant), o.Symbol.Code, o.Buy ? "Buy" : "Sell", o.Limit ? "Limit" : "Stop",
                Server.F(o.Quantity), Server.F(o.TargetPrice), N(o.TakeProfitPips), N(o.StopLossPips), N(o.TakeProfit), N(o.StopLoss),
            };
        }
    }
}
