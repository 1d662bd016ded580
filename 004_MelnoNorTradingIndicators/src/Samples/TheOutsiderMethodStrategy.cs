/*
 * Trades one position at a time from a moving-average pattern on the bar before the newest. OnBar
 * reads the average and that bar, then sends a market order. It sells when the average sits above
 * the high of a bearish bar and buys when it sits below the low of a bullish bar. It then sets
 * orderPlaced so later bars do nothing. The order's continuation stores the filled position and
 * sets its stop-loss and take-profit from that same bar. OnPositionClosed clears the position and
 * the flag once that position closes.
 */
using System;
using System.Threading;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators.Samples
{
    public class TheOutsiderMethodStrategy : AlgoStrategy
    {
        /// <summary>
        /// The position opened by the last successful order; OnPositionClosed compares against it
        /// by reference, so only this position's close reopens trading.
        /// </summary>
        IPosition openedPosition;
        /// <summary>
        /// Volatile because OnBar reads and sets it while the order task's continuation and
        /// OnPositionClosed clear it, and these may run on other threads.
        /// </summary>
        volatile bool orderPlaced;

        [InputParameter("MA Period", DefaultValue = 10)]
        public int MaPeriod { get; set; }

        [InputParameter("MA Type", DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }

        [InputParameter("SourceSeries", DefaultValue = CalculationSource.Close)]
        public CalculationSource SourceSeries { get; set; }
        
        [InputParameter("Quantity", DefaultValue = 1d)]
        public double Quantity { get; set; }

        protected override void OnBar(IBarUpdate bar)
        {
            if (orderPlaced)
                return;
            var movingAverage = Indicators.MovingAverage(SourceSeries, MaPeriod, MAType);

            // Takes the second-to-last entry, the bar before the newest one, of the average and of
            // MainSeries, each counted from its own end since the average starts later.
            int index = movingAverage.Result.Count - 2;

            double maValue = movingAverage.Result[index].Value;
            var barData = MainSeries[MainSeries.Count - 2];

            TradeSide? tradeSide = null;

            // Example: average 1.30, bar high 1.25, open 1.24, close 1.20 gives Sell; a bar
            // closing exactly at its open matches neither branch, so nothing is sent.
            if (maValue > barData.HighPrice && barData.OpenPrice > barData.ClosePrice)
            {
                tradeSide = TradeSide.Sell;
            }
            else if (maValue < barData.LowPrice && barData.OpenPrice < barData.ClosePrice)
            {
                tradeSide = TradeSide.Buy;
            }

            if (tradeSide != null)
            {
                CreateMarketOrderAsync(tradeSide.Value, Quantity);
                // This blocks further entries until OnPositionClosed sees this position close or the
                // order fails.
                orderPlaced = true;
            }
        }

        void CreateMarketOrderAsync(TradeSide tradeSide, double quantity)
        {
            // The continuation runs however the task ends, whether completed, faulted or canceled,
            // so OnPositionCreated has to handle each outcome.
            PlaceMarketOrderAsync(Instrument, tradeSide, quantity)
                .ContinueWith(OnPositionCreated);
        }

        void OnPositionCreated(System.Threading.Tasks.Task<TradeResponse> task)
        {
            // A failed or canceled request reopens trading at once; reading task.Result on such a
            // task would throw instead.
            if (task.IsFaulted || task.IsCanceled)
            {
                orderPlaced = false;
                return;
            }

            var resp = task.Result;

            if (resp.IsSuccessful)
            {
                openedPosition = resp.Position;
                ModifyOpenedPosition(openedPosition);
            }
        }

        /// <summary>
        /// Sets stop-loss and take-profit from the bar before the newest, in whole ticks, for each
        /// level the position lacks. Buy example, tick 0.5: entry 105.0 and bar low 103.0 give
        /// 2.0/0.5 = 4 ticks, so the stop is 103.0. Open 102.5 and close 104.0 give a 3-tick body,
        /// so take-profit is 106.5. A sell mirrors this, using the bar high above the entry and
        /// open minus close for the body.
        /// </summary>
        void ModifyOpenedPosition(IPosition position)
        {
            int? deltaTakeProfit = null;
            int? deltaStopLoss = null;

            double? stopLoss = null;
            double? takeProfit = null;

            double tickSize = Instrument.PriceTickSize;

            var movingAverage = Indicators.MovingAverage(SourceSeries, MaPeriod, MAType);

            int index = movingAverage.Result.Count - 2;

            var barUpdate = MainSeries[MainSeries.Count - 2];

            if (position.TradeSide == TradeSide.Buy)
            {
                if (position.StopLoss == null)
                {
                    // The int cast truncates toward zero, dropping a partial tick: a distance of
                    // 2.3 with tick 0.5 gives 4 ticks, not 4.6.
                    deltaStopLoss = (int) ((position.EntryPrice - barUpdate.LowPrice) / tickSize);

                    double? slDelta = deltaStopLoss * tickSize;

                    stopLoss = position.EntryPrice - slDelta;
                }

                if (position.TakeProfit == null)
                {
                    deltaTakeProfit = (int) ((barUpdate.ClosePrice - barUpdate.OpenPrice) / tickSize);
                    double? tpDelta = deltaTakeProfit * tickSize;

                    takeProfit = position.EntryPrice + tpDelta;
                }
            }
            else
            {
                if (position.StopLoss == null)
                {
                    deltaStopLoss = (int) ((barUpdate.HighPrice - position.EntryPrice) / tickSize);
                    double? slDelta = deltaStopLoss * tickSize;
                    stopLoss = position.EntryPrice + slDelta;
                }

                if (position.TakeProfit == null)
                {
                    deltaTakeProfit = (int) ((barUpdate.OpenPrice - barUpdate.ClosePrice) / tickSize);
                    double? tpDelta = deltaTakeProfit * tickSize;
                    takeProfit = position.EntryPrice - tpDelta;
                }
            }


            // Sends the tick distances rather than the prices, and only when a computed level
            // differs from what the position already holds.
            if (position.TakeProfit != takeProfit || position.StopLoss != stopLoss)
            {
                ModifyPositionAsync(position, deltaTakeProfit, deltaStopLoss);
            }
        }

        protected override void OnPositionClosed(IPosition position)
        {
            // Atomically clears openedPosition only if it still refers to the closed position, so
            // closes of any other position leave the block in place.
            if (Interlocked.CompareExchange(ref openedPosition, null, position) == position)
            {
                orderPlaced = false;
            }
        }
    }
}
