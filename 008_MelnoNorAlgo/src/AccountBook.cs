using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MelnoNor.Algo.API;
using MelnoNor.Trading.Connection;

namespace MelnoNor.Algo
{
    /// <summary>
    /// Made once per id by the book and updated in place, so a script's reference stays current.
    /// </summary>
    public class AlgoAccount : IAlgoAccount
    {
        private readonly AccountBook book;

        internal AlgoAccount(AccountBook book, int id)
        {
            this.book = book;
            Id = id;
        }

        public int Id { get; }
        public double Balance { get; private set; }
        public double Equity { get; private set; }
        public double Margin { get; private set; }
        /// <summary>
        /// E.g. equity 1000 and margin 250 leave 750.
        /// </summary>
        public double FreeMargin { get { return Equity - Margin; } }
        public double Leverage { get; private set; }
        /// <summary>
        /// Each read takes a new snapshot under the book's lock; a list already taken doesn't
        /// change with later pushes.
        /// </summary>
        public IPositions Positions { get { return book.PositionsOf(Id); } }
        public IPendingOrders PendingOrders { get { return book.PendingOrdersOf(Id); } }

        /// <summary>Reads id|balance|equity|margin|leverage from index i.</summary>
        internal void Update(string[] f, int i)
        {
            Balance = AccountBook.Double(f[i + 1]);
            Equity = AccountBook.Double(f[i + 2]);
            Margin = AccountBook.Double(f[i + 3]);
            Leverage = AccountBook.Double(f[i + 4]);
        }
    }

    public class Position : IPosition
    {
        internal Position(int id)
        {
            Id = id;
        }

        public int Id { get; }
        public int AccountId { get; private set; }
        public int PendingId { get; private set; }
        public string InstrumentCode { get; private set; }
        public TradeSide TradeSide { get; private set; }
        public double Quantity { get; private set; }
        public double EntryPrice { get; private set; }
        public DateTime EntryTime { get; private set; }
        /// <summary>The profit at the closing price; once closed, the profit realised.</summary>
        public double UnrealizedProfit { get; private set; }
        public int Pips { get; private set; }
        public double? TakeProfit { get; private set; }
        public double? StopLoss { get; private set; }
        public double Commissions { get { return 0; } }
        public bool IsOpen { get; internal set; }

        /// <summary>Reads the 12 fields of a position from index i.</summary>
        internal void Update(string[] f, int i)
        {
            // Layout from i: id, account, pending id, code, side, quantity, entry price, entry
            // time, take profit, stop loss, profit, pips.
            AccountId = AccountBook.Int(f[i + 1]);
            PendingId = AccountBook.Int(f[i + 2]);
            InstrumentCode = f[i + 3];
            TradeSide = (TradeSide)Enum.Parse(typeof(TradeSide), f[i + 4]);
            Quantity = AccountBook.Double(f[i + 5]);
            EntryPrice = AccountBook.Double(f[i + 6]);
            EntryTime = TradingServerConnection.ParseTime(f[i + 7]);
            TakeProfit = AccountBook.Level(f[i + 8]);
            StopLoss = AccountBook.Level(f[i + 9]);
            UnrealizedProfit = AccountBook.Double(f[i + 10]);
            Pips = AccountBook.Int(f[i + 11]);
        }
    }

    public class PendingOrder : IPendingOrder
    {
        internal PendingOrder(int id)
        {
            Id = id;
        }

        public int Id { get; }
        public int AccountId { get; private set; }
        public string Comment { get { return null; } }
        public DateTime? ExpirationTime { get { return null; } }
        public string Label { get { return null; } }
        public PendingOrderType OrderType { get; private set; }
        public string InstrumentCode { get; private set; }
        public TradeSide TradeSide { get; private set; }
        public double Quantity { get; private set; }
        public double TargetPrice { get; private set; }
        public double? TakeProfitPips { get; private set; }
        public double? StopLossPips { get; private set; }
        public double? TakeProfit { get; private set; }
        public double? StopLoss { get; private set; }

