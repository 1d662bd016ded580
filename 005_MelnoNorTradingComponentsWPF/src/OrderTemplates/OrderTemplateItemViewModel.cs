using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using MelnoNor.Trading.Components.WPF.Commands;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    /// One row of an order template: an order of an account on a symbol. A market order goes to
    /// the place-order command, a limit or stop order to the pending-order command, each with the
    /// row's <see cref="TemplateOrder"/> and its calculated quantity.
    /// </summary>
    public class OrderTemplateItemViewModel : IOrderTemplateItemViewModel, INotifyPropertyChanged
    {
        private bool isOrderSelected;

        public OrderTemplateItemViewModel()
        {
            TemplateOrder = new TemplateOrder();
            OrderTypes = new List<OrderType> { OrderType.Market, OrderType.Limit, OrderType.Stop };
            TradingModes = Enum.GetValues(typeof(TradingMode)).Cast<TradingMode>().ToList();
            PlaceOrderCommand = new RelayCommand(PlaceOrder, CanPlaceOrder);
            // The view passes the list that holds the row.
            RemoveOrder = new RelayCommand<ICollection<IOrderTemplateItemViewModel>>(items => items.Remove(this), items => items != null);
        }

        public ObservableCollection<Account> Accounts { get; set; }
        public ObservableCollection<Symbol> Symbols { get; set; }
        public List<OrderType> OrderTypes { get; private set; }
        public List<TradingMode> TradingModes { get; private set; }
        public MelnoNor.Trading.Commands.ICommand PlaceOrderCustomCommand { get; set; }
        public MelnoNor.Trading.Commands.ICommand PlacePendingOrderCommand { get; set; }
        public ICommand PlaceOrderCommand { get; private set; }
        public ICommand RemoveOrder { get; private set; }
        public TemplateOrder TemplateOrder { get; private set; }

        public bool IsOrderSelected
        {
            get { return isOrderSelected; }
            set
            {
                if (isOrderSelected == value) return;
                isOrderSelected = value;
                OnPropertyChanged("IsOrderSelected");
            }
        }

        private MelnoNor.Trading.Commands.ICommand Command
        {
            get { return TemplateOrder.OrderType == OrderType.Market ? PlaceOrderCustomCommand : PlacePendingOrderCommand; }
        }

        /// <summary>
        /// True when the row names an open account and a symbol, has a quantity (and a price for a
        /// pending order), and its command takes it.
        /// </summary>
        public bool CanPlaceOrder()
        {
            var order = TemplateOrder;
            return order.Account != null && !order.Account.IsDisposed && order.Symbol != null
                && order.CalculatedQuantity > 0
                && (order.OrderType == OrderType.Market || order.OrderPrice > 0)
                && Command != null && Command.CanExecute(order);
        }

        public void PlaceOrder()
        {
            if (CanPlaceOrder())
            {
                Command.Execute(TemplateOrder);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
