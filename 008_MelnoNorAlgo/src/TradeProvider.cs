/*
 * Turns a script's trade calls into text commands on the server connection and answers each with a
 * TradeResponse built from the reply. Every request goes through Send, which numbers the request
 * and sends the command with its arguments. When the reply arrives, Send either parses it through
 * the AccountBook into a position or order, or marks the response faulted with a
 * TradeRefusedException, and writes the outcome to the optional message writer. The account
 * defaults to the book's first one, looked up each time it is read. The synchronous market order
 * blocks on the asynchronous one.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Internals;
using MelnoNor.Trading.Connection;

namespace MelnoNor.Algo
{
    /// <summary>A trade request the server refused; the message is its reason.</summary>
    public class TradeRefusedException : Exception, Error
    {
        public TradeRefusedException(TradeResponse response, string reason) : base(reason)
        {
            TradeResult = response;
        }

        /// <summary>
        /// The code is fixed, so every instance reports a refusal whatever its reason text says.
        /// </summary>
        public ErrorCode Code { get { return ErrorCode.Refused; } }

        /// <summary>
        /// This is the faulted response itself, so a caller that catches the exception still gets
        /// the request id and action.
        /// </summary>
        public TradeResponse TradeResult { get; }
    }

    /// <summary>
    /// A script's trading over the server connection: its instrument, its account (the first one
    /// unless named) and the account book's positions and orders. Each request's response
    /// completes with the server's answer, or fails with a <see cref="TradeRefusedException"/>
    /// and the error <see cref="ErrorCode.Refused"/> when the server refuses it.
    /// </summary>
    public class TradeProvider : ITradeProvider
    {
        private readonly TradingServerConnection connection;
        private readonly string instrumentCode;
        private readonly int? accountId;
        private readonly IAlgoMessageWriter writer;
        /// <summary>
        /// Shared by all providers and incremented atomically in Send, so each request in the
        /// process gets its own id.
        /// </summary>
        private static int lastRequestId;

        public TradeProvider(TradingServerConnection connection, string instrumentCode, int? accountId = null, IAlgoMessageWriter writer = null)
        {
            this.connection = connection;
            this.instrumentCode = instrumentCode;
            this.accountId = accountId;
            this.writer = writer;
            // The book comes from the connection, not from the account id; Positions and
            // PendingOrders filter it by account.
            Book = AccountBook.Of(connection);
        }

        public AccountBook Book { get; }

        public IInstrument CurrentInstrument { get { return GetInstrument(instrumentCode); } }

        public IAlgoAccount CurrentAccount { get { return Account; } }

        public AlgoAccount Account
        {
            // Read on every access. With no id this is the book's first account at that moment,
            // and it is null when the book has none.
            get { return accountId.HasValue ? Book.Account(accountId.Value) : (Book.Accounts.Count > 0 ? Book.Accounts[0] : null); }
        }

        public IInstrument GetInstrument(string code)
        {
            var symbol = connection.FindSymbol(code);
            // An unknown code gives null; otherwise a new wrapper is made on each call.
            return symbol == null ? null : new AlgoInstrument(symbol);
        }

        public IAlgoAccount GetAccount(int id) { return Book.Account(id); }

        public IPositions Positions { get { return Book.PositionsOf(Account.Id); } }

        public IPendingOrders PendingOrders { get { return Book.PendingOrdersOf(Account.Id); } }

        public TradeResponse PlaceMarketOrder(IInstrument instrument, TradeSide tradeSide, double quantity, int? takeProfitPips, int? stopLossPips)
        {
            // Blocks on the asynchronous call. A refusal comes back as the faulted response rather
            // than an exception, while any other failure still surfaces as an AggregateException.
            try { return PlaceMarketOrderAsync(instrument, tradeSide, quantity, takeProfitPips, stopLossPips).Result; }
            catch (AggregateException e) when (e.InnerException is TradeRefusedException) { return ((TradeRefusedException)e.InnerException).TradeResult; }
        }

        public Task<TradeResponse> PlaceMarketOrderAsync(IInstrument instrument, TradeSide tradeSide, double quantity, int? takeProfitPips, int? stopLossPips)
        {
            return PlaceMarketOrderAsync(Account, instrument, tradeSide, quantity, takeProfitPips, stopLossPips);
        }

        public Task<TradeResponse> PlaceMarketOrderAsync(IAlgoAccount account, IInstrument instrument, TradeSide tradeSide, double quantity, int? takeProfitPips, int? stopLossPips)
        {
            // The account is cast to AlgoAccount for its Id, so an account of another type throws
            // InvalidCastException. Market orders pass an empty price slot, and the reply is read
            // as a position.
            return Send(TradeActionType.NewMarket, Position, "ORDER", ((AlgoAccount)account).Id, instrument.InstrumentCode, tradeSide, "Market", quantity, "", takeProfitPips, stopLossPips);
        }

        public Task<TradeResponse> PlaceLimitOrderAsync(IInstrument instrument, TradeSide tradeSide, double quantity, double targetPrice, int? takeProfitPips, int? stopLossPips)
        {
            // Limit and stop orders share the NewOrder action and differ only in the type word;
            // the reply is read as a pending order.
            return Send(TradeActionType.NewOrder, Order, "ORDER", Account.Id, instrument.InstrumentCode, tradeSide, "Limit", quantity, targetPrice, takeProfitPips, stopLossPips);
        }

        public Task<TradeResponse> PlaceStopOrderAsync(IInstrument instrument, TradeSide tradeSide, double quantity, double targetPrice, int? takeProfitPips, int? stopLossPips)
        {
            return Send(TradeActionType.NewOrder, Order, "ORDER", Account.Id, instrument.InstrumentCode, tradeSide, "Stop", quantity, targetPrice, takeProfitPips, stopLossPips);
        }

        public Task<TradeResponse> CancelPendingOrderAsync(IPendingOrder pendingOrder)
        {
            return Send(TradeActionType.CancelContingent, Order, "CANCEL", pendingOrder.Id);
        }

        public Task<TradeResponse> ModifyPendingOrderAsync(IPendingOrder pendingOrder, double targetPrice, double quantity, int? takeProfitPips, int? stopLossPips)
        {
            // Only the order id and the new values are sent, and the reply is parsed through the
            // order reader again.
            return Send(TradeActionType.ModifyContingent, Order, "MODIFYORDER", pendingOrder.Id, targetPrice, quantity, takeProfitPips, stopLossPips);
        }

        public Task<TradeResponse> ModifyPositionAsync(IPosition position, int? takeProfitPips, int? stopLossPips)
        {
            // Either pip distance may be null; in the logged request text, string.Join writes a
            // null as an empty field.
            return Send(TradeActionType.ModifyPosition, Position, "MODIFY", position.Id, takeProfitPips, stopLossPips);
        }

        public Task<TradeResponse> ClosePositionAsync(IPosition position, double quantity)
        {
            // The answer is the closed part; the response carries the position itself.
            return Send(TradeActionType.ClosePosition, f => Book.FindPosition(AccountBook.Int(f[0])), "CLOSE", position.Id, quantity);
        }

        /// <summary>
        /// Reader for replies that describe a position: the fields from index 0 go to the book's
        /// UpdatePosition, and its return value becomes the result.
        /// </summary>
        private object Position(string[] f) { return Book.UpdatePosition(f, 0, null); }

        private object Order(string[] f) { return Book.UpdateOrder(f, 0, null); }

        private Task<TradeResponse> Send(TradeActionType action, Func<string[], object> read, string command, params object[] args)
        {
            // The id is taken before sending, so even a request that faults has one.
            int id = Interlocked.Increment(ref lastRequestId);
            // This text is used only for the log lines; the connection gets the command and the
            // arguments separately.
            string request = command + " " + string.Join(" ", args);
            // The continuation runs on the thread pool and returns the response's own task. Unwrap
            // makes the returned task finish when that task does, not when the continuation
            // returns.
            return connection.RequestAsync(command, args).ContinueWith(t =>
            {
                TradeResponse response;
                if (t.IsFaulted)
                {
                    // Any fault of the request, whatever its cause, is reported as a refusal with
                    // no order or position. The reason is the innermost exception's message.
                    response = new TradeResponse(null, id, action) { Error = ErrorCode.Refused };
                    string reason = t.Exception.GetBaseException().Message;
                    writer?.WriteTrade(request + ": refused, " + reason);
                    // Faulting the response's task makes callers that await it see the
                    // TradeRefusedException, which carries this response.
                    response.MarkAsFaulted(new TradeRefusedException(response, reason));
                }
                else
                {
                    // read may return a position, an order or something else. The two as-casts
                    // below put the result in the matching slot and leave the other null.
                    var result = read(t.Result);
                    response = new TradeResponse(result as IPendingOrder, id, action) { Position = result as IPosition };
                    writer?.WriteTrade(request + ": " + Describe(result));
                    response.MarkAsCompleted();
                }
                return response.Task;
            }, TaskScheduler.Default).Unwrap();
        }

        /// <summary>
        /// Formats the result for the log with the invariant culture, so prices use a dot whatever
        /// the machine's locale. A result that is neither a position nor an order, including null,
        /// is logged as "done".
        /// </summary>
        private static string Describe(object result)
        {
            var p = result as IPosition;
            if (p != null)
            {
                return string.Format(CultureInfo.InvariantCulture, "position {0} {1} {2} {3} at {4}, TP {5}, SL {6}",
                    p.Id, p.TradeSide, p.Quantity, p.InstrumentCode, p.EntryPrice, p.TakeProfit, p.StopLoss);
            }
            var o = result as IPendingOrder;
            return o == null ? "done" : string.Format(CultureInfo.InvariantCulture, "order {0} {1} {2} {3} {4} at {5}",
                o.Id, o.OrderType, o.TradeSide, o.Quantity, o.InstrumentCode, o.TargetPrice);
        }
    }
}
