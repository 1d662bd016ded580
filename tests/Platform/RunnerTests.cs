/*
 * Integration tests for the trading application runner against a real local trading server. Each
 * test points the static ApplicationConfiguration at a server and port and creates a
 * TradingApplicationRunner. Pump then drives the WinForms message loop until the runner's
 * Connected task ends. The first test checks the symbol list, a live price update and the status
 * text; the second checks the status text when nothing is listening on the port.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Platform;
using MelnoNor.Trading.Platform.Controls;
using MelnoNor.Trading.Settings;
using Xunit;

namespace MelbeLor.Tests.Platform
{
    /// <summary>
    /// Both test classes share the "Platform" collection, so xUnit runs them one at a time and the
    /// static configuration and instance file are never touched by two tests at once.
    /// </summary>
    [Collection("Platform")]
    public class RunnerTests
    {
        /// <summary>Runs the form's message loop until the task ends (the main form's
        /// synchronization context continues on that loop).</summary>
        private static void Pump(Task task)
        {
            // A 20-second deadline turns a connection that never completes into a failed assertion
            // instead of a hung test run.
            var until = DateTime.UtcNow.AddSeconds(20);
            while (!task.IsCompleted && DateTime.UtcNow < until) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            Assert.True(task.IsCompleted, "timed out");
            // One more pass runs any continuations that were queued on the loop just as the task
            // completed.
            Application.DoEvents();
        }

        [Fact]
        public void RunnerReceivesTheSymbolsAndTheirMovingPrices()
        {
            using (var server = new TradingServer.Server(0))
            {
                server.Start();
                // The port is read from the server after Start, so the test never depends on a
                // fixed free port.
                ApplicationConfiguration.Server = "127.0.0.1";
                ApplicationConfiguration.Port = server.Port;
                ApplicationConfiguration.DefaultTheme = "Dark";
                // An empty layout: no component opens after the connection.
                string layout = System.IO.Path.GetTempFileName();
                MelnoNor.Trading.Serialization.Layout.Save(layout, new MelnoNor.Trading.Serialization.LayoutItem[0]);
                var runner = new TradingApplicationRunner { LayoutPath = layout };
                try
                {
                    Pump(runner.Connected);
                    // Assert.Equal on sequences compares in order, so the client must list the
                    // symbols in the same order as the server's market.
                    Assert.Equal(server.Market.Symbols.Select(s => s.Code), runner.Connection.Symbols.Select(s => s.ItemCode));

                    var eurusd = runner.Connection.FindSymbol("EURUSD");
                    var moved = new TaskCompletionSource<ISymbol>();
                    // TrySetResult ignores any later price updates after the first one instead of
                    // throwing on them.
                    eurusd.PriceUpdated += (s, e) => moved.TrySetResult(e.Symbol);
                    server.Market.SetPrice(server.Market.Find("EURUSD"), 1.2);
                    server.Tick();
                    Pump(moved.Task);
                    Assert.Same(eurusd, moved.Task.Result);
                    // The range allows for a spread around the price of 1.2 that was set on the
                    // server.
                    Assert.InRange(eurusd.Bid, 1.19, 1.21);
                    Assert.True(eurusd.Ask > eurusd.Bid);

                    var form = (TradingMainForm)runner.MainForm;
                    // The count of four is written into the expected text, so it holds only while
                    // the server's market has four symbols.
                    Assert.Equal("Connected to 127.0.0.1:" + server.Port + " - 4 symbols", form.StatusText);
                }
                finally { runner.MainForm.Dispose(); runner.Dispose(); System.IO.File.Delete(layout); }
            }
        }

        [Fact]
        public void UnreachableServerIsShownInTheStatus()
        {
            // Binding to port 0 lets the OS choose a free port; stopping the listener leaves that
            // port with nothing listening on it.
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            ApplicationConfiguration.Server = "127.0.0.1";
            ApplicationConfiguration.Port = port;
            var runner = new TradingApplicationRunner();
            try
            {
                Pump(runner.Connected);
                // The failure must fault the Connected task, because Pump only waits for the task
                // to complete.
                Assert.True(runner.Connected.IsFaulted);
                Assert.StartsWith("Not connected to 127.0.0.1:" + port, ((TradingMainForm)runner.MainForm).StatusText);
            }
            finally { runner.MainForm.Dispose(); runner.Dispose(); }
        }
    }
}
