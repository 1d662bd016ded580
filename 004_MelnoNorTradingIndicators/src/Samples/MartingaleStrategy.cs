/*
 * Runs a doubling position-sizing loop: OnStart opens a market order of InitialVolume on a
 * randomly chosen side, and each later order is placed from OnPositionClosed. Only the close of
 * the tracked position (positionTaken) triggers the next order. A profitable close restarts at
 * InitialVolume on a new random side. Otherwise the last quantity is doubled on the same side.
 */
using System;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;

namespace MelnoNor.Trading.Indicators.Samples
{
    public class MartingaleStrategy : AlgoStrategy
    {
        private readonly Random random = new Random();
        private IPosition positionTaken;
        /// <summary>
        /// Quantity of the last successful order, so from 1.00 three losing closes in a row give 2,
        /// 4, then 8.
        /// </summary>
        private double LastPlaceQunatity;

        [InputParameter("Initial Volume", DefaultValue = 1.00, MinValue = 0)]
        public double InitialVolume { get; set; }

        [InputParameter("Stop Loss", DefaultValue = 40)]
        public int? StopLoss { get; set; }

        [InputParameter("Take Profit", DefaultValue = 40)]
        public int? TakeProfit { get; set; }

        protected override void OnStart()
        {
            this.ExecuteOrder(InitialVolume, GetRandomTradeSide());
        }

        private void ExecuteOrder(double volume, TradeSide tradeSide)
        {
            // Result blocks until the order call finishes, so both fields are set before the
            // caller returns; a failed order leaves them unchanged.
            var result = this.PlaceMarketOrderAsync(Instrument, tradeSide, volume, TakeProfit, StopLoss).Result;
            if (result.IsSuccessful)
            {
                this.LastPlaceQunatity = volume;
                this.positionTaken = result.Position;
            }
        }

        protected override void OnPositionClosed(IPosition position)
        {
            // Do nothing
            if (!Object.ReferenceEquals(position, positionTaken)) {
                return;
            }

            // Profitable
            if (position.UnrealizedProfit > 0) {
                this.ExecuteOrder(InitialVolume, GetRandomTradeSide());
                return;
            }

            // Execute new Order
            this.ExecuteOrder(LastPlaceQunatity * 2,  position.TradeSide);
        }

        private TradeSide GetRandomTradeSide()
        {
            // Next(2) returns 0 or 1, giving each side an even chance.
            return  random.Next(2) == 0 ? TradeSide.Buy : TradeSide.Sell;
        }
    }
}
