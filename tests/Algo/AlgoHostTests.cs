/*
 * Runs xUnit tests of the algo host, the indicators and the trade provider against a TradingServer
 * created in the test. The constructor starts a new server and connects to it, and Dispose closes
 * both, so each test starts with a fresh market and account book. Prices move only through MoveBy
 * and server.Tick. Because fills, stops and strategy reactions arrive asynchronously, tests wait
 * for them with Until.
 */
using System;
using System.Linq;
using System.Threading;
using MelnoNor.Algo;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.Connection;
using MelnoNor.Trading.Indicators.Samples;
using Xunit;

namespace MelbeLor.Tests.Algo
{
    /// <summary>The algo host against the trading server stand-in, whose prices move only when a test steps them.</summary>
    [Collection("Platform")]
    public class AlgoHostTests : IDisposable
    {
        /// <summary>
        /// The large TickInterval keeps the server from stepping prices during a test.
        /// </summary>
        private readonly TradingServer.Server server = new TradingServer.Server(0) { TickInterval = 1000000 };
        private readonly TradingServerConnection connection = new TradingServerConnection();
        /// <summary>
        /// Collects the host's messages; tests check it for specific texts or for errors.
        /// </summary>
        private readonly MessageLog log = new MessageLog();

        public AlgoHostTests()
        {
            // The server is started and the connection made before each test body runs.
            server.Start();
            connection.ConnectAsync("127.0.0.1", server.Port).Wait();
        }

        public void Dispose()
        {
            // The connection is closed before the server it talks to.
            connection.Dispose();
            server.Dispose();
        }

        private static void Until(Func<bool> done)
        {
            // Polls every 20 ms for up to ten seconds.
            var until = DateTime.UtcNow.AddSeconds(10);
            while (!done() && DateTime.UtcNow < until) { Thread.Sleep(20); }
            // Checks done once more, so a condition that became true just after the deadline still
            // passes.
            Assert.True(done(), "timed out");
        }

        /// <summary>Sets the bid the given pips away and steps the market once (which adds at most 5 pips).</summary>
        private void MoveBy(string code, int pips)
        {
            // For example, MoveBy("EURUSD", 60) with a tick size t raises the bid by 60t, then one
            // server step moves it by up to 5 more pips.
            var s = server.Market.Find(code);
            server.Market.SetPrice(s, s.Bid + pips * s.TickSize);
            server.Tick();
        }

        private AlgoRunner Run(AlgoStrategy strategy)
        {
            // Defaults are applied before the runner starts, which then blocks until it has
            // started on EURUSD.
            ScriptParameters.SetDefaults(strategy);
            var runner = new AlgoRunner(connection, strategy, "EURUSD", log);
            runner.Start();
            runner.Started.Wait();
            return runner;
        }

