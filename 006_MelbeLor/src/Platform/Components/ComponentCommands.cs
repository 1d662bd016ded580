using System;
using MelnoNor.Trading.Commands;
using MelnoNor.Trading.Components.WPF.DealingRates;
using MelnoNor.Trading.Components.WPF.DealingRates.Commands;
using MelnoNor.Trading.Components.WPF.OrderTemplates;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Platform.Components
{
    /// <summary>
    /// The dealing-rate cells' order command: a market order of the cell's account and symbol for the
    /// quantity chosen in the cell, on the side of the clicked button. A cell's button hands a
    /// <see cref="TradeCommandParameter"/>; an order ticket's buttons hand only the side, the ticket's
    /// cell is given here.
    /// </summary>
    public class DealingRateOrderCommand : ICommand
    {
        private readonly ServerOrderPlacer placer;
        private readonly Func<DealingRateCellViewModel> ticketCell;

        public DealingRateOrderCommand(ServerOrderPlacer placer, Func<DealingRateCellViewModel> ticketCell = null)
        {
            this.placer = placer;
            this.ticketCell = ticketCell;
        }

        private DealingRateCellViewModel Cell(object parameter)
        {
            var trade = parameter as TradeCommandParameter;
            return trade != null ? trade.CellViewModel : parameter is ButtonMode && ticketCell != null ? ticketCell() : null;
        }

        /// <summary>The quantity chosen in the cell, 0 when none.</summary>
        public static double Quantity(DealingRateCellViewModel cell)
        {
            var q = cell.QuantityCollection;
            return q != null && cell.LotsIndex >= 0 && cell.LotsIndex < q.Count ? q[cell.LotsIndex] : 0;
        }

        public bool CanExecute(object parameter)
        {
            var cell = Cell(parameter);
            return cell != null && cell.Account != null && !cell.Account.IsDisposed && Quantity(cell) > 0;
        }

        public void Execute(object parameter)
        {
            if (!CanExecute(parameter)) { return; }
            var cell = Cell(parameter);
            var side = (parameter as TradeCommandParameter)?.ButtonMode ?? (ButtonMode)parameter;
            placer.PlaceOrderAsync(cell.Account, cell.ItemCode, side == ButtonMode.Buy ? TradingMode.Buy : TradingMode.Sell,
                OrderType.Market, Quantity(cell), 0);
        }
    }

    /// <summary>The order templates' command: places a template row's order (market, limit or stop) for its calculated quantity.</summary>
    public class TemplateOrderCommand : ICommand
    {
        private readonly ServerOrderPlacer placer;

        public TemplateOrderCommand(ServerOrderPlacer placer) { this.placer = placer; }

        public bool CanExecute(object parameter) { return parameter is TemplateOrder; }

        public void Execute(object parameter)
        {
            var order = parameter as TemplateOrder;
            if (order == null) { return; }
            placer.PlaceOrderAsync(order.Account, order.Symbol.ItemCode, order.OrderSide, order.OrderType, order.CalculatedQuantity, order.OrderPrice);
        }
    }

    /// <summary>A command that runs an action with its parameter.</summary>
    public class ActionCommand : ICommand
    {
        private readonly Action<object> execute;

        public ActionCommand(Action<object> execute) { this.execute = execute; }

        public bool CanExecute(object parameter) { return true; }

        public void Execute(object parameter) { execute(parameter); }
    }
}
