/*
 * Trades one instrument on Parabolic SAR and RSI. It goes long when the bar before the last closed
 * above the SAR with RSI over 50, and short when it closed below with RSI under 50. Only one entry
 * is allowed at a time. orderPlaced is raised when an order is sent, and lowered when the order
 * task fails or when the position stored in openedPosition closes, so OnTick, the order
 * continuation and OnPositionClosed share these two fields. Each tick also trails the stop of
 * positions on the instrument once they are Tral_Start ticks in profit.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Logging;
using System.Linq;

namespace MelnoNor.Trading.Indicators.Samples
{
    public class SeaWaveStrategy : AlgoStrategy
    {
        private double quantity;

        [InputParameter("Quantity", DefaultValue = 1d)]
        public double Quantity { get => quantity; set => quantity = value; }

        private int sl;

        [InputParameter("SL", DefaultValue = 300)]
        public int SL { get => sl; set => sl = value; }

        private int tp;

        [InputParameter("TP", DefaultValue = 300)]
        public int TP { get => tp; set => tp = value; }

        private int tralStart;

        [InputParameter("Tral_Start", DefaultValue = 200)]
        public int Tral_Start { get => tralStart; set => tralStart = value; }

        private int tralStop;

        [InputParameter("Tral_Stop", DefaultValue = 100)]
        public int Tral_Stop { get => tralStop; set => tralStop = value; }

        private double psarMin;

        [InputParameter("PSAR_MIN", DefaultValue = 0.02)]
        public double PSAR_MIN { get => psarMin; set => psarMin = value; }

        private double psarMax;

        [InputParameter("PSAR_MAX", DefaultValue = 0.2)]
        public double PSAR_MAX { get => psarMax; set => psarMax = value; }

        private CalculationSource rsiPrice;

        [InputParameter("RSI_price")]
        public CalculationSource RSI_price { get => rsiPrice; set => rsiPrice = value; }

        private int rsiPeriod;

        [InputParameter("RSI_period", DefaultValue = 21)]
        public int RSI_period { get => rsiPeriod; set => rsiPeriod = value; }

        /// <summary>
        /// Set by the order continuation on success and cleared atomically in OnPositionClosed.
        /// </summary>
        private IPosition openedPosition;

        /// <summary>
        /// volatile because it is written outside OnTick too, including from the order
        /// continuation.
        /// </summary>
        private volatile bool orderPlaced;

        protected override void OnTick(IAlgoPriceUpdate priceUpdate)
        {
            var sar = Indicators.ParabolicSAR(PSAR_MIN, PSAR_MAX);
            var rsi = Indicators.RelativeStrengthIndex(RSI_price, RSI_period);
            // Index Count - 2 takes the value one bar before the last for both indicators, so each
            // series needs at least two values.
            double sar_value = sar.Result[sar.Result.Count - 2].Value;
            double rsi_value = rsi.RSI[rsi.RSI.Count - 2].Value;
            int count = MainSeries.Count - 1;
            // PC1 is the close at index Count - 2, the same bar used for SAR and RSI.
            double PC1 = MainSeries[count - 1].ClosePrice;
            double Bid = Instrument.Bid;
            double Ask = Instrument.Ask;
            double PointSize = Instrument.PriceTickSize;
            // orderPlaced blocks further entries until its position closes; it is set before the
            // async order finishes, and a failed order clears it.
            if (PC1 > sar_value && rsi_value > 50 && orderPlaced==false)
            {
                CreateMarketOrderAsync(TradeSide.Buy, Quantity);
                orderPlaced = true;
            }
            // Both branches test orderPlaced, so at most one order is sent per tick.
            if (PC1 < sar_value && rsi_value < 50 && orderPlaced ==false)
            {
                CreateMarketOrderAsync(TradeSide.Sell, Quantity);
                orderPlaced = true;
            }

            // Trails every position on the instrument, whether or not this strategy opened it.
            var ps = Positions.Where(x => x.InstrumentCode == InstrumentCode);
            foreach (var p in ps)
            {
                if (p.TradeSide == TradeSide.Buy)
                {
                    // Example with tick 0.0001, Tral_Start 200, Tral_Stop 100 and entry 1.2000:
                    // trailing begins at Bid 1.2200 and asks for a stop 100 ticks away, only if
                    // Bid - 0.0100 is not below the current stop; with no stop set the comparison
                    // is false.
                    if (Bid - p.EntryPrice >= Tral_Start * PointSize && Bid - Tral_Stop * PointSize >= p.StopLoss)
                    {
                        var tp = FindPipDifference(p.EntryPrice, p.TakeProfit, PointSize);
                        // These locals hide the tp and sl fields: sl is a distance of Tral_Stop
                        // ticks, and tp keeps the take profit's tick distance from entry.
                        var sl = Tral_Stop;
                        ModifyPositionAsync(p, tp, sl);
                    }
                       
                }
                if (p.TradeSide == TradeSide.Sell)
                {
                    // Mirror for sells, measured from Ask with the directions reversed.
                    if (p.EntryPrice - Ask >= Tral_Start * PointSize && Ask + Tral_Stop * PointSize <= p.StopLoss)
                    {
                        var tp = FindPipDifference(p.EntryPrice, p.TakeProfit, PointSize);
                        var sl = Tral_Stop;
                        ModifyPositionAsync(p, tp, sl);
                    }

                }
            }
        }

        private void CreateMarketOrderAsync(TradeSide tradeSide, double quantity)
        {
            // Not awaited; OnPositionCreated runs when the order task completes, with the TP and
            // SL inputs passed as the order's take-profit and stop-loss values.
            PlaceMarketOrderAsync(Instrument, tradeSide, quantity, TP, SL).ContinueWith(OnPositionCreated);
        }

        /// <summary>
        /// Runs on a continuation thread; a faulted or cancelled order clears orderPlaced.
        /// </summary>
        private void OnPositionCreated(Task<TradeResponse> task)
        {
            if (task.IsFaulted || task.IsCanceled)
            {
                orderPlaced = false;
                return;
            }

            var response = task.Result;

            if (response.IsSuccessful)
            {
                // Stored so OnPositionClosed can tell this position from others that close.
                openedPosition = response.Position;
            }
        }

        protected override void OnPositionClosed(IPosition pos)
        {
            // Clears the tracked position only if it is the one that closed, and only then
            // re-enables entry.
            if (Interlocked.CompareExchange(ref openedPosition, null, pos) == pos)
                orderPlaced = false;
        }

        private int? FindPipDifference(double price, double? price2, double pointSize)
        {
            if (!price2.HasValue)
                return null;
            // Absolute difference in whole ticks, with any fraction dropped; null when the
            // position has no take profit.
            return (int)Math.Abs((price2.Value - price) / pointSize);
        }
    }
}
