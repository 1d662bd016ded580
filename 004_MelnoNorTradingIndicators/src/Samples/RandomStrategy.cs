/*
 * Abstract base strategy that alternates market orders on bars, at most one per five minutes of
 * bar trade time. It logs start, stop and new positions to the console, and reports each tick's
 * ask price. LastTradedTime and LastTradeSide are written only in OnBar, where they decide when
 * the next order goes and on which side.
 */
using System;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;

namespace MelnoNor.Trading.Indicators.Samples {
    public abstract class RandomStrategy : AlgoStrategy {
        private DateTime? LastTradedTime;
        private TradeSide? LastTradeSide;


        [InputParameter(@"Quantity", DefaultValue = 1)]
        public double Quantity { get; set; }

        protected override void Initialize() {
            base.Initialize();
        }

        protected override void OnStart() {
            Console.ForegroundColor = ConsoleColor.Green;
            Console.WriteLine("MyStrategy OnStart");
            Console.ResetColor();
            base.OnStart();
        }

        protected override void OnStop() {
            Console.ForegroundColor = ConsoleColor.Green;
            Console.WriteLine("MyStrategy OnStop");
            Console.ResetColor();
            base.OnStop();
        }

        protected override void OnBar(IBarUpdate bar) {
            base.OnBar(bar);

            // The first bar always trades. Afterwards more than five minutes must pass: after a
            // trade at 10:00, a bar at 10:05 is skipped and one at 10:06 trades.
            if (!LastTradedTime.HasValue || bar.TradeTime.Subtract(LastTradedTime.Value).TotalMinutes>5) {
                // The side flips on every trade. With no previous side the first order is Sell,
                // then Buy, then Sell, and so on.
                var tradeMode = (LastTradeSide.HasValue && LastTradeSide.Value == TradeSide.Sell) ? TradeSide.Buy : TradeSide.Sell;
                // Result blocks the bar handler until the order call completes.
                var response = PlaceMarketOrderAsync(Instrument, tradeMode, Quantity).Result;
                Console.WriteLine("Algo position :" + response.Position.Id);
                LastTradedTime = bar.TradeTime;
                LastTradeSide = tradeMode;
            }

        }

        protected override void OnTick(IAlgoPriceUpdate priceUpdate) {
            // Ticks whose second is a multiple of five are logged as info, the rest as warnings.
            // For example, :10 goes to info and :11 goes to a warning.
            if (priceUpdate.Time.Second%5 == 0) {
                WriteInfo(string.Format("Ask price for {0} is {1}", priceUpdate.ItemCode, priceUpdate.Ask));
            } else {
                WriteWarning(string.Format("Ask price for {0} is {1}", priceUpdate.ItemCode, priceUpdate.Ask));
            }
            base.OnTick(priceUpdate);
        }


        protected override void OnPositionOpened(IPosition openedPosition) {

            Console.ForegroundColor = ConsoleColor.Green;
            Console.WriteLine("New Position with id " + openedPosition.Id);
            Console.ResetColor();
            base.OnPositionOpened(openedPosition);
        }
    }
}