        [Fact]
        public void IndicatorsOfEachCalculatorFamilyFollowTheServersBars()
        {
            // Loads 100 bars of EURUSD, one indicator family per entry below.
            var series = ChartDataSeries.LoadAsync(connection, "EURUSD", 100).Result;
            Assert.Equal(100, series.Count);
            var host = new IndicatorManager(series);
            var calls = new Func<object>[]
            {
                () => host.SimpleMovingAverage(CalculationSource.Close, 10),
                () => host.MACD(12, 26, 9),
                () => host.BollingerBands(CalculationSource.Close, 20, 2, MovingAverageType.Simple),
                () => host.RelativeStrengthIndex(CalculationSource.Close, 14),
                () => host.HistoricalVolatility(20),
                () => host.TypicalPrice(),
                () => host.MovingAverage(CalculationSource.Close, 6, MovingAverageType.Gaussian),
            };
            // Picks one result series per indicator, such as the SMA, the MACD line or the upper
            // Bollinger band. Anything else is cast to ITypicalPrice.
            Func<object, IIndicatorDataSeries> result = info =>
                (info as ISimpleMovingAverage)?.SMA ?? (info as IMACD)?.MACDSeries ?? (info as IBollingerBands)?.Upper
                ?? (info as IRelativeStrengthIndex)?.RSI ?? (info as IHistoricalVolatility)?.Result ?? (info as IMovingAverage)?.Result ?? ((ITypicalPrice)info).Result;
            var first = calls.Select(c => c()).ToArray();
            var counts = first.Select(i => result(i).Count).ToArray();
            Assert.All(first, i => Assert.True(result(i).Count > 0 && result(i).All(d => !double.IsNaN(d.Value)), i.GetType().Name));
            // With 100 bars, Skip(90) leaves the last 10 closes, whose mean must equal the last
            // 10-period SMA value to 9 digits.
            Assert.Equal(series.Skip(90).Average(b => b.ClosePrice), result(first[0]).Last().Value, 9);

            // A step followed by closing the bars yields one new finished bar, which is loaded and
            // appended to the series.
            server.Tick();
            server.Bars.CloseBars();
            var bar = ChartDataSeries.LoadAsync(connection, "EURUSD", 1).Result[0];
            Assert.True(series.Add(bar));
            var again = calls.Select(c => c()).ToArray();
            for (int i = 0; i < calls.Length; i++)
            {
                // Asking again returns the same indicator instances, each grown by exactly one
                // value.
                Assert.Same(first[i], again[i]);
                Assert.Equal(counts[i] + 1, result(again[i]).Count);
            }
            // again[5] is the typical price, (high + low + close) / 3 of the new bar.
            Assert.Equal((bar.HighPrice + bar.LowPrice + bar.ClosePrice) / 3, result(again[5]).Last().Value, 9);
            Assert.Equal(bar.TradeTime, result(again[0]).Last().Time);
            // Gaussian weights over 6 bars: exp(-(k - 2.5)^2 / 2), sigma = 1
            var w = Enumerable.Range(0, 6).Select(k => Math.Exp(-(k - 2.5) * (k - 2.5) / 2)).ToArray();
            var closes = series.Skip(series.Count - 6).Select(b => b.ClosePrice).ToArray();
            Assert.Equal(closes.Select((c, k) => c * w[k]).Sum() / w.Sum(), result(again[6]).Last().Value, 9);
        }

        [Fact]
        public void MartingaleIsFilledStoppedOutDoublesAndItsWinnerIsClosed()
        {
            var runner = Run(new MartingaleStrategy());
            var book = runner.Provider.Book;
            Until(() => runner.Provider.Positions.Count == 1);
            var first = (Position)runner.Provider.Positions.Single();
            var symbol = server.Market.Find("EURUSD");
            // A buy enters at the ask and a sell at the bid.
            Assert.Equal(first.TradeSide == TradeSide.Buy ? symbol.Ask : symbol.Bid, first.EntryPrice);
            // The stop sits 40 ticks against the trade: below the entry for a buy, above it for a
            // sell.
            Assert.Equal(first.EntryPrice + (first.TradeSide == TradeSide.Buy ? -40 : 40) * symbol.TickSize, first.StopLoss.Value, 9);
            // The direction in which the first position loses.
            int away = first.TradeSide == TradeSide.Buy ? -1 : 1;

            // 60 pips against the position, plus at most 5 from the step, moves the price past the
            // 40-tick stop.
            MoveBy("EURUSD", 60 * away);
            Until(() => runner.Provider.Positions.Any(p => p.Id != first.Id));
            Assert.False(first.IsOpen);
            Assert.True(first.UnrealizedProfit < 0);
            var second = (Position)runner.Provider.Positions.Single();
            Assert.Equal(first.TradeSide, second.TradeSide);
            // The martingale re-enters on the same side with the quantity doubled to 2.
            Assert.Equal(2, second.Quantity);
            // The realised loss of the stopped position reaches the account balance.
            Until(() => Math.Abs(book.Account(1001).Balance - (1000000 + first.UnrealizedProfit)) < 0.001);

            runner.Stop();
            runner.Stopped.Wait();
            // Moves 20 pips back toward the second position, with the martingale stopped so it
            // can't react.
            MoveBy("EURUSD", -20 * away);
            Until(() => second.UnrealizedProfit > 0);
            // A second strategy closes the now profitable position.
            var closer = Run(new CloseProfitablePositions());
            Until(() => !second.IsOpen);
            closer.Stop();
            // The server confirms the account holds no positions.
            Assert.Empty(connection.RequestAsync("POSITIONS", 1001).Result);
            Assert.DoesNotContain(log.Messages, m => m.Contains("Error"));
        }

