/*
 * Places a ladder of limit and stop pending orders on one side at start, then keeps it topped up
 * as positions fill and close. OnStart spaces NumberOfOrders levels Pips ticks apart from the
 * current quote and submits one limit and one stop order per level. Each submission's continuation
 * records the successful pending order by Id in a concurrent dictionary. The position callbacks
 * look positions up in that dictionary through their PendingId. A matched opening gets a
 * take-profit distance; a matched closing is replaced by a new limit order at the same target
 * price, and its entry is dropped.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MelnoNor.Trading.Indicators.Samples {
    public class KmStrategy : AlgoStrategy {

        /// <summary>
        /// Keyed by pending order Id. Task continuations write it and position callbacks read it,
        /// possibly on different threads, so it is a concurrent map. Entries leave only through
        /// OnPositionClosed.
        /// </summary>
        private readonly ConcurrentDictionary<int, IPendingOrder> pendingOrders = new ConcurrentDictionary<int, IPendingOrder>();

        [InputParameter(@"NumberOfOrders", DefaultValue = 8, MinValue = 0)]
        public int NumberOfOrders { get; set; }

        [InputParameter(@"Pips", DefaultValue = 20)]
        public int Pips { get; set; }

        [InputParameter(@"TakeProfitPips", DefaultValue = 20)]
        public int TakeProfitPips { get; set; }

        [InputParameter(@"Quantity", DefaultValue = 1d, MinValue = 0d)]
        public double Quantity { get; set; }

        [InputParameter(@"TradeSide", DefaultValue = TradeSide.Buy)]
        public TradeSide TradeSide { get; set; }


        protected override void OnStart() {


            // Distances in ticks for each level. For example, 3 orders at 20 pips give {20, 40,
            // 60}. Zero orders give an empty range, so nothing is placed.
            var orderPips = Enumerable.Range(1, NumberOfOrders).Select(x => x * Pips).ToArray();


            foreach (var currentPip in orderPips) {

                // Each level is priced from the quote at the moment the loop reaches it, so later
                // levels can be based on a moved price.
                var expectedEntry = GetExpectedLimitPrice(TradeSide, currentPip);
                PlaceLimitOrderHelperAsync(Quantity, TradeSide, expectedEntry);
                // Placement returns without awaiting, and the sleep spaces submissions 100 ms
                // apart. With N orders, OnStart blocks for roughly 2·N·100 ms.
                Thread.Sleep(100);
            }

            foreach (var currentPip in orderPips) {
                var expectedEntry = GetExpectedStopPrice(TradeSide, currentPip);
                PlaceStopOrderHelperAsync(Quantity, TradeSide, expectedEntry);
                Thread.Sleep(100);
            }

        }

        protected override void OnTick(IAlgoPriceUpdate priceUpdate) {

        }


        #region Pending Order

        /// <summary>
        /// Fire-and-forget: the order is tracked only if OnContingentPlaced later sees a successful
        /// response.
        /// </summary>
        private void PlaceLimitOrderHelperAsync(double quantity, TradeSide tradeSide, double orderPrice) {

            var task = PlaceLimitOrderAsync(Instrument, tradeSide, quantity, orderPrice);
            task.ContinueWith(OnContingentPlaced);

        }

        private void PlaceStopOrderHelperAsync(double quantity, TradeSide tradeSide, double orderPrice) {

            var task = PlaceStopOrderAsync(Instrument, tradeSide, quantity, orderPrice);
            task.ContinueWith(OnContingentPlaced);

        }


        /// <summary>
        /// A limit level sits on the favourable side: below Ask for Buy, above Bid for Sell. For
        /// example, Buy at Ask 1.1000, tick 0.0001 and 20 pips gives 1.0980. A null pips returns 0.
        /// </summary>
        private double GetExpectedLimitPrice(TradeSide tradeMode, int? pips) {
            var instrument = Instrument;
            var price = tradeMode == TradeSide.Buy ? instrument.Ask : instrument.Bid;
            if (pips == null) return 0;
            if (tradeMode == TradeSide.Buy) {
                return price - pips.Value * instrument.PriceTickSize;
            } else {
                return price + pips.Value * instrument.PriceTickSize;
            }
        }

        /// <summary>
        /// Mirror of the limit price. Buy at Ask 1.1000, tick 0.0001 and 20 pips gives a stop at
        /// 1.1020; Sell goes below Bid.
        /// </summary>
        private double GetExpectedStopPrice(TradeSide tradeMode, int? pips) {
            var instrument = Instrument;
            var price = tradeMode == TradeSide.Buy ? instrument.Ask : instrument.Bid;
            if (pips == null) return 0;
            if (tradeMode == TradeSide.Buy) {
                return price + pips.Value * instrument.PriceTickSize;
            } else {
                return price - pips.Value * instrument.PriceTickSize;
            }
        }

        /// <summary>
        /// Faulted tasks and unsuccessful responses return early, so those levels are never stored
        /// and never refilled. TryAdd leaves an existing entry with the same Id in place.
        /// </summary>
        private void OnContingentPlaced(Task<TradeResponse> antecedent) {

            if (antecedent.IsFaulted) {
                return;
            }
            var response = antecedent.Result;
            //if pending order is successful
            if (!response.IsSuccessful) {
                return;
            }

            var pendingOrder = response.PendingOrder;

            //add the pending order to the collection
            pendingOrders.TryAdd(pendingOrder.Id, pendingOrder);
        }

        /// <summary>
        /// Only positions born from a recorded pending order get the TakeProfitPips distance; other
        /// positions on the account are left as they are.
        /// </summary>
        protected override void OnPositionOpened(IPosition position) {

            IPendingOrder order;
            //Test if the position is created from the pending order
            if (pendingOrders.TryGetValue(position.PendingId, out order)) {
                var takeProfit = (int?)TakeProfitPips;
                ModifyPositionAsync(position, takeProfit);
            }
        }

        protected override void OnPositionClosed(IPosition position) {

            IPendingOrder order;
            //Test if the position is created from the pending order
            if (pendingOrders.TryGetValue(position.PendingId, out order)) {

                // The filled level is re-entered as a limit order with the stored side and target
                // price, even if the original was a stop, using the current Quantity. The
                // replacement is recorded under its own new Id once its placement completes.
                PlaceLimitOrderHelperAsync(Quantity, order.TradeSide, order.TargetPrice);

                pendingOrders.TryRemove(order.Id, out order);
            }
        }
        #endregion

    }


}
