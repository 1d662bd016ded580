/*
 * Trades a fast/slow moving-average crossover on every tick. It snapshots this instrument's
 * positions, computes both averages with the chosen type and source, and compares their newest and
 * previous values. When fast crosses above slow it closes any sell and buys Volume. When fast
 * crosses below slow it closes any buy and sells, and an existing position on the new side blocks
 * a repeat entry.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using System.Linq;

namespace MelnoNor.Trading.Indicators.Samples {
    public class SampleTrendStrategy : AlgoStrategy {

        [InputParameter(@"MA Type", DefaultValue = MovingAverageType.Gaussian)]
        public MovingAverageType MAType { get; set; }

        [InputParameter(@"Source", DefaultValue = CalculationSource.Close)]
        public CalculationSource Source { get; set; }

        [InputParameter(@"Slow Periods", DefaultValue = 10)]
        public int SlowPeriods { get; set; }

        [InputParameter(@"Fast Periods", DefaultValue = 5)]
        public int FastPeriods { get; set; }


        [InputParameter(@"Volume", DefaultValue = 100, MinValue = 0)]
        public int Volume { get; set; }

        protected override void OnTick(IAlgoPriceUpdate priceUpdate) {
            IPosition[] positions;
            lock (priceUpdate) {
                // The snapshot is copied to an array, so the side lookups below work on a fixed
                // list.
                positions = Positions.Where(x => x.InstrumentCode == InstrumentCode).ToArray();
            }
            var buyPosition = positions.FirstOrDefault(x => x.TradeSide == TradeSide.Buy);
            var sellPosition = positions.FirstOrDefault(x => x.TradeSide == TradeSide.Sell);
            var fast = Indicators.MovingAverage(Source, FastPeriods, MAType);
            var slow = Indicators.MovingAverage(Source, SlowPeriods, MAType);

            var slowValue = LastValue(slow.Result, 0);
            var fastValue = LastValue(fast.Result, 0);

            var slowValue2 = LastValue(slow.Result, 1);
            var fastValue2 = LastValue(fast.Result, 1);
            // Upward cross example: previously slow 1.10 > fast 1.09, now slow 1.10 <= fast 1.11,
            // so buy. Any NaN from a short series makes every comparison false, so no trade
            // occurs.
            if (slowValue2 > fastValue2 && slowValue <= fastValue && null == buyPosition) {
                if (null != sellPosition) {
                    // The close is not awaited, while the new market order is waited for with
                    // Wait().
                    ClosePositionAsync(sellPosition, sellPosition.Quantity);
                }
                PlaceMarketOrderAsync(Instrument, TradeSide.Buy, Volume).Wait();
            } else if (slowValue2 < fastValue2 && slowValue >= fastValue && null == sellPosition) {
                if (null != buyPosition) {
                    ClosePositionAsync(buyPosition, buyPosition.Quantity);
                }
                PlaceMarketOrderAsync(Instrument, TradeSide.Sell, Volume).Wait();
            }

        }

        private double LastValue(IIndicatorDataSeries series, int count) {
            // Reversing puts the newest value at index 0 and the previous one at 1. A missing
            // element yields null, which becomes NaN.
            var result = series.Reverse().ElementAtOrDefault(count);
            return result != null ? result.Value : double.NaN;
        }
    }
}
