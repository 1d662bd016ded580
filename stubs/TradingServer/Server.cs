// Stand-in for the trading server: a line protocol over TCP on the loopback address.
//   server -> client: SYMBOL|id|code|name|digits|bid|ask|contractSize
//                                                           once per symbol after the connection opens; a lot is contractSize units
//                     READY|count                           after the last symbol
//                     QUOTE|code|bid|ask|time-ticks         each price change
//   client -> server: REQ|requestId|COMMAND|args...
//   server -> client: RES|requestId|OK|fields... or RES|requestId|ERR|reason
// Fields are separated by '|' and numbers use the invariant culture.
// Bars.cs, Accounts.cs, MarketData.cs and BinaryOptions.cs add their requests and pushes, described at their tops.
// TIME answers the server's clock: RES|requestId|OK|utc-ticks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TradingServer
{
    /// <summary>
    /// The constructor builds the market and registers TIME, then the bar, account, market-data and
    /// option objects add their handlers and subscribe to Ticked. Start opens the listener and a
    /// timer that calls Tick every TickInterval milliseconds; each tick moves every symbol by a
    /// random step of up to five ticks either way, floored at one tick, broadcasts QUOTE, then
    /// raises Ticked. Each accepted client is sent SYMBOL lines and READY before its reader thread
    /// starts. Run skips lines that are not REQ or have fewer than three fields, and answers the
    /// rest with handler fields or ERR. A failed write or end of input closes the session and drops
    /// it from broadcasts.
    /// </summary>
    public class Server : IDisposable
    {
        private readonly TcpListener listener;
        private readonly List<ClientSession> clients = new List<ClientSession>();
        private readonly Random random = new Random();
        private Timer priceTimer;

        public Server(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            Market = new Market();
            Handlers["TIME"] = (session, args) => new[] { DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture) };
            Bars = new BarHistory(this, TimeSpan.FromSeconds(10), 300, 20);
            Accounts = new Accounts(this);
            MarketData = new MarketData(this);
            BinaryOptions = new BinaryOptions(this);
        }

        public Market Market { get; }

        public BarHistory Bars { get; }

        public Accounts Accounts { get; }

        public MarketData MarketData { get; }

        public BinaryOptions BinaryOptions { get; }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        /// <summary>Request handlers by command; each returns the answer's fields or throws a <see cref="RefusedException"/>.</summary>
        public Dictionary<string, Func<ClientSession, string[], string[]>> Handlers { get; } =
            new Dictionary<string, Func<ClientSession, string[], string[]>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Interval of the price random walk in milliseconds.</summary>
        public int TickInterval { get; set; } = 250;

        public void Start()
        {
            listener.Start();
            listener.BeginAcceptTcpClient(OnAccept, null);
            priceTimer = new Timer(_ => Tick(), null, TickInterval, TickInterval);
        }

        private void OnAccept(IAsyncResult ar)
        {
            TcpClient tcp;
            try { tcp = listener.EndAcceptTcpClient(ar); }
            catch (ObjectDisposedException) { return; }
            catch (SocketException) { return; }
            listener.BeginAcceptTcpClient(OnAccept, null);

            var session = new ClientSession(this, tcp);
            lock (clients) { clients.Add(session); }
            foreach (var s in Market.Symbols)
            {
                session.Send("SYMBOL", s.Id.ToString(CultureInfo.InvariantCulture), s.Code, s.Name,
                    s.Digits.ToString(CultureInfo.InvariantCulture), F(s.Bid), F(s.Ask), F(s.ContractSize));
            }
            session.Send("READY", Market.Symbols.Count.ToString(CultureInfo.InvariantCulture));
            new Thread(session.Run) { IsBackground = true, Name = "session" }.Start();
        }

        /// <summary>One step of the random walk for every symbol, sent to every client.</summary>
        public void Tick()
        {
            foreach (var s in Market.Symbols)
            {
                double step;
                lock (random) { step = (random.NextDouble() - 0.5) * 10 * s.TickSize; }
                Market.SetPrice(s, Math.Max(s.TickSize, s.Bid + step));
                Broadcast("QUOTE", s.Code, F(s.Bid), F(s.Ask), s.Time.Ticks.ToString(CultureInfo.InvariantCulture));
            }
            Ticked?.Invoke();
        }

        /// <summary>Raised after each step of the random walk.</summary>
        public event Action Ticked;

        public void Broadcast(params string[] fields)
        {
            ClientSession[] all;
            lock (clients) { all = clients.ToArray(); }
            foreach (var c in all) { c.Send(fields); }
        }

        internal void Remove(ClientSession session)
        {
            lock (clients) { clients.Remove(session); }
        }

        internal string[] Handle(ClientSession session, string command, string[] args)
        {
            Func<ClientSession, string[], string[]> handler;
            if (!Handlers.TryGetValue(command, out handler)) { throw new RefusedException("Unknown command " + command); }
            return handler(session, args);
        }

        public static string F(double value) { return value.ToString("R", CultureInfo.InvariantCulture); }

        public void Dispose()
        {
            priceTimer?.Dispose();
            listener.Stop();
            ClientSession[] all;
            lock (clients) { all = clients.ToArray(); }
            foreach (var c in all) { c.Close(); }
        }
    }

    public class RefusedException : Exception
    {
        public RefusedException(string reason) : base(reason) { }
    }

    public class ClientSession
    {
        private readonly Server server;
        private readonly TcpClient tcp;
        private readonly StreamWriter writer;

        internal ClientSession(Server server, TcpClient tcp)
        {
            this.server = server;
            this.tcp = tcp;
            writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
        }

        public void Send(params string[] fields)
        {
            try { lock (writer) { writer.WriteLine(string.Join("|", fields)); } }
            catch (IOException) { Close(); }
            catch (ObjectDisposedException) { }
        }

        internal void Run()
        {
            try
            {
                var reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var f = line.Split('|');
                    if (f.Length < 3 || f[0] != "REQ") { continue; }
                    string[] answer;
                    try
                    {
                        answer = new[] { "RES", f[1], "OK" }.Concat(server.Handle(this, f[2], f.Skip(3).ToArray())).ToArray();
                    }
                    catch (Exception ex) when (ex is RefusedException || ex is FormatException || ex is IndexOutOfRangeException)
                    {
                        answer = new[] { "RES", f[1], "ERR", ex.Message.Replace('|', '/') };
                    }
                    Send(answer);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            Close();
        }

        internal void Close()
        {
            server.Remove(this);
            tcp.Close();
        }
    }
}
