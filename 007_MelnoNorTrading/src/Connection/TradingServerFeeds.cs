using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using MelnoNor.Trading.BinaryOptions;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.DealingRates;
using MelnoNor.Trading.Settings;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Connection
{
    /// <summary>
    /// What the components read from the trading server besides prices: the accounts, the sessions
    /// of the symbols, their market depth, the binary option contracts and the server's clock. Loaded
    /// once the symbols have arrived, then kept up by the server's pushes (ACCOUNT, SESSION, DEPTH,
    /// BOCONTRACT, BOORDER).
    /// </summary>
    public class TradingServerFeeds
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        private readonly List<Account> accounts = new List<Account>();
        private readonly List<BinaryOptionContract> contracts = new List<BinaryOptionContract>();

        public TradingServerFeeds(TradingServerConnection connection)
        {
            Connection = connection;
            connection.MessageReceived += Connection_MessageReceived;
        }

        public TradingServerConnection Connection { get; }

        public Account[] Accounts { get { lock (accounts) { return accounts.ToArray(); } } }

        /// <summary>The binary option contracts open for orders.</summary>
        public BinaryOptionContract[] Contracts { get { lock (contracts) { return contracts.ToArray(); } } }

        /// <summary>The server's clock less this machine's, from the last load.</summary>
        public TimeSpan ServerTimeOffset { get; private set; }

        /// <summary>Raised on the connection's thread when a symbol enters another session.</summary>
        public event EventHandler<EventArgs<ISymbol>> SessionChanged;

        /// <summary>Raised on the connection's thread with each new market depth of a symbol.</summary>
        public event EventHandler<MarketDepthEventArgs> DepthUpdated;

        public event EventHandler<EventArgs<BinaryOptionContract>> ContractOpened;

        public event EventHandler<EventArgs<BinaryOptionContract>> ContractClosed;

        /// <summary>Raised when a binary option is settled at its expiry, with the server's fields of it.</summary>
        public event EventHandler<ServerMessageEventArgs> BinaryOptionSettled;

        /// <summary>Reads the accounts, sessions, contracts and the server's time.</summary>
        public async Task LoadAsync()
        {
            DateTime sent = DateTime.UtcNow;
            var time = await Connection.RequestAsync("TIME").ConfigureAwait(false);
            ServerTimeOffset = TradingServerConnection.ParseTime(time[0]) - sent;

            var f = await Connection.RequestAsync("ACCOUNTS").ConfigureAwait(false);
            lock (accounts)
            {
                accounts.Clear();
                for (int i = 0; i + 4 < f.Length; i += 5) { accounts.Add(UpdateAccount(f, i)); }
            }

            f = await Connection.RequestAsync("SESSIONS").ConfigureAwait(false);
            for (int i = 0; i + 2 < f.Length; i += 3) { SetSession(f, i); }

            f = await Connection.RequestAsync("BOCONTRACTS").ConfigureAwait(false);
            lock (contracts)
            {
                contracts.Clear();
                for (int i = 0; i + 6 < f.Length; i += 7)
                {
                    var c = ReadContract(f, i);
                    if (c != null) { contracts.Add(c); }
                }
            }
        }

        /// <summary>
        /// The account of the fields at the index (id|balance|equity|margin|leverage), made with a group
        /// that trades every symbol from 0.1 to 10 lots in steps of 0.1. Each update sets the margin of
        /// one lot at the current price, as the server charges it: the lot's units, in dollars at the ask
        /// unless the symbol is the dollar against another currency (USDxxx), over the leverage.
        /// </summary>
        private Account UpdateAccount(string[] f, int i)
        {
            int id = int.Parse(f[i], Invariant);
            Account account;
            lock (accounts) { account = accounts.FirstOrDefault(a => a.AccountId == id); }
            if (account == null)
            {
                var group = new Group { Name = "Leverage " + f[i + 4] };
                foreach (Symbol s in Connection.Symbols)
                {
                    group.SetGroupSettings(s.Id, new SymbolSetting { MinOrderQuantity = 0.1, MaxOrderQuantity = 10, OrderQuantityStep = 0.1 });
                }
                account = new Account(id, group);
            }
            double leverage = TradingServerConnection.ParseDouble(f[i + 4]);
            foreach (Symbol s in Connection.Symbols)
            {
                double price = s.ItemCode.StartsWith("USD", StringComparison.Ordinal) ? 1 : s.Ask;
                account.Group.GetGroupSettings(s.Id).InitialMargin = s.ContractSize * price / leverage;
            }
            account.Balance = TradingServerConnection.ParseDouble(f[i + 1]);
            account.Equity = TradingServerConnection.ParseDouble(f[i + 2]);
            account.AvailableMargin = account.Equity - TradingServerConnection.ParseDouble(f[i + 3]);
            return account;
        }

        private Symbol SetSession(string[] f, int i)
        {
            Symbol symbol = Connection.FindSymbol(f[i]);
            if (symbol != null)
            {
                symbol.Session = new SessionSetting { Name = f[i + 1], Color = Color.FromArgb(int.Parse(f[i + 2], Invariant)) };
            }
            return symbol;
        }

        /// <summary>The contract of the fields at the index (id|code|interval|expiry|payout|lockOut|status), or null for an unknown symbol.</summary>
        private BinaryOptionContract ReadContract(string[] f, int i)
        {
            Symbol symbol = Connection.FindSymbol(f[i + 1]);
            if (symbol == null) { return null; }
            return new BinaryOptionContract(new BinaryOptionInstrument(symbol, int.Parse(f[i + 2], Invariant)),
                TradingServerConnection.ParseTime(f[i + 3]),
                TradingServerConnection.ParseDouble(f[i + 4]), TradingServerConnection.ParseDouble(f[i + 5]))
            {
                Id = int.Parse(f[i], Invariant),
                Status = f[i + 6] == "Active" ? BinaryOptionContractStatus.Active : BinaryOptionContractStatus.Closed,
            };
        }

        private void Connection_MessageReceived(object sender, ServerMessageEventArgs e)
        {
            string[] f = e.Fields;
            switch (f[0])
            {
                case "ACCOUNT":
                    lock (accounts) { UpdateAccount(f, 1); }
                    break;
                case "SESSION":
                    Symbol symbol = SetSession(f, 1);
                    if (symbol != null) { SessionChanged?.Invoke(this, new EventArgs<ISymbol>(symbol)); }
                    break;
                case "DEPTH":
                    OnDepth(f);
                    break;
                case "BOCONTRACT":
                    var contract = ReadContract(f, 2);
                    if (contract == null) { return; }
                    if (f[1] == "OPENED")
                    {
                        lock (contracts) { contracts.Add(contract); }
                        ContractOpened?.Invoke(this, new EventArgs<BinaryOptionContract>(contract));
                    }
                    else
                    {
                        lock (contracts)
                        {
                            var open = contracts.FirstOrDefault(c => c.Id == contract.Id);
                            if (open == null) { return; }
                            open.Status = BinaryOptionContractStatus.Closed;
                            contracts.Remove(open);
                            contract = open;
                        }
                        ContractClosed?.Invoke(this, new EventArgs<BinaryOptionContract>(contract));
                    }
                    break;
                case "BOORDER":
                    BinaryOptionSettled?.Invoke(this, e);
                    break;
            }
        }

        private void OnDepth(string[] f)
        {
            // Read once: a depth grid unsubscribes on its own thread, maybe between a check and the call.
            var depthUpdated = DepthUpdated;
            Symbol symbol = Connection.FindSymbol(f[1]);
            if (symbol == null || depthUpdated == null) { return; }
            int levels = (f.Length - 2) / 4;
            var bids = new MarketDepthSide[levels];
            var offers = new MarketDepthSide[levels];
            for (int l = 0; l < levels; l++)
            {
                int i = 2 + l * 4;
                bids[l] = new MarketDepthSide { Price = TradingServerConnection.ParseDouble(f[i]), Quantity = TradingServerConnection.ParseDouble(f[i + 1]) };
                offers[l] = new MarketDepthSide { Price = TradingServerConnection.ParseDouble(f[i + 2]), Quantity = TradingServerConnection.ParseDouble(f[i + 3]) };
            }
            depthUpdated(this, new MarketDepthEventArgs(symbol, bids, offers));
        }
    }

    public class MarketDepthEventArgs : EventArgs
    {
        public MarketDepthEventArgs(ISymbol symbol, MarketDepthSide[] bids, MarketDepthSide[] offers)
        {
            Symbol = symbol;
            Bids = bids;
            Offers = offers;
        }

        public ISymbol Symbol { get; }
        /// <summary>The bid levels, best first.</summary>
        public MarketDepthSide[] Bids { get; }
        /// <summary>The offer levels, best first.</summary>
        public MarketDepthSide[] Offers { get; }
    }
}
