/*
 * Holds the configure panel's check boxes and values for the order templates. The apply-to-all
 * command and the apply-to-selected command share CanApply. Each collects its orders only when it
 * runs, then passes them to the configurator with a fresh snapshot of the panel's settings.
 * LoadSerializedConfigureView restores the panel from a saved template. Every setter raises
 * PropertyChanged, even when the value is unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using MelnoNor.Trading.Components.WPF.Commands;
using MelnoNor.Trading.Components.WPF.OrderTemplates;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.ViewModels
{
    /// <summary>
    /// The configure panel of the order templates: the checked settings (account, symbol, order type,
    /// quantity by a quantity type) are applied to all rows or to the selected rows.
    /// </summary>
    public class OrderConfigureViewModel : IOrderConfigureViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies every template order for apply-to-all, and the row view models whose
        /// IsOrderSelected flag picks the orders for apply-to-selected.
        /// </summary>
        private readonly ITemplateOrdersProvider ordersProvider;
        /// <summary>
        /// Does the actual change to the orders. This class only decides which orders and which
        /// settings.
        /// </summary>
        private readonly ITemplateOrdersConfigurator configurator;
        /// <summary>
        /// Each flag says whether its value is applied; an unchecked value is still sent, but it is
        /// marked as unchecked.
        /// </summary>
        private bool isAccountSelected, isSymbolSelected, isOrderTypeSelected, isQuantitySelected;
        private Account selectedAccount;
        private Symbol selectedSymbol;
        private OrderType selectedOrderType;
        private double selectedQuantity;
        private TemplateQuantityType selectedQuantityType;

        public OrderConfigureViewModel(IEnumerable<Account> accounts, IEnumerable<Symbol> symbols,
            ITemplateOrdersProvider ordersProvider, ITemplateOrdersConfigurator configurator)
        {
            // Accounts and symbols are not checked here, but a null for either throws from the
            // ObservableCollection constructor.
            if (ordersProvider == null) throw new ArgumentNullException("ordersProvider");
            if (configurator == null) throw new ArgumentNullException("configurator");
            this.ordersProvider = ordersProvider;
            this.configurator = configurator;
            Accounts = new ObservableCollection<Account>(accounts);
            Symbols = new ObservableCollection<Symbol>(symbols);
            OrderTypes = new List<OrderType> { OrderType.Market, OrderType.Limit, OrderType.Stop };
            // None is left out of the choices, because CanApply refuses it when quantity is
            // checked.
            TemplateQuantityTypes = Enum.GetValues(typeof(TemplateQuantityType)).Cast<TemplateQuantityType>()
                .Where(t => t != TemplateQuantityType.None).ToList();
            // The orders are fetched when the command runs, not here, so rows added later are
            // included.
            ApplyToAll = new RelayCommand(() => Apply(ordersProvider.GetOrders()), CanApply);
            // The Where and Select query is deferred, so the rows' selection is read when the
            // configurator enumerates it.
            ApplyToSelectedCommand = new RelayCommand(
                () => Apply(ordersProvider.GetOrderItems().Where(x => x.IsOrderSelected).Select(x => x.TemplateOrder)), CanApply);
        }

        public ObservableCollection<Account> Accounts { get; private set; }
        public ObservableCollection<Symbol> Symbols { get; private set; }
        public IList<OrderType> OrderTypes { get; private set; }
        public IList<TemplateQuantityType> TemplateQuantityTypes { get; private set; }
        public ICommand ApplyToAll { get; set; }
        public ICommand ApplyToSelectedCommand { get; set; }

        public bool IsAccountSelected { get { return isAccountSelected; } set { isAccountSelected = value; OnPropertyChanged("IsAccountSelected"); } }
        public bool IsSymbolSelected { get { return isSymbolSelected; } set { isSymbolSelected = value; OnPropertyChanged("IsSymbolSelected"); } }
        public bool IsOrderTypeSelected { get { return isOrderTypeSelected; } set { isOrderTypeSelected = value; OnPropertyChanged("IsOrderTypeSelected"); } }
        public bool IsQuantitySelected { get { return isQuantitySelected; } set { isQuantitySelected = value; OnPropertyChanged("IsQuantitySelected"); } }
        public Account SelectedAccount { get { return selectedAccount; } set { selectedAccount = value; OnPropertyChanged("SelectedAccount"); } }
        public Symbol SelectedSymbol { get { return selectedSymbol; } set { selectedSymbol = value; OnPropertyChanged("SelectedSymbol"); } }
        public OrderType SelectedOrderType { get { return selectedOrderType; } set { selectedOrderType = value; OnPropertyChanged("SelectedOrderType"); } }
        public double SelectedQuantity { get { return selectedQuantity; } set { selectedQuantity = value; OnPropertyChanged("SelectedQuantity"); } }
        public TemplateQuantityType SelectedQuantityType { get { return selectedQuantityType; } set { selectedQuantityType = value; OnPropertyChanged("SelectedQuantityType"); } }

        /// <summary>Each checked setting must have a value to apply.</summary>
        private bool CanApply()
        {
            // Example: with only quantity checked and the type still None, the result is false.
            // With account checked but no account chosen, the result is false. With nothing
            // checked, the result is false. Order type and quantity amount are never checked for a
            // value, so an amount of 0 passes.
            return (IsAccountSelected || IsSymbolSelected || IsOrderTypeSelected || IsQuantitySelected)
                && (!IsAccountSelected || SelectedAccount != null)
                && (!IsSymbolSelected || SelectedSymbol != null)
                && (!IsQuantitySelected || SelectedQuantityType != TemplateQuantityType.None);
        }

        /// <summary>
        /// A new configuration is built on every run, so the configurator never sees later edits to
        /// the panel.
        /// </summary>
        private void Apply(IEnumerable<TemplateOrder> orders)
        {
            configurator.Configure(new OrderTemplatesConfiguration
            {
                IsAccountSelected = IsAccountSelected,
                IsSymbolSelected = IsSymbolSelected,
                IsOrderTypeSelected = IsOrderTypeSelected,
                IsQuantitySelected = IsQuantitySelected,
                Account = SelectedAccount,
                Symbol = SelectedSymbol,
                OrderType = SelectedOrderType,
                Quantity = SelectedQuantity,
                QuantityType = SelectedQuantityType
            }, orders);
        }

        /// <summary>Takes the settings saved with a template; an account or symbol no longer listed stays unselected.</summary>
        public void LoadSerializedConfigureView(ConfigureOrderSerializationInfo configureOrderInfo)
        {
            // A template saved without configure info leaves the panel's current settings as they
            // are.
            if (configureOrderInfo == null) return;
            // Accounts are matched by id and symbols by item code. An entry that no longer exists
            // gives null, while its check flag is still restored below. This leaves CanApply false
            // until the user picks a new one.
            SelectedAccount = Accounts.FirstOrDefault(a => a.AccountId == configureOrderInfo.AccountId);
            SelectedSymbol = Symbols.FirstOrDefault(s => s.ItemCode == configureOrderInfo.Symbol);
            SelectedOrderType = configureOrderInfo.OrderType;
            SelectedQuantity = configureOrderInfo.Quantity;
            SelectedQuantityType = configureOrderInfo.QuantityType;
            IsAccountSelected = configureOrderInfo.IsAccountSelected;
            IsSymbolSelected = configureOrderInfo.IsSymbolSelected;
            IsOrderTypeSelected = configureOrderInfo.IsOrderTypeSelected;
            IsQuantitySelected = configureOrderInfo.IsQuantitySelected;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
