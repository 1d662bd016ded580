/*
 * Trades one instrument on the Aroon indicator. On each tick it compares the second-to-last Aroon
 * Up and Down values and, when no order is pending or open, sends a market buy or sell. The
 * volatile orderPlaced flag is shared by OnTick, the task continuation OnPositionCreated and
 * OnPositionClosed. OnPositionCreated sets fixed TP and SL once the position opens, and
 * OnPositionClosed clears the flag so the next signal can trade. OnTick also trails the stop of
 * every position on this instrument.
 */
using System;
using System.Linq;
using System.Threading;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Utility;
using MelnoNor.Trading.Indicators;

namespace MelnoNor.Trading.Indicators.Samples
{
    public class AroonStrategy : AlgoStrategy
    {
        /// <summary>
        /// Holds the position opened by the last successful order; OnPositionClosed swaps it to
        /// null atomically, and only when the closed position matches it.
        /// </summary>
        IPosition openedPosition;
        /// <summary>
        /// Set on the tick path and reset from the order continuation or the close callback, hence
        /// volatile; while it is true no new order is sent.
        /// </summary>
        volatile bool orderPlaced;

        [InputParameter("Vol", DefaultValue = 1.0)]
        public double Vol { get; set; }

        [InputParameter("SL", DefaultValue = 300)]
        public int SL { get; set; }

        [InputParameter("TP", DefaultValue = 400)]
        public int TP { get; set; }

        [InputParameter("Tral_Start", DefaultValue = 200)]
        public int Tral_Start { get; set; }

        [InputParameter("Tral_Stop", DefaultValue = 150)]
        public int Tral_Stop { get; set; }

        [InputParameter("Period", DefaultValue = 25)]
        public int Period { get; set; }
        
        public IInstrument Symbol
        {
            get
            {
                return base.Instrument;
            }
        }

        protected override void OnTick(IAlgoPriceUpdate priceUpdate)
        {
            IAroon aroon = Indicators.Aroon(Period);
            // Count - 2 reads the element before the last one in each series.
            double npDown = aroon.Down[aroon.Down.Count - 2].Value;
            double npUp = aroon.Up[aroon.Up.Count - 2].Value;
            double bid = Symbol.Bid;
            double ask = Symbol.Ask;
            double pip = Symbol.PriceTickSize;

            // When Up and Down are equal, neither branch matches and no order is sent on that
            // tick.
            if (npUp > npDown && !orderPlaced)
            {
                CreateMarketOrderAsync(TradeSide.Buy, Vol);
                orderPlaced = true;
            }
            else if (npUp < npDown && !orderPlaced)
            {
                CreateMarketOrderAsync(TradeSide.Sell, Vol);
                orderPlaced = true;
            }
            // Trailing runs on every tick, separately from the entry signal, for each position on
            // this strategy's instrument.
            var positionsToCheck = this.Positions.Where(x => x.InstrumentCode == InstrumentCode);
            foreach (IPosition position in positionsToCheck)
            {
                if (position.TradeSide == TradeSide.Buy)
                {
                    // Trailing starts only once profit reaches Tral_Start ticks, and the stop
                    // moves only when the new stop, Tral_Stop ticks behind bid, is not below the
                    // current one; e.g. with tick 0.01 and Tral_Start 200, a buy at 50.00 starts
                    // trailing at bid 52.00.
                    if (bid - position.EntryPrice >= Tral_Start * pip)
                        if (bid - Tral_Stop * pip >= position.StopLoss)
                        {
                            // TP is passed as its distance in ticks from the entry price, or null
                            // when the position has no take profit.
                            int? tpDiff = FindPipDifference(position.EntryPrice, position.TakeProfit, pip);
                            // ModifyPositionAsync takes pip distances from the current price, not
                            // prices.
                            int? slDiff = Tral_Stop;
                            this.ModifyPositionAsync(position, tpDiff, slDiff);
                        }
                }
                else
                    if (position.EntryPrice - ask >= Tral_Start * pip)
                        if (ask + Tral_Stop * pip <= position.StopLoss)
                        {
                            int? tpDiff = FindPipDifference(position.EntryPrice, position.TakeProfit, pip);
                            int? slDiff = Tral_Stop;
                            this.ModifyPositionAsync(position, tpDiff, slDiff);
                        }
            }
        }

        private void CreateMarketOrderAsync(TradeSide tradeSide, double quantity)
        {
            // No SL or TP is sent with the order; OnPositionCreated applies them once the task
            // ends.
            this.PlaceMarketOrderAsync(base.Instrument, tradeSide, quantity, null, null)
                .ContinueWith(OnPositionCreated);
        }

        private void OnPositionCreated(System.Threading.Tasks.Task<TradeResponse> task)
        {
            // A faulted or cancelled task clears orderPlaced so that a later tick may try again.
            if (task.Status != System.Threading.Tasks.TaskStatus.RanToCompletion)
            {
                orderPlaced = false;
                return;
            }
            // The task has completed here, so Result does not rethrow.
            var response = task.Result;
            if (response.IsSuccessful)
            {
                openedPosition = response.Position;
                DoModifyPosition(response.Position);
            }
        }

        /// <summary>
        /// Returns the truncated absolute tick count between two prices, or null when the second
        /// price is absent; e.g. 100 and 104.5 with size 0.5 give 9.
        /// </summary>
        private int? FindPipDifference(double price, double? price2, double pointSize)
        {
            if (!price2.HasValue)
                return null;

            return (int)Math.Abs((price2.Value - price) / pointSize);
        }

        //Inherited from AlgoStrategy
        protected override void OnPositionClosed(IPosition pos)
        {
            if (Interlocked.CompareExchange(ref openedPosition, null, pos) == pos)
                orderPlaced = false;
        }

        private void DoModifyPosition(IPosition position)
        {
            // A TP or SL input of zero or less means no level is set, and it is passed as null.
            int? tp = TP > 0 ? TP : (int?)null;
            int? sl = SL > 0 ? SL : (int?)null;
            this.ModifyPositionAsync(position, tp, sl);
        }
    }
}
