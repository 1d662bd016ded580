using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MelnoNor.Trading.Data;

namespace MelnoNor.Trading.Connection
{
    /// <summary>
    /// The platform's connection to the trading server: a line protocol over TCP with fields
    /// separated by '|'. The server sends the symbols (SYMBOL), then READY, then a QUOTE on each
    /// price change; a request (REQ|id|COMMAND|args) is answered by RES|id|OK|fields or
    /// RES|id|ERR|reason. Any other line the server pushes is handed to <see cref="MessageReceived"/>.
    /// </summary>
    public class TradingServerConnection : IDisposable
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        private readonly Dictionary<string, Symbol> symbols = new Dictionary<string, Symbol>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, TaskCompletionSource<string[]>> pending = new Dictionary<int, TaskCompletionSource<string[]>>();
        private readonly TaskCompletionSource<bool> ready = new TaskCompletionSource<bool>();
        private TcpClient tcp;
        private StreamWriter writer;
        private int lastRequestId;

        public string Server { get; private set; }
        public int Port { get; private set; }

        /// <summary>The symbols received from the server, in the order it sent them.</summary>
        public IList<Symbol> Symbols
        {
            get { lock (symbols) { return symbols.Values.OrderBy(s => s.Id).ToList(); } }
        }

        /// <summary>Raised for each line the server pushes that is not a symbol, a quote or an answer.</summary>
        public event EventHandler<ServerMessageEventArgs> MessageReceived;

        /// <summary>Connects and waits until the server has sent its symbols.</summary>
        public async Task ConnectAsync(string server, int port)
        {
            Server = server;
            Port = port;
            tcp = new TcpClient();
            await tcp.ConnectAsync(server, port).ConfigureAwait(false);
            writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            new Thread(ReadLoop) { IsBackground = true, Name = "TradingServerConnection" }.Start();
            await ready.Task.ConfigureAwait(false);
        }

        public Symbol FindSymbol(string itemCode)
        {
            Symbol s;
            lock (symbols) { return symbols.TryGetValue(itemCode, out s) ? s : null; }
        }

        /// <summary>Sends a request; the task ends with the answer's fields, or fails with a
        /// <see cref="ServerRefusedException"/> carrying the server's reason.</summary>
        public Task<string[]> RequestAsync(string command, params object[] args)
        {
            var tcs = new TaskCompletionSource<string[]>(TaskCreationOptions.RunContinuationsAsynchronously);
            int id = Interlocked.Increment(ref lastRequestId);
            lock (pending) { pending[id] = tcs; }
            var fields = new[] { "REQ", id.ToString(Invariant), command }
                .Concat(args.Select(a => Convert.ToString(a, Invariant)));
            try
            {
                lock (writer) { writer.WriteLine(string.Join("|", fields)); }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
                lock (pending) { pending.Remove(id); }
                tcs.TrySetException(ex);
            }
            return tcs.Task;
        }

        public static double ParseDouble(string s) { return double.Parse(s, Invariant); }

        /// <summary>A time the server sends: UTC ticks.</summary>
        public static DateTime ParseTime(string s) { return new DateTime(long.Parse(s, Invariant), DateTimeKind.Utc); }

        private void ReadLoop()
        {
            try
            {
                var reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Dispatch(line.Split('|'));
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
            ready.TrySetException(new IOException("The trading server closed the connection."));
            lock (pending)
            {
                foreach (var p in pending.Values) { p.TrySetException(new IOException("The trading server closed the connection.")); }
                pending.Clear();
            }
        }

        private void Dispatch(string[] f)
        {
            switch (f[0])
            {
                case "SYMBOL":
                    var symbol = new Symbol(int.Parse(f[1], Invariant), f[2], f[3], byte.Parse(f[4], Invariant)) { ContractSize = ParseDouble(f[7]) };
                    symbol.UpdatePrice(ParseDouble(f[5]), ParseDouble(f[6]), DateTime.UtcNow);
                    lock (symbols) { symbols[symbol.ItemCode] = symbol; }
                    break;
                case "READY":
                    ready.TrySetResult(true);
                    break;
                case "QUOTE":
                    FindSymbol(f[1])?.UpdatePrice(ParseDouble(f[2]), ParseDouble(f[3]), ParseTime(f[4]));
                    break;
                case "RES":
                    TaskCompletionSource<string[]> tcs;
                    int id = int.Parse(f[1], Invariant);
                    lock (pending)
                    {
                        if (!pending.TryGetValue(id, out tcs)) { return; }
                        pending.Remove(id);
                    }
                    if (f[2] == "OK") { tcs.TrySetResult(f.Skip(3).ToArray()); }
                    else { tcs.TrySetException(new ServerRefusedException(f.Length > 3 ? f[3] : "")); }
                    break;
                default:
                    MessageReceived?.Invoke(this, new ServerMessageEventArgs(f));
                    break;
            }
        }

        public void Dispose()
        {
            tcp?.Close();
        }
    }

    public class ServerMessageEventArgs : EventArgs
    {
        public ServerMessageEventArgs(string[] fields) { Fields = fields; }

        /// <summary>The line's fields; the first is the message's kind.</summary>
        public string[] Fields { get; }
    }

    /// <summary>The trading server refused a request; the message is its reason.</summary>
    public class ServerRefusedException : Exception
    {
        public ServerRefusedException(string reason) : base(reason) { }
    }
}
