using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Internals;
using System.Threading.Tasks;

namespace MelnoNor.Algo.API
{
    /// <summary>
    /// base class for an AlgoScript strategy.
    /// </summary>
    public class AlgoStrategy : AlgoScript
    {
        /// <summary>
        /// Both are injected by the host through the internal setters; every trading member below
        /// throws until TradeProvider is set.
        /// </summary>
        private ITradeProvider tradeProvider;
        private IAlgoRunner algoRunner;

        #region Public Methods

        /// <summary>
        /// Puts a market order.
        /// </summary>
        /// <param name="instrument">instrument.</param>
        /// <param name="tradeSide"> Side of the trade i.e. buy or sell</param>
        /// <param name="quantity">how many lots.</param>
        /// <param name="takeProfitInPips">take profit pips relative to current level.</param>
        /// <param name="stopLossInPips">stop loss pips relative to current level.</param>
        public Task<TradeResponse> PlaceMarketOrderAsync(IInstrument instrument, TradeSide tradeSide, double quantity, int? takeProfitInPips = null, int? stopLossInPips = null)
        {
            // Pure pass-through: pip distances and quantity go to the provider unvalidated, and a
            // null take profit or stop loss is forwarded as null.
            return TradeProvider.PlaceMarketOrderAsync(instrument, tradeSide, quantity, takeProfitInPips, stopLossInPips);
        }

        /// <summary>
        /// Puts a market order in a different account.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="instrument">instrument.</param>
        /// <param name="tradeSide"> Side of the trade i.e. buy or sell</param>
        /// <param name="quantity">how many lots.</param>
        /// <param name="takeProfitPips">take profit pips relative to current level.</param>
        /// <param name="stopLossPips">stop loss pips relative to current level.</param>
        public Task<TradeResponse> PlaceMarketOrderAsync(IAlgoAccount account, IInstrument instrument, TradeSide tradeSide, double quantity, int? takeProfitPips, int? stopLossPips)
        {
            // Lets a strategy trade on an account other than Account, such as one obtained from
            // GetAccount.
            return TradeProvider.PlaceMarketOrderAsync(account, instrument, tradeSide, quantity, takeProfitPips, stopLossPips);
        }

        /// <summary>
        /// Places a Limit order.
        /// </summary>
        /// <param name="instrument">instrument.</param>
        /// <param name="tradeSide"> Side of the trade i.e. buy or sell</param>
        /// <param name="quantity">how many lots.</param>
        /// <param name="targetPrice">price at which the order should be active.</param>
        /// <param name="takeProfitPips">take profit pips relative to target price level.</param>
        /// <param name="stopLossPips">stop loss pips relative to target price level.</param>
        public Task<TradeResponse> PlaceLimitOrderAsync(IInstrument instrument, TradeSide tradeSide, double quantity, double targetPrice, int? takeProfitPips = null, int? stopLossPips = null)
        {
            // For limit and stop orders the pip distances are measured from targetPrice, not from
            // the current price.
            return TradeProvider.PlaceLimitOrderAsync(instrument, tradeSide, quantity, targetPrice, takeProfitPips, stopLossPips);
        }

        /// <summary>
        /// Places a Stop order.
        /// </summary>
        /// <param name="instrument">instrument.</param>
        /// <param name="tradeSide"> Side of the trade i.e. buy or sell</param>
        /// <param name="quantity">how many lots.</param>
        /// <param name="targetPrice">price at which the order should be active.</param>
        /// <param name="takeProfitPips">take profit pips relative to target price level.</param>
        /// <param name="stopLossPips">stop loss pips relative to target price level.</param>
        public Task<TradeResponse> PlaceStopOrderAsync(IInstrument instrument, TradeSide tradeSide, double quantity, double targetPrice, int? takeProfitPips = null, int? stopLossPips = null)
        {
            // Unlike market orders, stop and limit orders have no overload that takes an account,
            // so they go to the provider's own account.
            return TradeProvider.PlaceStopOrderAsync(instrument, tradeSide, quantity, targetPrice, takeProfitPips, stopLossPips);
        }

