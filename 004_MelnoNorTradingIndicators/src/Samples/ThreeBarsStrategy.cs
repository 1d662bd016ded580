/*
 * Opens a market order with fixed take-profit and stop-loss pip distances when the three newest
 * bars all close above their open, or all close at or below it. OnBar skips while orderPlaced is
 * set. Otherwise VerifyThreeBarsAndTrade reads the bars newest first, maps each to a trend and
 * picks the side. The order's continuation records the position, and OnPositionClosed clears it
 * and the flag so the next signal can trade.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators.Samples
{
    public class ThreeBarsStrategy : AlgoStrategy
    {
        IPosition openedPosition;
        /// <summary>
        /// Volatile since OnBar reads and sets it while the order continuation and OnPositionClosed
        /// reset it, possibly on other threads.
        /// </summary>
        volatile bool orderPlaced;

        [InputParameter("Quantity", DefaultValue = 1d)]
        public double Quantity { get; set; }

        [InputParameter("StopLossPips", DefaultValue = 100)]
        public int StopLossPips { get; set; }

        [InputParameter("TakeProfitPips", DefaultValue = 100)]
        public int TakeProfitPips { get; set; }
        
        protected override void OnBar(IBarUpdate bar)
        {
            if (orderPlaced)
                return;
            VerifyThreeBarsAndTrade();
        }

        void VerifyThreeBarsAndTrade()
        {
            // Includes the newest bar at MainSeries.Count - 1; with fewer than three bars in the
            // series, only those present are checked.
            var threeBars = GetLastItemsReversed(MainSeries, 3);

            var array = ToMarketTrend(threeBars).ToArray();

            TradeSide? tradeSide = null;

            // A mix of Bullish and Bearish fails both tests and leaves tradeSide null, so no order
            // is sent.
            if (array.All(x => x == MarketTrend.Bullish))
            {
                tradeSide = TradeSide.Buy;
            }
            else if (array.All(x => x == MarketTrend.Bearish))
            {
                tradeSide = TradeSide.Sell;
            }

            if (tradeSide != null)
            {
                CreateMarketOrderAsync(tradeSide.Value, Quantity);
                orderPlaced = true;
            }
        }

        void CreateMarketOrderAsync(TradeSide tradeSide, double quantity)
        {
            PlaceMarketOrderAsync(Instrument, tradeSide, quantity, TakeProfitPips, StopLossPips)
                .ContinueWith(OnPositionCreated);
        }

        void OnPositionCreated(System.Threading.Tasks.Task<TradeResponse> task)
        {
            if (task.IsFaulted || task.IsCanceled)
            {
                // A faulted or canceled request clears the block at once, before task.Result could
                // throw.
                orderPlaced = false;
                return;
            }

            var resp = task.Result;

            if (resp.IsSuccessful)
            {
                openedPosition = resp.Position;
            }
        }

        protected override void OnPositionClosed(IPosition pos)
        {
            // Comparison is by reference, so only the tracked position's close resets the flag.
            if (Interlocked.CompareExchange(ref openedPosition, null, pos) == pos)
            {
                orderPlaced = false;
            }
        }

        
        
        /// <summary>
        /// Walks from the last element backward and stops after count items, or sooner if the
        /// series is shorter; with count 3 and 10 bars it yields indexes 9, 8, 7.
        /// </summary>
        IEnumerable<IBarUpdate> GetLastItemsReversed(IChartDataSeries series, int count)
        {
            for (int i = 0, j = series.Count - 1; j >= 0; j--)
            {
                yield return series[j];

                if (++i >= count)
                    break;
            }
        }

        enum MarketTrend
        {
            Bullish = 1,
            Bearish = 2
        }

        IEnumerable<MarketTrend> ToMarketTrend(IEnumerable<IBarUpdate> sequence)
        {
            // A bar whose close equals its open counts as Bearish, so three such bars in a row
            // produce a sell.
            return sequence.Select(x => x.ClosePrice > x.OpenPrice ? MarketTrend.Bullish : MarketTrend.Bearish);
        }
    }
}
