/*
 * Trades one instrument on the relative strength index: each price tick reads the latest RSI value
 * built from Source and Periods. Below 30 it closes sell positions and opens a buy; above 70 it
 * closes buys and opens a sell. Values from 30 to 70 leave positions untouched. Both helpers
 * filter Positions by this strategy's InstrumentCode and a side while holding positionsSync.
 */
using System.Linq;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators.Samples
{
    public class RelativeStrengthIndexStrategy : AlgoStrategy
    {
        private readonly object positionsSync = new object();

        [InputParameter("Source", DefaultValue = CalculationSource.Median)]
        public CalculationSource Source { get; set; }

        [InputParameter("Periods", DefaultValue = 14)]
        public int Periods { get; set; }

        [InputParameter("Volume", DefaultValue = 1d, MinValue = 1000)]
        public double Volume { get; set; }

        protected override void OnTick(IAlgoPriceUpdate priceUpdate)
        {
            IRelativeStrengthIndex rsiIndicator = Indicators.RelativeStrengthIndex(Source, Periods);

            // Example: a reading of 25 closes any open sells, then buys Volume only if no buy is
            // already open, so repeated low ticks don't stack buys.
            if (rsiIndicator.RSI.Last().Value < 30)
            {
                CloseMyPositions(TradeSide.Sell);

                OpenIfNone(TradeSide.Buy);
            }
            else if (rsiIndicator.RSI.Last().Value > 70)
            {
                CloseMyPositions(TradeSide.Buy);

                OpenIfNone(TradeSide.Sell);
            }
        }

        private void CloseMyPositions(TradeSide tradeSide)
        {
            IPosition[] positionForClosing;
            // The matches are copied to an array under the lock, so the close requests are issued
            // after the lock is released.
            lock (positionsSync)
                positionForClosing = Positions.Where(x =>
                x.InstrumentCode == InstrumentCode &&
                (x.TradeSide == tradeSide)
                ).ToArray();

            foreach (var position in positionForClosing)
            {
                ClosePositionAsync(position, position.Quantity);
            }
        }

        private void OpenIfNone(TradeSide tradeSide)
        {
            bool positionFound;

            lock (positionsSync)
                positionFound = Positions.Any(x =>
                x.InstrumentCode == InstrumentCode &&
                (x.TradeSide == tradeSide)
                );

            if (!positionFound)
            {
                PlaceMarketOrderAsync(
                    instrument: Instrument,
                    tradeSide: tradeSide,
                    quantity: Volume,
                    takeProfitInPips: null,
                    stopLossInPips: null
                    );
            }
        }
    }
}
