/*
 * Trades one instrument on stochastic oscillator signals filtered by a simple moving average, and
 * trails the stop of open positions on every tick. OnTick first moves the stops of positions past
 * Trail_start toward the price. It then builds the SMA and the stochastic. When no position of the
 * signalled side exists, it closes the opposite side and opens a market order with the TakeProfit
 * and StopLoss inputs. Positions are read live from Positions filtered by InstrumentCode, so
 * nothing but the inputs is kept between ticks, and OnStop closes every position on the
 * instrument.
 */
using System;
using System.Linq;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Logging;

namespace MelnoNor.Trading.Indicators.Samples
{
    public class ScalperStrategy : AlgoStrategy
    {
        /// <summary>
        /// Stochastic levels: a sell needs both %K and %D above HighCeil (80), a buy both below
        /// LowCeil (20).
        /// </summary>
        private const int HighCeil = 80;
        private const int LowCeil = 20;

        private MovingAverageType maType;

        [InputParameter("MaType", DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MaType { get => maType; set => maType = value; }

        private CalculationSource sourceSma;

        [InputParameter("Source SMA", DefaultValue = CalculationSource.Close, MinValue = CalculationSource.Open)]
        public CalculationSource Source_SMA { get => sourceSma; set => sourceSma = value; }

        private int periodsSma;

        [InputParameter("Periods SMA", DefaultValue = 37)]
        public int Periods_SMA { get => periodsSma; set => periodsSma = value; }

        private double volume;

        [InputParameter("Volume", DefaultValue = 1, MinValue = 1)]
        public double Volume { get => volume; set => volume = value; }

        private int takeProfit;

        [InputParameter("TakeProfit", DefaultValue = 300, MinValue = 1)]
        public int TakeProfit { get => takeProfit; set => takeProfit = value; }

        private int stopLoss;

        [InputParameter("Stop Loss", DefaultValue = 53, MinValue = 1)]
        public int StopLoss { get => stopLoss; set => stopLoss = value; }

        private int trailStart;

        [InputParameter("Trail start", DefaultValue = 29, MinValue = 1)]
        public int Trail_start { get => trailStart; set => trailStart = value; }

        private int trail;

        [InputParameter("Trail", DefaultValue = 3, MinValue = 1)]
        public int Trail { get => trail; set => trail = value; }

        private int kPeriods;

        [InputParameter("K Periods", DefaultValue = 5)]
        public int KPeriods { get => kPeriods; set => kPeriods = value; }

        private int dPeriods;

        [InputParameter("D Periods", DefaultValue = 3)]
        public int DPeriods { get => dPeriods; set => dPeriods = value; }

        private int kSlowing;

        [InputParameter("K Slowing", DefaultValue = 3)]
        public int K_Slowing { get => kSlowing; set => kSlowing = value; }

        protected override void OnStop()
        {
            base.OnStop();
            // Runs after the base stop and requests closes for buy and sell positions on this
            // instrument without waiting for them to finish.
            ClosePositions();
        }

        protected override void OnTick(IAlgoPriceUpdate priceUpdate)
        {
            foreach (var position in MyPositions)
            {
                // Trailing starts only once the position's Pips exceed Trail_start; below that the
                // stop is left as placed.
                if (position.Pips > Trail_start)
                {
                    var price = IsBuy(position)? Symbol.Bid : Symbol.Ask;
                    // bs folds both sides into one formula: +1 for buys, -1 for sells, so "(a - b)
                    // * bs > 0" means a lies on the buy-profit side of b for buys and the mirror
                    // for sells.
                    var bs = IsBuy(position) ? 1 : -1;

                    // With no stop set, sl is null, every comparison below is false, and the
                    // position is never trailed.
                    double? sl = position.StopLoss;
                    // A stop still on the losing side of entry is first pulled to the entry price,
                    // so the first move lands at entry plus Trail ticks.
                    if((position.EntryPrice - sl) * bs > 0)
                        sl = position.EntryPrice;
                    // Example for a buy with tick 0.0001, Trail 3, entry 1.1000, stop 1.0950 and
                    // Bid 1.1040: sl becomes 1.1000, the 0.0040 gap exceeds 0.0003, so the new
                    // stop is 1.1003; each tick moves the stop by at most Trail ticks.
                    if((price - sl) * bs > Trail * Symbol.PriceTickSize)
                    {
                        sl = sl + bs * Trail * Symbol.PriceTickSize;
                        // Skips the modify request when the computed stop equals the current one.
                        if(sl != position.StopLoss)
                        {
                            // The stop is passed as whole ticks from the current price, so
                            // fractional distances are truncated toward zero.
                            int? tp = FindPipDifference(position.EntryPrice, position.TakeProfit);
                            // The stop is sent as a distance from the current price, while the
                            // take profit keeps its distance from entry.
                            int? slp = FindPipDifference(price, sl);
                            // Not awaited, so OnTick continues before the modification completes.
                            ModifyPositionAsync(position, tp, slp);
                        }
                    }
                }
            }

            var sma = Indicators.SimpleMovingAverage(Source_SMA, Periods_SMA);
            var soc = Indicators.StochasticOscillator(CalculationSource.Close, KPeriods, K_Slowing, DPeriods, MaType);

            // A signal is ignored while a position of that side is open; otherwise the opposite
            // side is closed before the new order is placed.
            if (!IsBuyPositions && IsSOCBuySignal(sma, soc))
            {               
                ClosePositions(TradeSide.Sell);
                Open(TradeSide.Buy);
            }
            else if (!IsSellPositions && IsSOCSellSignal(sma, soc))
            {
                ClosePositions(TradeSide.Buy);
                Open(TradeSide.Sell);
            }
        }

        private void Open(TradeSide tradeSide)
        {
            // Wait() blocks OnTick until the order task completes.
            PlaceMarketOrderAsync(Symbol, tradeSide, Volume, TakeProfit, StopLoss).Wait();
        }

        private void ClosePosition(IPosition position)
        {
            // The close task is discarded; the caller does not wait for the position to close.
            var task = ClosePositionAsync(position, position.Quantity);
        }

        private void ClosePositions(TradeSide tradeSide)
        {
            // ToList takes a snapshot so the loop does not enumerate Positions while closes are
            // being requested.
            var positions = Positions.Where(x => x.InstrumentCode == InstrumentCode && x.TradeSide == tradeSide).ToList();
            foreach(var position in positions)
            {
                ClosePosition(position);
            }
        }

        private void ClosePositions()
        {
            ClosePositions(TradeSide.Buy);
            ClosePositions(TradeSide.Sell);
        }

        private bool IsSOCBuySignal(ISimpleMovingAverage sma, IStochasticOscillator soc)
        {
            // Needs price above the SMA, both %K and %D below 20, and %K above %D; a null last
            // value from an empty series makes the check false.
            return (GetLastIndicatorData(sma.SMA)?.Value < Symbol.Bid
                && GetLastIndicatorData(soc.PercentD)?.Value < LowCeil
                && GetLastIndicatorData(soc.PercentK)?.Value < LowCeil
                && GetLastIndicatorData(soc.PercentK)?.Value > GetLastIndicatorData(soc.PercentD)?.Value);
        }

        private bool IsSOCSellSignal(ISimpleMovingAverage sma, IStochasticOscillator soc)
        {
            // Mirror of the buy check: Ask below the SMA, both lines above 80, and %K below %D.
            return (GetLastIndicatorData(sma.SMA)?.Value > Symbol.Ask
                && GetLastIndicatorData(soc.PercentD)?.Value > HighCeil
                && GetLastIndicatorData(soc.PercentK)?.Value > HighCeil
                && GetLastIndicatorData(soc.PercentK)?.Value < GetLastIndicatorData(soc.PercentD)?.Value);
        }

        private bool IsBuy(IPosition position)
        {
            return position.TradeSide == TradeSide.Buy;
        }

        private bool IsBuyPositions => MyPositions.Any(x => x.TradeSide == TradeSide.Buy);

        private bool IsSellPositions => MyPositions.Any(x => x.TradeSide == TradeSide.Sell);

        /// <summary>
        /// Re-evaluated on each use, so it always reflects the current Positions.
        /// </summary>
        private System.Collections.Generic.IEnumerable<IPosition> MyPositions => Positions.Where(x => x.InstrumentCode == InstrumentCode);

        private IInstrument Symbol => Instrument;

        private IIndicatorData GetLastIndicatorData(IIndicatorDataSeries series)
        {
            // Returns null on an empty series; callers read Value through a null check.
            if (series.Count > 0)
                return series[series.Count - 1];
            return null;
        }

        private int? FindPipDifference(double price, double? price2)
        {
            if (!price2.HasValue)
                return null;
            // Absolute difference divided by the tick size; null when the second price, such as a
            // missing stop or take profit, has no value.
            return (int)Math.Abs((price2.Value - price) / Symbol.PriceTickSize);
        }
    }
}