        [Fact]
        public void AroonTrailsTheStopTralStopTicksBehindTheBid()
        {
            var aroon = new AroonStrategy();
            var runner = Run(aroon);
            // A manual buy on the runner's provider, which the Aroon strategy then trails.
            var position = (Position)runner.Provider.PlaceMarketOrderAsync(runner.Provider.CurrentInstrument, TradeSide.Buy, 1, null, 300).Result.Position;
            var symbol = server.Market.Find("EURUSD");
            MoveBy("EURUSD", 250);
            Until(() => position.StopLoss > position.EntryPrice);
            Assert.True(position.IsOpen);
            // After a 250-pip rise, the stop follows the bid at Tral_Stop ticks behind it.
            Assert.Equal(symbol.Bid - aroon.Tral_Stop * symbol.TickSize, position.StopLoss.Value, 9);
            runner.Stop();
        }

        public class FailingIndicator : AlgoIndicator
        {
            /// <summary>
            /// Every calculation throws, so the host's error path runs on each attempt.
            /// </summary>
            public override void Calculate() { throw new InvalidOperationException("no bars"); }
        }

        [Fact]
        public void AnIndicatorsFailureIsReportedAndTheHostGoesOn()
        {
            var runner = new AlgoRunner(connection, new FailingIndicator(), "EURUSD", log);
            runner.Start();
            runner.Started.Wait();
            // The failure is logged with the indicator's type name, the exception type and its
            // message.
            Until(() => log.Messages.Any(m => m.Contains("FailingIndicator could not calculate: InvalidOperationException: no bars")));
            runner.Stop();
            // The runner still stops within ten seconds after the failures.
            Assert.True(runner.Stopped.Wait(10000));
        }

        [Fact]
        public void SeaWaveWaitsForItsOwnPositionToCloseBeforeItEntersAgain()
        {
            // Forty rising bars: the close is above the parabolic SAR and the RSI above 50, so it buys.
            for (int i = 0; i < 40; i++) { MoveBy("EURUSD", 20); server.Bars.CloseBars(); }
            var sea = new SeaWaveStrategy();
            ScriptParameters.SetDefaults(sea);
            // The RSI source is set after the defaults so that it is not overwritten.
            sea.RSI_price = CalculationSource.Close;
            var runner = new AlgoRunner(connection, sea, "EURUSD", log);
            runner.Start();
            runner.Started.Wait();
            // One step lets the strategy evaluate the rising bars and enter.
            server.Tick();
            Until(() => runner.Provider.Positions.Count == 1);
            var own = runner.Provider.Positions.Single();
            Assert.Equal(TradeSide.Buy, own.TradeSide);

            // Another position of the account opens and closes; the strategy's own stays open.
            var other = (Position)runner.Provider.PlaceMarketOrderAsync(runner.Provider.CurrentInstrument, TradeSide.Sell, 1, null, null).Result.Position;
            runner.Provider.ClosePositionAsync(other, 1).Wait();
            Until(() => !other.IsOpen);
            // A step after the other position has closed gives the strategy a chance to enter
            // again.
            server.Tick();
            Thread.Sleep(500);
            var processed = new System.Threading.Tasks.TaskCompletionSource<bool>();
            // Work posted to the runner completes after what it queued before, so once this is set
            // the strategy has handled the step.
            runner.Post(() => processed.SetResult(true));
            Assert.True(processed.Task.Wait(10000));
            Thread.Sleep(500);
            // The same single position shows that closing another position of the account did not
            // make the strategy enter again.
            Assert.Same(own, runner.Provider.Positions.Single());
            runner.Stop();
        }