        /// <summary>Reads the 11 fields of an order from index i.</summary>
        internal void Update(string[] f, int i)
        {
            // Layout from i: id, account, code, side, type, quantity, target price, take profit
            // and stop loss in pips, then as prices.
            AccountId = AccountBook.Int(f[i + 1]);
            InstrumentCode = f[i + 2];
            TradeSide = (TradeSide)Enum.Parse(typeof(TradeSide), f[i + 3]);
            OrderType = (PendingOrderType)Enum.Parse(typeof(PendingOrderType), f[i + 4]);
            Quantity = AccountBook.Double(f[i + 5]);
            TargetPrice = AccountBook.Double(f[i + 6]);
            TakeProfitPips = AccountBook.Level(f[i + 7]);
            StopLossPips = AccountBook.Level(f[i + 8]);
            TakeProfit = AccountBook.Level(f[i + 9]);
            StopLoss = AccountBook.Level(f[i + 10]);
        }
    }

    /// <summary>A list of positions or orders found by their id.</summary>
    public class IdList<T> : IPositions, IPendingOrders where T : class
    {
        private readonly IList<T> items;
        private readonly Func<T, int> id;

        public IdList(IEnumerable<T> items, Func<T, int> id)
        {
            // Copied, so later changes to the source don't show in this list.
            this.items = items.ToList();
            this.id = id;
        }

        public int Count { get { return items.Count; } }

        public T this[int itemId] { get { return items.FirstOrDefault(x => id(x) == itemId); } }

        /// <summary>
        /// The as cast gives null when T isn't the asked interface, and OfType below yields nothing
        /// then.
        /// </summary>
        IPosition IPositions.this[int positionId] { get { return this[positionId] as IPosition; } }
        IPendingOrder IPendingOrders.this[int pendingId] { get { return this[pendingId] as IPendingOrder; } }

