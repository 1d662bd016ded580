// Stand-in for the trading server: a console program that listens on 127.0.0.1 and serves
// symbols whose prices move by its own random walk. Usage: TradingServer.exe [port]
using System;
using System.Threading;

namespace TradingServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8200;
            using (var server = new Server(port))
            {
                server.Start();
                Console.WriteLine("Trading server stand-in listening on 127.0.0.1:" + server.Port);
                new ManualResetEvent(false).WaitOne();
            }
        }
    }
}
