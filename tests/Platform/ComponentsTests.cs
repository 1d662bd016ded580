/*
 * Drives the whole application against an in-process TradingServer.Server. Each test starts a
 * TradingApplicationRunner aimed at the server's port, pumps the WinForms message loop until the
 * awaited work completes, then reads server state back with Connection.RequestAsync, whose replies
 * are string arrays read by position. Dispose tears down the runner, the server and the temporary
 * layout folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MelnoNor.Trading.BinaryOptions;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Components.WPF.OrderTemplates;
using MelnoNor.Trading.Components.WPF.PriceTicker;
using MelnoNor.Trading.Connection;
using MelnoNor.Trading.DealingRates;
using MelnoNor.Trading.Platform;
using MelnoNor.Trading.Platform.Components;
using MelnoNor.Trading.Platform.Controls;
using MelnoNor.Trading.Serialization;
using MelnoNor.Trading.Settings;
using MelnoNor.Trading.Trade;
using Xunit;

namespace MelbeLor.Tests.Platform
{
    /// <summary>The platform's glue of the WPF components: the orders they place, their feeds and the layout.</summary>
    [Collection("Platform")]
    public class ComponentsTests : IDisposable
    {
        /// <summary>
        /// Start reads the port back from server.Port rather than fixing one; tests that need new
        /// quotes or contracts call server.Tick() themselves.
        /// </summary>
        private readonly TradingServer.Server server = new TradingServer.Server(0) { TickInterval = 1000000 };
        /// <summary>
        /// A unique temporary folder per test instance keeps layout files apart; Dispose deletes it
        /// with its contents.
        /// </summary>
        private readonly string layoutPath = Path.Combine(Path.GetTempPath(), "MelbeLorTests-" + Guid.NewGuid().ToString("N"), "Layout.layout");
        private TradingApplicationRunner runner;

        /// <summary>
        /// Waits while running Application.DoEvents, so work posted to the UI thread keeps running;
        /// fails with "timed out" after 20 seconds and pumps once more after completion so handlers
        /// queued by the finished task run before the assertions.
        /// </summary>
        private static void Pump(Task task)
        {
            var until = DateTime.UtcNow.AddSeconds(20);
            while (!task.IsCompleted && DateTime.UtcNow < until) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            Assert.True(task.IsCompleted, "timed out");
            Application.DoEvents();
        }

        /// <summary>The runner connected to the stand-in, its accounts, sessions and contracts loaded and the layout at layoutPath restored.</summary>
        private TradingApplicationRunner Start()
        {
            server.Start();
            ApplicationConfiguration.Server = "127.0.0.1";
            ApplicationConfiguration.Port = server.Port;
            ApplicationConfiguration.DefaultTheme = "Dark";
            // The runner is built only after the server has started and the configuration points
            // at its port.
            runner = new TradingApplicationRunner { LayoutPath = layoutPath };
            Pump(runner.Loaded);
            Assert.True(runner.LayoutRestored);
            return runner;
        }

        /// <summary>
        /// Pumps first so Result is read only after completion; a faulted task makes Result throw
        /// an AggregateException into the test.
        /// </summary>
        private static T Await<T>(Task<T> task)
        {
            Pump(task);
            return task.Result;
        }

        public void Dispose()
        {
            // runner stays null if a test fails before calling Start.
            if (runner != null) { runner.MainForm.Dispose(); runner.Dispose(); }
            server.Dispose();
            if (Directory.Exists(Path.GetDirectoryName(layoutPath))) { Directory.Delete(Path.GetDirectoryName(layoutPath), true); }
        }

        [Fact]
        public void DealingRateMarketOrderReachesTheServerWithTheAccountsQuantities()
        {
            Start();
            var account = runner.Feeds.Accounts.First(a => a.AccountId == 1002);
            var eurusd = runner.Connection.FindSymbol("EURUSD");
            var setting = account.Group.GetGroupSettings(eurusd.Id);
            // The later assertions depend on these server values: a balance of 10000 on account
            // 1002 and a EURUSD step of 0.1.
            Assert.Equal(10000, account.Balance);
            Assert.Equal(0.1, setting.OrderQuantityStep);

            var answered = new TaskCompletionSource<OrderAnsweredEventArgs>();
            runner.Components.Placer.Answered += (s, e) => answered.TrySetResult(e);
            // Places the minimum quantity as a market sell; fields 1, 3, 4 and 5 of the reply hold
            // account, symbol, side and quantity.
            var position = Await(runner.Components.Placer.PlaceOrderAsync(account, "EURUSD", TradingMode.Sell, OrderType.Market, setting.MinOrderQuantity, 0));
            Assert.Equal(new[] { "1002", "EURUSD", "Sell", "0.1" }, new[] { position[1], position[3], position[4], position[5] });
            Assert.Null(Await(answered.Task).Error);

            // Refused (the margin of 10 lots at 1:50 is above 10000): the order fails with the server's reason.
            var refused = runner.Components.Placer.PlaceOrderAsync(account, "EURUSD", TradingMode.Buy, OrderType.Market, setting.MaxOrderQuantity, 0);
            // Pump only waits; the faulted task's base exception carries the server's reason text.
            Pump(refused);
            Assert.Equal("Not enough free margin", refused.Exception.GetBaseException().Message);
        }

        [Fact]
        public void BinaryOptionOrderOfAnActiveContractTakesTheStake()
        {
            Start();
            var account = runner.Feeds.Accounts.First(a => a.AccountId == 1002);
            // A function rather than a value, because the feed gains contracts as the server opens
            // them and the latest 300-interval GBPUSD contract must be looked up again.
            Func<BinaryOptionContract> gbpusd300 = () => runner.Feeds.Contracts.LastOrDefault(c => c.BinaryOptionInstrument.Symbol.ItemCode == "GBPUSD" && c.BinaryOptionInstrument.Interval == 300);
            var contract = gbpusd300();
            if (contract.ExpiryTime < DateTime.UtcNow.AddSeconds(15))
            {
                // Near its lock-out: wait for its expiry and take the contract that the server opens next.
                while (DateTime.UtcNow <= contract.ExpiryTime) { System.Threading.Thread.Sleep(50); }
                // After expiry one tick lets the server open the next contract, and the loop pumps
                // until the feed shows one expiring in the future or 20 seconds pass.
                server.Tick();
                var until = DateTime.UtcNow.AddSeconds(20);
                while (gbpusd300().ExpiryTime <= DateTime.UtcNow && DateTime.UtcNow < until) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
                contract = gbpusd300();
            }
            Assert.True(contract.ExpiryTime > DateTime.UtcNow);
            // A stake of 100 at the contract's current price, expiring with the contract, in the
            // Up direction.
            var order = new BinaryOptionOrderGenerator(account).GenerateBinaryOptionOrder(contract, 100, contract.Price, contract.ExpiryTime,
                BinaryOptionTradingMode.Up, ApplicationConstantsBase.Current.ServerMessageTime);
            var command = new PlaceBinaryOptionOrderCommand(runner.Components.Placer);
            var answered = new TaskCompletionSource<OrderAnsweredEventArgs>();
            runner.Components.Placer.Answered += (s, e) => answered.TrySetResult(e);

            // Execute places the order through the same placer whose Answered event is awaited
            // below.
            Assert.True(command.CanExecute(order));
            command.Execute(order);
            Assert.Null(Await(answered.Task).Error);
            var balance = runner.Connection.RequestAsync("ACCOUNTS");
            Pump(balance);
            // The ACCOUNTS reply lists each account id followed by its balance, so the field after
            // 1002 must show 10000 less the stake of 100.
            Assert.Equal("9900", balance.Result[Array.IndexOf(balance.Result, "1002") + 1]);

            contract.Status = BinaryOptionContractStatus.Closed;
            Assert.False(command.CanExecute(order));
        }

        [Fact]
        public void TemplateOrdersReachTheServerAsMarketAndPendingOrders()
        {
            Start();
            var account = runner.Feeds.Accounts.First(a => a.AccountId == 1001);
            var command = new TemplateOrderCommand(runner.Components.Placer);
            // A thread-safe collection gathers both answers, since two orders are in flight at
            // once and the wait below counts them.
            var answers = new System.Collections.Concurrent.BlockingCollection<OrderAnsweredEventArgs>();
            runner.Components.Placer.Answered += (s, e) => answers.Add(e);

            // The limit buy stays pending and is read back through ORDERS, while the market buy
            // opens a position read back through POSITIONS.
            command.Execute(new TemplateOrder { Account = account, Symbol = runner.Connection.FindSymbol("USDJPY"), OrderType = OrderType.Limit, OrderSide = TradingMode.Buy, CalculatedQuantity = 2, OrderPrice = 140 });
            command.Execute(new TemplateOrder { Account = account, Symbol = runner.Connection.FindSymbol("XAUUSD"), OrderType = OrderType.Market, OrderSide = TradingMode.Buy, CalculatedQuantity = 0.5 });
            var until = DateTime.UtcNow.AddSeconds(20);
            while (answers.Count < 2 && DateTime.UtcNow < until) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            Assert.All(answers, a => Assert.Null(a.Error));

            var orders = Await(runner.Connection.RequestAsync("ORDERS", 1001));
            // Skip steps over the leading fields of each reply; the fields after them are compared
            // in the server's order.
            Assert.Equal(new[] { "USDJPY", "Buy", "Limit", "2", "140" }, orders.Skip(2).Take(5));
            var positions = Await(runner.Connection.RequestAsync("POSITIONS", 1001));
            Assert.Equal(new[] { "XAUUSD", "Buy", "0.5" }, positions.Skip(3).Take(3));
        }

        [Fact]
        public void TemplateQuantitiesOnBalanceAndMarginAreLotsTheServerAccepts()
        {
            Start();
            var configurator = new TemplateOrdersConfigurator(new OrderTemplateQuantityCalculator(new TemplateQuantityCalcualationStrategyFactory()));
            var onBalance = new TemplateOrder { Account = runner.Feeds.Accounts.First(a => a.AccountId == 1002), Symbol = runner.Connection.FindSymbol("XAUUSD"), OrderType = OrderType.Market, OrderSide = TradingMode.Buy };
            var onMargin = new TemplateOrder { Account = runner.Feeds.Accounts.First(a => a.AccountId == 1001), Symbol = runner.Connection.FindSymbol("EURUSD"), OrderType = OrderType.Market, OrderSide = TradingMode.Buy };
            // Quantity is a percentage: 1 of the balance for the XAUUSD order and 100 of the free
            // margin for the EURUSD order; Configure fills CalculatedQuantity from it.
            configurator.Configure(new OrderTemplatesConfiguration { IsQuantitySelected = true, QuantityType = TemplateQuantityType.AllocateOnBalance, Quantity = 1 }, new[] { onBalance });
            configurator.Configure(new OrderTemplatesConfiguration { IsQuantitySelected = true, QuantityType = TemplateQuantityType.AllocateOnMargin, Quantity = 100 }, new[] { onMargin });
            Assert.Equal(1, onBalance.CalculatedQuantity); // 1% of 10000 over the 100 ounces of a lot

            var command = new TemplateOrderCommand(runner.Components.Placer);
            var answers = new System.Collections.Concurrent.BlockingCollection<OrderAnsweredEventArgs>();
            runner.Components.Placer.Answered += (s, e) => answers.Add(e);
            command.Execute(onBalance);
            command.Execute(onMargin);
            var until = DateTime.UtcNow.AddSeconds(20);
            while (answers.Count < 2 && DateTime.UtcNow < until) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            Assert.Equal(2, answers.Count);
            Assert.All(answers, a => Assert.Null(a.Error));

            Assert.Equal(new[] { "XAUUSD", "Buy", "1" }, Await(runner.Connection.RequestAsync("POSITIONS", 1002)).Skip(3).Take(3));
            // The margin-based quantity isn't fixed by the test, so it is formatted with the
            // invariant culture to match the reply text on any machine culture.
            Assert.Equal(new[] { "EURUSD", "Buy", onMargin.CalculatedQuantity.ToString(System.Globalization.CultureInfo.InvariantCulture) }, Await(runner.Connection.RequestAsync("POSITIONS", 1001)).Skip(3).Take(3));
            // All the free margin, less under the margin of one step (0.1 lot, about 109 at 1:100).
            var accounts = Await(runner.Connection.RequestAsync("ACCOUNTS"));
            Assert.InRange(TradingServerConnection.ParseDouble(accounts[Array.IndexOf(accounts, "1001") + 3]), 999800, 1000000);
        }

        [Fact]
        public void MarketDepthIsClearedThenHandedFiveLevelsBestFirst()
        {
            Start();
            var eurusd = runner.Connection.FindSymbol("EURUSD");
            Assert.NotNull(eurusd.Session);
            Assert.NotEqual(0, eurusd.Session.Color.A);
            var rows = new System.Collections.Generic.List<MarketDepthNotifier>();
            var cleared = new System.Collections.Generic.List<int>();
            var twice = new TaskCompletionSource<bool>();
            // The first callback runs when the binder clears its rows and records how many had
            // arrived by then; the second runs for each row, so ten rows mean two updates of five.
            using (new MarketDepthBinder(runner.Feeds, eurusd, () => cleared.Add(rows.Count), n => { rows.Add(n); if (rows.Count == 10) { twice.TrySetResult(true); } }))
            {
                server.Tick();
                server.Tick();
                Pump(twice.Task);
            }
            // Clears at 0 and 5 rows show that each update starts from an empty book before its
            // five levels arrive.
            Assert.Equal(new[] { 0, 5 }, cleared.Take(2));
            // Bids fall and offers rise from the first row to the second, which is best-first
            // order.
            Assert.True(rows[0].BidPrice > rows[1].BidPrice && rows[0].OfferPrice < rows[1].OfferPrice);
            Assert.All(rows, row => Assert.True(row.BidSide.Valid && row.OfferSide.Valid));
        }

        [Fact]
        public void LayoutIsRestoredAtTheStartAndSavedAtTheEnd()
        {
            // Without a saved layout, the default one that LayoutFinder locates: dealing rates and the ticker.
            Assert.Equal(new[] { TradingComponent.DealingRateControlWin, TradingComponent.Ticker }, Layout.Load(layoutPath).Select(i => i.Component).ToArray());

            // A layout with only a ticker of font size 17 is saved before Start, so the runner
            // restores it instead of the default layout.
            Layout.Save(layoutPath, new[] { new LayoutItem(TradingComponent.Ticker, new TickerSerializationInfo { SymbolFontSize = 17 }) });
            Start();
            var form = (TradingMainForm)runner.MainForm;
            // Where the ticker opens (Windows) it is saved from its window; where WPF can't load, its
            // load error is shown and its saved info is kept.
            bool opened = runner.Components.Forms.Any();
            // Where the ticker can't open, the form shows its load error while the status line
            // still reports the connection.
            if (!opened) { Assert.StartsWith("Price ticker could not be opened (the WPF components need Windows)", form.MessageText);
            Assert.StartsWith("Connected to", form.StatusText); }
            // Deleting the file first makes the checks below read only what SaveLayout writes, not
            // the layout saved before Start.
            File.Delete(layoutPath);
            runner.SaveLayout();

            var saved = Layout.Load(layoutPath);
            Assert.Equal(TradingComponent.Ticker, Assert.Single(saved).Component);
            if (!opened) { Assert.Equal(17, ((TickerSerializationInfo)saved[0].Info).SymbolFontSize); }
        }
    }
}