        [Fact]
        public void ARefusedOrderFailsWithTheServersReason()
        {
            // A provider without a runner, used once the account book has loaded.
            var provider = new TradeProvider(connection, "EURUSD", null, log);
            provider.Book.Loaded.Wait();
            var task = provider.PlaceMarketOrderAsync(provider.CurrentInstrument, TradeSide.Buy, 0, null, null);
            // The async order fails with the server's reason, wrapped in an AggregateException by
            // Wait.
            var refused = Assert.IsType<TradeRefusedException>(Assert.Throws<AggregateException>(() => task.Wait()).InnerException);
            Assert.Equal("The quantity must be above zero", refused.Message);
            Assert.Equal(ErrorCode.Refused, refused.TradeResult.Error);
            Assert.False(refused.TradeResult.IsSuccessful);

            // The synchronous call returns the refusal in its response instead of throwing, and
            // logs the server's reason.
            var response = provider.PlaceMarketOrder(provider.GetInstrument("EURUSD"), TradeSide.Sell, 1e9, null, null);
            Assert.Equal(ErrorCode.Refused, response.Error);
            Assert.Null(response.Position);
            Assert.Contains(log.Messages, m => m.Contains("refused, Not enough free margin"));
        }

        [Fact]
        public void PendingOrdersAreFilledWhenReachedAndCanBeCancelled()
        {
            var km = new KmStrategy();
            ScriptParameters.SetDefaults(km);
            // One order per side gives a limit and a stop order.
            km.NumberOfOrders = 1;
            var symbol = server.Market.Find("EURUSD");
            // The ask is read before the runner starts, since the orders are placed around it.
            double ask = symbol.Ask;
            var runner = new AlgoRunner(connection, km, "EURUSD", log);
            runner.Start();
            runner.Started.Wait();
            Until(() => runner.Provider.PendingOrders.Count == 2);
            var orders = runner.Provider.PendingOrders.OrderBy(o => o.OrderType).ToArray();
            Assert.Equal(new[] { PendingOrderType.Limit, PendingOrderType.Stop }, orders.Select(o => o.OrderType).ToArray());
            // The limit is 20 ticks below the starting ask and the stop 20 ticks above it.
            Assert.Equal(ask - 20 * symbol.TickSize, orders[0].TargetPrice, 9);
            Assert.Equal(ask + 20 * symbol.TickSize, orders[1].TargetPrice, 9);

            // Falling 40 pips, plus at most 5 from the step, reaches the limit and leaves the stop
            // untouched.
            MoveBy("EURUSD", -40);
            Until(() => runner.Provider.Positions.Count == 1 && runner.Provider.Positions.Single().TakeProfit != null);
            var position = runner.Provider.Positions.Single();
            Assert.Equal(orders[0].Id, position.PendingId);
            // The filled position gets a take-profit 20 ticks above the current bid.
            Assert.Equal(symbol.Bid + 20 * symbol.TickSize, position.TakeProfit.Value, 9);
            Assert.Equal(orders[1].Id, runner.Provider.PendingOrders.Single().Id);

            var cancelled = runner.Provider.CancelPendingOrderAsync(orders[1]).Result;
            Assert.True(cancelled.IsSuccessful);
            // The cancel result refers to the same pending order instance.
            Assert.Same(orders[1], cancelled.PendingOrder);
            Until(() => runner.Provider.PendingOrders.Count == 0);
            runner.Stop();
        }
    }
}
