/*
 * Manages a trailing stop and moving-average exits on every tick, and opens at most one strategy
 * position at a time. Signals come from the second-last bar: its close, the moving average and the
 * momentum oscillator at that bar. For each position on the instrument the stop is moved once the
 * gain reaches Tral_Start ticks, and the position is closed when that close lies on the wrong side
 * of the average. New market orders go out only while orderPlaced is clear. The order continuation
 * stores the opened position, and OnPositionClosed clears the flag when that same position closes.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MelnoNor.Trading.Indicators.Samples {
    public class TrailingStopStrategy : AlgoStrategy {


        /// <summary>
        /// The strategy's own open position, compared by reference in OnPositionClosed.
        /// </summary>
        private IPosition openedPosition;
        /// <summary>
        /// Volatile because the tick handler, task continuations and close callbacks read and write
        /// it.
        /// </summary>
        private volatile bool orderPlaced;

        [InputParameter("Vol", DefaultValue = 1d)]
        public int Vol { get; set; }

        [InputParameter("TP", DefaultValue = 200)]
        public int TP { get; set; }

        [InputParameter("SL", DefaultValue = 200)]
        public int SL { get; set; }

        [InputParameter("MA_price", DefaultValue = CalculationSource.Close)]
        public CalculationSource MA_price { get; set; }

        [InputParameter("MA_period", DefaultValue = 20)]
        public int MA_period { get; set; }

        [InputParameter("MAType", DefaultValue = MovingAverageType.Gaussian)]
        public MovingAverageType MAType { get; set; }

        [InputParameter("MO_price", DefaultValue = CalculationSource.Close)]
        public CalculationSource MO_price { get; set; }

        [InputParameter("MO_period", DefaultValue = 5)]
        public int MO_period { get; set; }

        [InputParameter("Tral_Start", DefaultValue = 150)]
        public int Tral_Start { get; set; }

        [InputParameter("Tral_Stop", DefaultValue = 100)]
        public int Tral_Stop { get; set; }

        [InputParameter("Open_Buy", DefaultValue = 1)]
        public int Open_Buy { get; set; }

        [InputParameter("Open_Sell", DefaultValue = 1)]
        public int Open_Sell { get; set; }


        protected override void OnTick(IAlgoPriceUpdate priceUpdate) {
            var bid = priceUpdate.Bid;
            var ask = priceUpdate.Ask;
            var pointSize = Instrument.PriceTickSize;
            var mo = Indicators.MomentumOscillator(MO_price, MO_period);
            var ma = Indicators.MovingAverage(MA_price, MA_period, MAType);
            // Both index Count - 2, the bar before the last one, matching mt below. For example, a
            // count of 50 reads index 48.
            var vilt = mo.Momentum[mo.Momentum.Count - 2].Value;
            var alt = ma.Result[ma.Result.Count - 2].Value;
            var count = MainSeries.Count - 1;
            var mt = MainSeries[count - 1].ClosePrice;


            //for each open positions
            var positions = Positions.Where(position => position.InstrumentCode == Instrument.InstrumentCode);
            foreach (var pos in positions) {
                // test for trailing-stop
                if (pos.TradeSide == TradeSide.Buy) {
                    // Buy trailing example: entry 1.1000, tick 0.0001, Tral_Start 150, Tral_Stop
                    // 100, bid 1.1160. The gain is 160 ticks, which is at least 150, and 1.1060 is
                    // at or above the current stop, so the position is modified.
                    if (bid - pos.EntryPrice >= Tral_Start * pointSize && bid - Tral_Stop * pointSize >= pos.StopLoss) {
                        // start Trailing stop from position entry price.
                        var takeProfit = FindPipDifference(pos.EntryPrice, pos.TakeProfit, pointSize);
                        // ModifyPositionAsync takes distances in ticks from the current price, so
                        // the stop goes in as Tral_Stop ticks.
                        var stopLoss = Tral_Stop;
                        ModifyPositionAsync(pos, takeProfit, stopLoss);
                    }
                }
                else {
                    // Sell mirror: the gain is measured from entry down to Ask, and the new stop
                    // level must not exceed the current one.
                    if (pos.EntryPrice - ask >= Tral_Start * pointSize && ask + Tral_Stop * pointSize <= pos.StopLoss) {
                        // start Trailing stop from position entry price.
                        var takeProfit = FindPipDifference(pos.EntryPrice, pos.TakeProfit, pointSize);
                        var stopLoss = Tral_Stop;
                        ModifyPositionAsync(pos, takeProfit, stopLoss);
                    }
                }

                // Close the position when the price crosses the moving average against it
                if (pos.TradeSide == TradeSide.Buy) {
                    // Exit test uses the second-last close: a buy closes below the average, a sell
                    // closes above it.
                    if (mt < alt) ClosePositionAsync(pos, pos.Quantity);
                }
                else {
                    if (mt > alt) ClosePositionAsync(pos, pos.Quantity);
                }

            }
            // orderPlaced lets only one strategy position be open at a time; it is cleared when
            // that same position closes or its order fails.
            if (alt > mt && vilt < 100 && !orderPlaced && Open_Sell == 1) {
                CreateMarketOrderSimpleAsync(TradeSide.Sell, Vol);
                // The flag is set right after dispatch, so ticks arriving while the order is in
                // flight do not place another.
                orderPlaced = true;
            }
            if (alt < mt && vilt > 100 && !orderPlaced && Open_Buy == 1) {
                CreateMarketOrderSimpleAsync(TradeSide.Buy, Vol);
                orderPlaced = true;
            }

        }

        /// <summary>
        /// Vol is an int and widens to double here. The outcome is handled in OnPositionCreated.
        /// </summary>
        private void CreateMarketOrderSimpleAsync(TradeSide tradeSide, double volume) {
            var sltask = PlaceMarketOrderAsync(Instrument, tradeSide, volume);
            sltask.ContinueWith(OnPositionCreated);
        }


    
        #region Handle Callbacks

        // it is casued by PlaceMarketOrderAsync()
        private void OnPositionCreated(Task<TradeResponse> task) {
            // A faulted or cancelled placement releases the flag so a later tick can try again.
            if (task.IsFaulted || task.IsCanceled) {
                orderPlaced = false;
                return;
            }
            // The task has completed here, so Result does not rethrow.
            var response = task.Result;
            if (response.IsSuccessful) {
                // Stored so OnPositionClosed can recognise this position. TP and SL are then
                // applied as tick distances.
                openedPosition = response.Position;
                ModifyPositionAsync(response.Position, TP, SL);
            }
        }


        //it's casued by ClosePositionAsync();
        protected override void OnPositionClosed(IPosition pos) {
            // Atomically clears openedPosition only when the closing position is the stored one,
            // and only then releases orderPlaced. Closes of other positions leave the flag set.
            if (Interlocked.CompareExchange(ref openedPosition, null, pos) == pos) {
                orderPlaced = false;
            }
        }
        #endregion

        #region Helper Methods
        private int? FindPipDifference(double price, double? price2, double pointSize) {
            if (!price2.HasValue)
                return null;
            // Unsigned tick distance, truncated toward zero by the int cast. A missing second
            // price gives null.
            return (int)Math.Abs((price2.Value - price) / pointSize);
        }
        #endregion
    }







}