        IEnumerator<IPosition> IEnumerable<IPosition>.GetEnumerator() { return items.OfType<IPosition>().GetEnumerator(); }
        IEnumerator<IPendingOrder> IEnumerable<IPendingOrder>.GetEnumerator() { return items.OfType<IPendingOrder>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>
    /// The accounts, open positions and pending orders of a connection, kept up to date from the
    /// server's pushes; one book per connection. Each position and order is one object for its life.
    /// </summary>
    public class AccountBook
    {
        /// <summary>
        /// One book per connection; the table holds the connection weakly, so the book is collected
        /// with it.
        /// </summary>
        private static readonly ConditionalWeakTable<TradingServerConnection, AccountBook> books = new ConditionalWeakTable<TradingServerConnection, AccountBook>();
        private readonly object sync = new object();
        private readonly Dictionary<int, AlgoAccount> accounts = new Dictionary<int, AlgoAccount>();
        private readonly Dictionary<int, Position> positions = new Dictionary<int, Position>();
        private readonly Dictionary<int, PendingOrder> orders = new Dictionary<int, PendingOrder>();
        /// <summary>
        /// Orders keeps every order seen so its object stays the same; openOrders says which are
        /// still pending.
        /// </summary>
        private readonly HashSet<int> openOrders = new HashSet<int>();

        private AccountBook(TradingServerConnection connection)
        {
            Connection = connection;
            // Subscribed before the load starts so pushes during it are applied, not missed; both
            // paths update the same objects.
            connection.MessageReceived += OnMessage;
            Loaded = LoadAsync();
        }

        public static AccountBook Of(TradingServerConnection connection)
        {
            return books.GetValue(connection, c => new AccountBook(c));
        }

        public TradingServerConnection Connection { get; }

        /// <summary>Ends when the accounts, their positions and orders have arrived.</summary>
        public Task Loaded { get; }

        /// <summary>Raised on the connection's thread as the server reports them.</summary>
        public event Action<Position> PositionOpened;
        public event Action<Position> PositionClosed;
        public event Action<PendingOrder> PendingOrderCreated;

        public IList<AlgoAccount> Accounts
        {
            get { lock (sync) { return accounts.Values.OrderBy(a => a.Id).ToList(); } }
        }

        public AlgoAccount Account(int id)
        {
            lock (sync) { AlgoAccount a; return accounts.TryGetValue(id, out a) ? a : null; }
        }

        public IdList<Position> PositionsOf(int accountId)
        {
            // Closed positions stay in the dictionary, so FindPosition still finds them, but are
            // left out here.
            lock (sync) { return new IdList<Position>(positions.Values.Where(p => p.IsOpen && p.AccountId == accountId).OrderBy(p => p.Id), p => p.Id); }
        }

        public IdList<PendingOrder> PendingOrdersOf(int accountId)
        {
            lock (sync) { return new IdList<PendingOrder>(orders.Values.Where(o => openOrders.Contains(o.Id) && o.AccountId == accountId).OrderBy(o => o.Id), o => o.Id); }
        }

        private async Task LoadAsync()
        {
            var f = await Connection.RequestAsync("ACCOUNTS").ConfigureAwait(false);
            // Five fields per account; fields short of a whole record are ignored, e.g. 12 fields
            // give 2 accounts.
            for (int i = 0; i + 4 < f.Length; i += 5) { UpdateAccount(f, i); }
            // Accounts is a copy, so accounts pushed during the loop don't disturb it.
            foreach (var account in Accounts)
            {
                var p = await Connection.RequestAsync("POSITIONS", account.Id).ConfigureAwait(false);
                // Twelve fields per position and, below, eleven per order; each is marked open.
                for (int i = 0; i + 11 < p.Length; i += 12) { UpdatePosition(p, i, true); }
                var o = await Connection.RequestAsync("ORDERS", account.Id).ConfigureAwait(false);
                for (int i = 0; i + 10 < o.Length; i += 11) { UpdateOrder(o, i, true); }
            }
        }

        private void UpdateAccount(string[] f, int i)
        {
            lock (sync)
            {
                int id = Int(f[i]);
                AlgoAccount a;
                if (!accounts.TryGetValue(id, out a)) { accounts[id] = a = new AlgoAccount(this, id); }
                a.Update(f, i);
            }
        }

        /// <summary>The position of these fields, its object made once and updated since.</summary>
        internal Position UpdatePosition(string[] f, int i, bool? open)
        {
            lock (sync)
            {
                int id = Int(f[i]);
                Position p;
                // A position seen first starts open; a null open leaves the state as it is.
                if (!positions.TryGetValue(id, out p)) { positions[id] = p = new Position(id) { IsOpen = true }; }
                if (open.HasValue) { p.IsOpen = open.Value; }
                // A closed position is changed only by a closing push, so later pushes don't
                // overwrite its realised profit.
                if (p.IsOpen || open == false) { p.Update(f, i); }
                return p;
            }
        }

        public Position FindPosition(int id)
        {
            lock (sync) { Position p; return positions.TryGetValue(id, out p) ? p : null; }
        }

        internal PendingOrder UpdateOrder(string[] f, int i, bool? open)
        {
            lock (sync)
            {
                int id = Int(f[i]);
                PendingOrder o;
                // A new order starts open; the lines below then apply the given state. Unlike a
                // position, its fields are always updated.
                if (!orders.TryGetValue(id, out o)) { orders[id] = o = new PendingOrder(id); openOrders.Add(id); }
                if (open == true) { openOrders.Add(id); }
                if (open == false) { openOrders.Remove(id); }
                o.Update(f, i);
                return o;
            }
        }

        private void OnMessage(object sender, ServerMessageEventArgs e)
        {
            var f = e.Fields;
            // f[0] is the kind; POSITION and ORDER carry a status at f[1] and their record from
            // f[2]. Other kinds are ignored; events are raised outside the lock.
            switch (f[0])
            {
                case "ACCOUNT":
                    UpdateAccount(f, 1);
                    break;
                case "POSITION":
                    bool wasOpen;
                    // Read before the update so PositionClosed is raised once, for the first
                    // CLOSED of an open position.
                    lock (sync) { Position known; wasOpen = positions.TryGetValue(Int(f[2]), out known) && known.IsOpen; }
                    var p = UpdatePosition(f, 2, f[1] == "CLOSED" ? false : (bool?)null);
                    // Raised on every OPENED push, even for a position already known.
                    if (f[1] == "OPENED") { PositionOpened?.Invoke(p); }
                    if (f[1] == "CLOSED" && wasOpen) { PositionClosed?.Invoke(p); }
                    break;
                case "ORDER":
                    // Any status but CREATED or CHANGED takes the order off the open list.
                    var o = UpdateOrder(f, 2, f[1] == "CREATED" || f[1] == "CHANGED" ? true : false);
                    if (f[1] == "CREATED") { PendingOrderCreated?.Invoke(o); }
                    break;
            }
        }

        internal static double Double(string s) { return TradingServerConnection.ParseDouble(s); }

        internal static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>
        /// Null or empty means no level.
        /// </summary>
        internal static double? Level(string s) { return string.IsNullOrEmpty(s) ? (double?)null : Double(s); }
    }
}
