/*
 * Trades one position at a time from MACD crossings on each tick, and only while the last bar of
 * MainSeries has one price, open equal to high and low. With no position flagged, a histogram
 * crossing of its signal beyond OpenLevel ticks, confirmed by the EMA trend direction, opens a buy
 * or a sell. With a position flagged, an opposite-style crossing beyond CloseLevel ticks closes
 * it, and a trailing stop is applied. OnTick and OnPositionOpened share IsPosOpen and pos: entries
 * come from OnTick, but pos is only assigned in OnPositionOpened, which also sets the take profit.
 */
using System;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators.Samples
{
    /// <summary>
    /// Rules:
    /// - Opens new positions depending on MACD histogram.
    /// - Closes positions depending on MACD histogram or current profit.
    /// - A trend filter and trailing stop facility are also provided.
    /// </summary>
    public class NewFsceaStrategy : AlgoStrategy
    {
        private IMovingAverage ema;
        private IMacdHistogram macd;
        /// <summary>
        /// The last position reported by OnPositionOpened; the exit and trailing rules act on it.
        /// </summary>
        private IPosition pos;

        [InputParameter("TakeProfit", DefaultValue = 1800)]
        public int TakeProfit { get; set; }
        
        [InputParameter("Quantity", DefaultValue = 1d)]
        public double Quantity { get; set; }
        
        [InputParameter("TrailingStop", DefaultValue = 600)]
        public double TrailingStop { get; set; }
        
        [InputParameter("OpenLevel", DefaultValue = 20)]
        public double OpenLevel { get; set; }
        
        [InputParameter("CloseLevel", DefaultValue = 60)]
        public double CloseLevel { get; set; }
        
        [InputParameter("TrendPeriod", DefaultValue = 64)]
        public int TrendPeriod { get; set; }
        
        [InputParameter("TrendShift", DefaultValue = 2)]
        public int TrendShift { get; set; }

        public IInstrument Symbol {
            get { return Instrument; }
        }

        protected override void OnStart()
        {
        }

        /// <summary>
        /// Set by OnTick on entry and by OnPositionOpened, and cleared when OnTick closes pos.
        /// </summary>
        private bool IsPosOpen = false;

        protected override void OnTick(IAlgoPriceUpdate priceUpdate)
        {
            var currentbar = MainSeries.Count - 1;
            var lt = MainSeries[currentbar];
            // The rules run only while the bar's range is a single price; with open 1.1000 and
            // high 1.1003 the tick returns here.
            if(lt.OpenPrice != lt.HighPrice || lt.OpenPrice != lt.LowPrice)
                return;

            // Get Indicator values
            ema = this.Indicators.MovingAverage(CalculationSource.Close, TrendPeriod, MovingAverageType.Exponential);
            macd = this.Indicators.MacdHistogram(CalculationSource.Close, 26, 12, 9);

            // OpenLevel, CloseLevel and TrailingStop count this tick size, so OpenLevel 20 with a
            // tick of 0.00001 is a threshold of 0.0002.
            var diginpip = Symbol.PriceTickSize;

            // The outputs start later than the bars, so their last values are read from their own
            // ends.
            var MacdCur = macd.Histogram[macd.Histogram.Count - 1].Value;
            var MacdPrev = macd.Histogram[macd.Histogram.Count - 2].Value;
            var SignalCur = macd.Signal[macd.Signal.Count - 1].Value;
            var SignalPrev = macd.Signal[macd.Signal.Count - 2].Value;
            // Reads the EMA TrendShift values back; needs at least TrendShift + 2 values so no
            // index goes negative.
            var ma_0 = ema.Result[ema.Result.Count - 1 - TrendShift].Value;
            // ma_0 above ma_1 means the shifted EMA rose, which buys require; sells require it to
            // fall.
            var ma_1 = ema.Result[ema.Result.Count - 2 - TrendShift].Value;

            if (!IsPosOpen)
            {
                // Buy when the histogram is below zero and has just crossed above the signal, by
                // more than OpenLevel ticks in size.
                if (MacdCur < 0 && MacdCur > SignalCur && MacdPrev < SignalPrev &&
                              Math.Abs(MacdCur) > (OpenLevel * diginpip) && ma_0 > ma_1)
                {
                    CreateMarketOrder(TradeSide.Buy, Quantity);
                    IsPosOpen = true;
                }

                // Mirror of the buy test; the two need opposite signs of MacdCur, so at most one
                // order opens per tick.
                if (MacdCur > 0 && MacdCur < SignalCur && MacdPrev > SignalPrev &&
                              MacdCur > (OpenLevel * diginpip) && ma_0 < ma_1)
                {
                    CreateMarketOrder(TradeSide.Sell, Quantity);
                    IsPosOpen = true;
                }
                // Returning keeps the exit and trailing rules off the tick that may have just
                // placed an order.
                return;
            }

            // Closes pos, whatever its side, on the crossing used for sell entries, but past
            // CloseLevel ticks; the next test mirrors the buy entry.
            if (MacdCur > 0 && MacdCur < SignalCur && MacdPrev > SignalPrev && MacdCur > (CloseLevel * diginpip))
            {
                this.ClosePositionAsync(pos, pos.Quantity);
                IsPosOpen = false;
            }

            if (MacdCur < 0 && MacdCur > SignalCur && MacdPrev < SignalPrev &&
                      Math.Abs(MacdCur) > (CloseLevel * diginpip))
            {
                this.ClosePositionAsync(pos, pos.Quantity);
                IsPosOpen = false;
            }

            if (TrailingStop > 0)
            {
                // Trailing
                if (pos.TradeSide == TradeSide.Buy)
                {
                    // A buy starts trailing once the bid is more than TrailingStop ticks above
                    // entry; entry 1.1000, tick 0.0001 and TrailingStop 600 need a bid above
                    // 1.1600.
                    if (Symbol.Bid - pos.EntryPrice > diginpip*TrailingStop)
                    {
                        // A lifted comparison with a null StopLoss yields false in C#, so the
                        // separate null test lets a first stop be set.
                        if (pos.StopLoss < Symbol.Bid - diginpip*TrailingStop || pos.StopLoss == null)
                        {
                            // The modify call takes distances in ticks from the current price,
                            // so the stop goes in as TrailingStop ticks.
                            var tpip = this.FindPipDifference(pos.EntryPrice, pos.TakeProfit, diginpip);
                            var spip = (int)TrailingStop;
                            // tpip restates the current take profit as a tick distance from entry,
                            // or null if none, so the modify carries it over.
                            this.ModifyPositionAsync(pos, tpip, spip);
                        }
                    }
                }
                else
                {
                    // Sell mirror: the ask must sit more than the trail distance below entry, and
                    // the stop is moved only if absent or above ask plus that distance.
                    if (pos.EntryPrice - Symbol.Ask > diginpip*TrailingStop)
                    {
                        if (pos.StopLoss > Symbol.Ask + diginpip*TrailingStop || pos.StopLoss == null)
                        {
                            var tpip = this.FindPipDifference(pos.EntryPrice, pos.TakeProfit, diginpip);
                            var spip = (int)TrailingStop;
                            this.ModifyPositionAsync(pos, tpip, spip);
                        }
                    }
                }
            }
        }

        private void CreateMarketOrder(TradeSide tradeSide, double quantity)
        {
            // The returned result is ignored; pos is assigned only in OnPositionOpened.
            this.PlaceMarketOrderAsync(Instrument, tradeSide, quantity).Wait();
        }

        private int? FindPipDifference(double price, double? price2, double pointSize)
        {
            if (!price2.HasValue)
            {
                // No second price gives no distance, which passes a null take profit on to the
                // modify call.
                return null;
            }
            else
            {
                // Absolute distance in ticks, truncated toward zero; prices 100 and 103 with a
                // tick of 0.5 give 6.
                return (int) Math.Abs((price2.Value - price) / pointSize);
            }
        }

        protected override void OnStop()
        {
        }

        protected override void OnPositionOpened(IPosition openedPosition)
        {
            pos = openedPosition;
            IsPosOpen = true;
            // Each opened position replaces pos and gets TakeProfit as its take-profit distance,
            // with no stop loss passed.
            ModifyPositionAsync(pos, TakeProfit, null);
        }
    }
}
