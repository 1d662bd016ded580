using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using MelnoNor.Trading.Components.WPF.Commands;
using MelnoNor.Trading.Components.WPF.Common;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    /// Add Order Item View Model.
    /// </summary>
    public class AddOrderItemViewModel : IAddOrderItemViewModel, INotifyPropertyChanged
    {
        private Account selectedAccount;
        private Symbol selectedSymbol;
        private TradingMode selectedOrderSide;
        private OrderType selectedOrderType;
        private List<Account> accounts;
        private List<Symbol> symbols;
        private List<TradingMode> orderSides;
        private List<OrderType> orderTypes;
        private ICommand saveCommand;
        private bool canAdd;
        private bool? dialogResult;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddOrderItemViewModel"/> class.
        /// </summary>
        /// <param name="accounts">The accounts.</param>
        /// <param name="symbols">The symbols.</param>
        public AddOrderItemViewModel(IEnumerable<Account> accounts, IEnumerable<Symbol> symbols )
        {
            // The incoming sequences are copied into lists, so later changes to the caller's
            // collections do not reach the dialog.
            this.Accounts = new List<Account>(accounts);
            this.Symbols = new List<Symbol>(symbols);

            this.OrderSides = GetAvailableTradingModes();
            this.OrderTypes  = GetAvailableOrderTypes();

            // First throws on an empty sequence, so at least one account and one symbol must be
            // supplied; order types come from a fixed list and are never empty.
            this.SelectedAccount   = this.Accounts.First();
            this.SelectedSymbol    = this.Symbols.First();
            // SelectedOrderSide is not set here and keeps the default value of TradingMode.
            this.SelectedOrderType = this.OrderTypes.FirstOrDefault();

            // The command can always execute; nothing here checks the selections before saving.
            this.SaveCommand = new RelayCommand(OnSaveCommand, () => true);
        }

        /// <summary>
        /// Gets the selected account.
        /// </summary>
        /// <value>The selected account.</value>
        public Account SelectedAccount
        {
            get { return this.selectedAccount; }
            set { this.selectedAccount = value; }
        }

        /// <summary>
        /// Gets the selected symbol.
        /// </summary>
        /// <value>The selected symbol.</value>
        public Symbol SelectedSymbol
        {
            get { return this.selectedSymbol; }
            set { this.selectedSymbol = value; }
        }

        /// <summary>
        /// Gets the selected order side.
        /// </summary>
        /// <value>The selected order side.</value>
        public TradingMode SelectedOrderSide
        {
            get { return this.selectedOrderSide; }
            set { this.selectedOrderSide = value; }
        }

        /// <summary>
        /// Gets the selected order type.
        /// </summary>
        /// <value>The selected order type.</value>
        public OrderType SelectedOrderType
        {
            get { return this.selectedOrderType; }
            set { this.selectedOrderType = value; }
        }

        /// <summary>
        /// Gets the accounts.
        /// </summary>
        /// <value>The accounts.</value>
        public List<Account> Accounts
        {
            get { return this.accounts; }
            private set { this.accounts = value; }
        }

        /// <summary>
        /// Gets the symbols.
        /// </summary>
        /// <value>The symbols.</value>
        public List<Symbol> Symbols
        {
            get { return this.symbols; }
            private set { this.symbols = value; }
        }

        /// <summary>
        /// Gets the order sides.
        /// </summary>
        /// <value>The order sides.</value>
        public List<TradingMode> OrderSides
        {
            get { return this.orderSides; }
            private set { this.orderSides = value; }
        }

        /// <summary>
        /// Gets the order types.
        /// </summary>
        /// <value>The order types.</value>
        public List<OrderType> OrderTypes
        {
            get { return this.orderTypes; }
            private set { this.orderTypes = value; }
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>The save command.</value>
        public ICommand SaveCommand
        {
            get { return this.saveCommand; }
            set { this.saveCommand = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="AddOrderItemViewModel"/> can add.
        /// </summary>
        /// <value><c>true</c> if can add; otherwise, <c>false</c>.</value>
        public bool CanAdd
        {
            // CanAdd is set to true only by the save command, so it tells the caller whether the
            // dialog ended through save.
            get { return this.canAdd; }
            set { this.canAdd = value; }
        }

        /// <summary>
        /// Gets the window icon.
        /// </summary>
        /// <value>The window icon.</value>
        public ImageSource WindowIcon
        {
            get { return ApplicationIcon.GetImageSource(); }
        }

        /// <summary>
        /// Gets a value indicating whether [dialog result].
        /// </summary>
        /// <value><c>null</c> if [dialog result]; otherwise, <c>true</c>.</value>
        public bool? DialogResult
        {
            // Only DialogResult raises PropertyChanged, so it is the one property a bound view
            // sees change after it first reads the values.
            get { return this.dialogResult; }
            set
            {
                this.dialogResult = value;
                OnPropertyChanged("DialogResult");
            }

        }

        private List<TradingMode> GetAvailableTradingModes()
        {
            // Every value of TradingMode is offered, so a value added to the enum shows up as a
            // side without any change here.
            return Enum.GetValues( typeof( TradingMode ) ).Cast<TradingMode>().ToList();
        }

        private List<OrderType> GetAvailableOrderTypes()
        {
            // Only market, limit and stop are offered, whatever other values OrderType may define.
            return new List<OrderType>( new [] { OrderType.Market, OrderType.Limit, OrderType.Stop } );
        }

        /// <summary>
        /// Called when [save command].
        /// </summary>
        private void OnSaveCommand()
        {
            // CanAdd is set before DialogResult because setting DialogResult raises
            // PropertyChanged, and a listener that closes the dialog may read CanAdd at that
            // point.
            this.CanAdd = true;
            this.DialogResult = true;
        }

        #region IND
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null reference.
            var handle = PropertyChanged;
            if (handle!=null)
            {
                handle(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
