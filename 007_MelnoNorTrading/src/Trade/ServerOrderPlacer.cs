using System;
using System.Globalization;
using System.Threading.Tasks;
using MelnoNor.Trading.BinaryOptions;
using MelnoNor.Trading.Commands;
using MelnoNor.Trading.Connection;

namespace MelnoNor.Trading.Trade
{
    /// <summary>
    /// Places the components' orders with the trading server's ORDER and BOORDER requests and tells
    /// how each was answered.
    /// </summary>
    public class ServerOrderPlacer
    {
        private readonly TradingServerConnection connection;

        public ServerOrderPlacer(TradingServerConnection connection) { this.connection = connection; }

        /// <summary>Raised, on the thread of the server's answer, with the outcome of each order.</summary>
        public event EventHandler<OrderAnsweredEventArgs> Answered;

        /// <summary>
        /// A market order, or a Limit or Stop order at the price; the task ends with the position or the
        /// order the server made, or fails with its reason.
        /// </summary>
        public Task<string[]> PlaceOrderAsync(IAccount account, string itemCode, TradingMode side, OrderType type, double quantity, double price)
        {
            string text = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} lots{4} (account {5})",
                type, side, itemCode, quantity, type == OrderType.Market ? "" : " at " + price.ToString(CultureInfo.InvariantCulture), account.AccountId);
            return Report(text, connection.RequestAsync("ORDER", account.AccountId, itemCode, side, type, quantity,
                type == OrderType.Market ? "" : (object)price, "", ""));
        }

        /// <summary>The binary option order: the stake on its contract going up or down.</summary>
        public Task<string[]> PlaceBinaryOptionOrderAsync(BinaryOptionOrder order)
        {
            var contract = order.BinaryOptionContract;
            string text = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}s option, stake {3} (account {4})",
                order.TradingMode, contract.BinaryOptionInstrument.Symbol.ItemCode, contract.BinaryOptionInstrument.Interval, order.Amount, order.AccountId);
            return Report(text, connection.RequestAsync("BOORDER", order.AccountId, contract.Id, order.TradingMode, order.Amount));
        }

        private Task<string[]> Report(string text, Task<string[]> request)
        {
            request.ContinueWith(t => Answered?.Invoke(this, new OrderAnsweredEventArgs(text, t.Exception?.GetBaseException())));
            return request;
        }
    }

    public class OrderAnsweredEventArgs : EventArgs
    {
        public OrderAnsweredEventArgs(string order, Exception error)
        {
            Order = order;
            Error = error;
        }

        /// <summary>What was ordered, in words.</summary>
        public string Order { get; }
        /// <summary>Why the order failed (the server's reason), or null when it was placed.</summary>
        public Exception Error { get; }

        public override string ToString()
        {
            return Error == null ? Order + ": placed" : Order + ": " + Error.Message;
        }
    }

    /// <summary>The binary option cells' order command: places the <see cref="BinaryOptionOrder"/> it is given.</summary>
    public class PlaceBinaryOptionOrderCommand : ICommand
    {
        private readonly ServerOrderPlacer placer;

        public PlaceBinaryOptionOrderCommand(ServerOrderPlacer placer) { this.placer = placer; }

        /// <summary>True for an order of an account on an active contract with a stake.</summary>
        public bool CanExecute(object parameter)
        {
            var order = parameter as BinaryOptionOrder;
            return order != null && order.AccountId != 0 && order.Amount > 0 && order.BinaryOptionContract != null
                && order.BinaryOptionContract.Status == BinaryOptionContractStatus.Active;
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter)) { placer.PlaceBinaryOptionOrderAsync((BinaryOptionOrder)parameter); }
        }
    }
}