        /// <summary>
        /// Cancels an existing pending order.
        /// </summary>
        /// <param name="pendingOrder">the pending order to cancel.</param>
        public Task<TradeResponse> CancelPendingOrderAsync(IPendingOrder pendingOrder)
        {
            // Completion of the returned task reflects the provider's response, not the moment the
            // order leaves the book.
            return TradeProvider.CancelPendingOrderAsync(pendingOrder);
        }

        /// <summary>
        /// Closes an existing position.
        /// </summary>
        /// <param name="position"> Position which needs to be closed.</param>
        /// <param name="quantity"> Quantity to be closed.</param>
        public Task<TradeResponse> ClosePositionAsync(IPosition position, double quantity)
        {
            // The quantity is passed through unchanged; whether it may be smaller than the
            // position is up to the provider.
            return TradeProvider.ClosePositionAsync(position, quantity);
        }

        /// <summary>
        /// Modifies an existing pending order.
        /// </summary>
        /// <param name="pendingOrder">order to modify.</param>
        /// <param name="targetPrice">new target price.</param>
        /// <param name="quantity">new quantity</param>
        /// <param name="takeProfitPips">new take profit pips relative to target price level can be null.</param>
        /// <param name="stopLossPips">new stop loss pips relative to target price level can be null.</param>
        public Task<TradeResponse> ModifyPendingOrderAsync(IPendingOrder pendingOrder, double targetPrice, double quantity, int? takeProfitPips, int? stopLossPips)
        {
            // Target price and quantity are required; only take profit and stop loss may be null.
            return TradeProvider.ModifyPendingOrderAsync(pendingOrder, targetPrice, quantity, takeProfitPips, stopLossPips);
        }

        /// <summary>
        /// Modify an existing position.
        /// </summary>
        /// <param name="position">the position to modify</param>
        /// <param name="takeProfitPips">take profit level relative to current level can be null.</param>
        /// <param name="stopLossPips">stop loss level relative to current level can be null.</param>
        public Task<TradeResponse> ModifyPositionAsync(IPosition position, int? takeProfitPips, int? stopLossPips = null)
        {
            // Pips are relative to the current price, so the same values give different levels at
            // different times.
            return TradeProvider.ModifyPositionAsync(position, takeProfitPips, stopLossPips);
        }

        /// <summary>
        /// Invoked when an error occurs e.g. data not found.
        /// </summary>
        /// <param name="error">an instance of Error which was returned when the error occured.</param>
        private void OnError(Error error)
        {
        }

        /// <summary>
        /// Event hooks invoked by the host; empty by default so strategies override only the ones
        /// they need.
        /// </summary>
        protected internal virtual void OnPendingOrderCreated(IPendingOrder newOrder)
        {
        }

        protected internal virtual void OnPositionClosed(IPosition position)
        {
        }

        protected internal virtual void OnPositionOpened(IPosition position)
        {
        }

        /// <summary>
        /// Internal entry points used by the host; derived classes react through OnStart and OnStop
        /// instead.
        /// </summary>
        internal virtual void Start()
        {
            OnStart();
        }

        internal virtual void Stop()
        {
            OnStop();
        }

        #endregion // Public Methods

        #region Properties

        public override string ToString()
        {
            return this.GetType().Name;
        }

        /// <summary>
        /// Gets the __readonly__ list of pending orders.
        /// </summary>
        public IPendingOrders PendingOrders
        {
            // The orders come straight from the provider on each read, so the collection reflects
            // its current state.
            get { return TradeProvider.PendingOrders; }
        }

        public IPositions Positions
        {
            get { return TradeProvider.Positions; }
        }

        /// <summary>
        /// This method retrieves an account with the given accountId.
        /// </summary>
        /// <param name="accountId">Id of the account to retrieve.</param>
        /// <returns>IAlgoAccount of the given accountId.</returns>
        public IAlgoAccount GetAccount(int accountId)
        {
            // Whether an unknown id gives null or throws depends on the provider.
            return TradeProvider.GetAccount(accountId);
        }

        internal ITradeProvider TradeProvider
        {
            get { return tradeProvider; }
            set { tradeProvider = value; }
        }

        /// <summary>
        /// Assigned by the host like TradeProvider; nothing in this class reads it.
        /// </summary>
        internal IAlgoRunner AlgoRunner
        {
            get { return algoRunner; }
            set { algoRunner = value; }
        }

        #endregion // Properties
    }
}
