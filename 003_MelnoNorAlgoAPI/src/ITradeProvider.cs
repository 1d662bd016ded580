using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Internals;
using System.Threading.Tasks;

namespace MelnoNor.Algo.API {
  /// <summary>
  /// Provider for the trading functionality
  /// </summary>
  public interface ITradeProvider : IAlgoScriptProvider, IAlgoAccountInfoProvider, IAlgoAccountAccessProvider {
    /// <summary>
    /// This method places a market order.
    /// </summary>
    /// <param name="instrument">instrument on which the order is placed.</param>
    /// <param name="tradeSide">side of the trade i.e. buy or sell</param>
    /// <param name="quantity">quantity.</param>
    /// <param name="takeProfitPips">takeprofit pips</param>
    /// <param name="stopLossPips">stop loss pips</param>
    /// <returns>returns the trade response</returns>
    TradeResponse PlaceMarketOrder(IInstrument instrument, TradeSide tradeSide, double quantity, int? takeProfitPips, int? stopLossPips);

    /// <summary>
    /// Places a Limit Order.
    /// </summary>
    /// <param name="instrument">instrument on which the order is placed.</param>
    /// <param name="tradeSide">side of the trade i.e. buy or sell</param>
    /// <param name="quantity">quantity.</param>
    /// <param name="targetPrice">target price</param>
    /// <param name="takeProfitPips">takeprofit pips</param>
    /// <param name="stopLossPips">stop loss pips</param>
    /// <returns>the trade response.</returns>
    Task<TradeResponse> PlaceLimitOrderAsync(IInstrument instrument, TradeSide tradeSide, double quantity, double targetPrice, int? takeProfitPips, int? stopLossPips);

    /// <summary>
    /// Places a Stop Order.
    /// </summary>
    /// <param name="instrument">instrument on which the order is placed.</param>
    /// <param name="tradeSide">side of the trade i.e. buy or sell</param>
    /// <param name="quantity">quantity.</param>
    /// <param name="targetPrice">target price</param>
    /// <param name="takeProfitPips">takeprofit pips</param>
    /// <param name="stopLossPips">stop loss pips</param>
    /// <returns>the trade response.</returns>
    Task<TradeResponse> PlaceStopOrderAsync(IInstrument instrument, TradeSide tradeSide, double quantity, double targetPrice, int? takeProfitPips, int? stopLossPips);

    /// <summary>
    /// This method places a market order.
    /// </summary>
    /// <param name="instrument">instrument on which the order is placed.</param>
    /// <param name="tradeSide">side of the trade i.e. buy or sell</param>
    /// <param name="quantity">quantity.</param>
    /// <param name="takeProfitPips">takeprofit pips</param>
    /// <param name="stopLossPips">stop loss pips</param>
    /// <returns>returns the trade response</returns>
    Task<TradeResponse> PlaceMarketOrderAsync(IInstrument instrument, TradeSide tradeSide, double quantity, int? takeProfitPips, int? stopLossPips);

    /// <summary>
    /// This method places a market order on the given account.
    /// </summary>
    /// <param name="account">Account on which to place the order.</param>
    /// <param name="instrument">instrument on which the order is placed.</param>
    /// <param name="tradeSide">side of the trade i.e. buy or sell</param>
    /// <param name="quantity">quantity.</param>
    /// <param name="takeProfitPips">takeprofit pips</param>
    /// <param name="stopLossPips">stop loss pips</param>
    /// <returns>returns the trade response</returns>
    Task<TradeResponse> PlaceMarketOrderAsync(IAlgoAccount account, IInstrument instrument, TradeSide tradeSide, double quantity, int? takeProfitPips, int? stopLossPips);

    /// <summary>
    /// Cancels an existing pending order.
    /// </summary>
    /// <param name="pendingOrder">the pending order to cancel.</param>
    /// <returns>the trade response.</returns>
    Task<TradeResponse> CancelPendingOrderAsync(IPendingOrder pendingOrder);

    /// <summary>
    /// Modifies the stop and limit rates of an existing position.
    /// </summary>
    /// <param name="position">the position to modify.</param>
    /// <returns>the trade response.</returns>
    Task<TradeResponse> ModifyPositionAsync(IPosition position, int? takeProfitPips, int? stopLossPips);

    /// <summary>
    /// Closes an existing position.
    /// </summary>
    /// <param name="position">the position to close.</param>
    /// <param name="quantity">the quantity to close.</param>
    /// <returns>the trade response.</returns>
    Task<TradeResponse> ClosePositionAsync(IPosition position, double quantity);

    /// <summary>
    /// Modifies a pending order.
    /// </summary>
    /// <param name="pendingOrder">the pending order to modify.</param>
    /// <param name="targetPrice">the target price.</param>
    /// <param name="takeProfitPips">takeprofit pips</param>
    /// <param name="stopLossPips">stop loss pips</param>
    /// <returns>the trade response.</returns>
    Task<TradeResponse> ModifyPendingOrderAsync(IPendingOrder pendingOrder, double targetPrice, double quantity, int? takeProfitPips, int? stopLossPips);
  }
}
