/*
 * Implements IOrderConfigureViewModel with field-backed properties only: no constructor, no change
 * notifications and no command logic of its own. The selections and the four Is...Selected flags
 * match the values stored by ConfigureOrderSerializationInfo, but nothing here copies between
 * them. Each value stays null, false or its default until a caller assigns it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Serialization;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public class DesignOrderConfigureViewModel : IOrderConfigureViewModel
    {
        private ObservableCollection<Account> accounts;
        private ObservableCollection<Symbol> symbols;
        private IList<OrderType> orderTypes;
        private IList<TemplateQuantityType> quantityTypes;
        private bool isAccountSelected;
        private bool isSymbolSelected;
        private bool isOrderTypeSelected;
        private bool isQuantitySelected;
        private ICommand applyToAll;
        private ICommand applyToSelectedCommand;
        private Account selectedAccount;
        private Symbol selectedSymbol;
        private OrderType selectedOrderType;
        private double selectedQuantity;
        private TemplateQuantityType selectedQuantityType;

        /// <summary>
        /// Accounts and Symbols have public setters, so a caller can supply the collections.
        /// Replacing a collection raises no notice, because this class does not implement
        /// INotifyPropertyChanged.
        /// </summary>
        public ObservableCollection<Account> Accounts
        {
            get { return this.accounts; }
            set { this.accounts = value; }
        }

        public ObservableCollection<Symbol> Symbols
        {
            get { return this.symbols; }
            set { this.symbols = value; }
        }

        /// <summary>
        /// OrderTypes and TemplateQuantityTypes have private setters that are never called here, so
        /// both read as null.
        /// </summary>
        public IList<OrderType> OrderTypes
        {
            get { return this.orderTypes; }
            private set { this.orderTypes = value; }
        }

        public IList<TemplateQuantityType> TemplateQuantityTypes
        {
            get { return this.quantityTypes; }
            private set { this.quantityTypes = value; }
        }

        public bool IsAccountSelected
        {
            get { return this.isAccountSelected; }
            set { this.isAccountSelected = value; }
        }

        public bool IsSymbolSelected
        {
            get { return this.isSymbolSelected; }
            set { this.isSymbolSelected = value; }
        }

        public bool IsOrderTypeSelected
        {
            get { return this.isOrderTypeSelected; }
            set { this.isOrderTypeSelected = value; }
        }

        public bool IsQuantitySelected
        {
            get { return this.isQuantitySelected; }
            set { this.isQuantitySelected = value; }
        }

        /// <summary>
        /// ApplyToAll and ApplyToSelectedCommand are null unless a caller sets them, so a binding
        /// to either has no command to execute.
        /// </summary>
        public ICommand ApplyToAll
        {
            get { return this.applyToAll;  }
            set { this.applyToAll = value; }
        }

        public ICommand ApplyToSelectedCommand
        {
            get { return this.applyToSelectedCommand; }
            set { this.applyToSelectedCommand = value; }
        }

        public Account SelectedAccount
        {
            get { return this.selectedAccount; }
            set { this.selectedAccount = value; }
        }

        public Symbol SelectedSymbol
        {
            get { return this.selectedSymbol; }
            set { this.selectedSymbol = value; }
        }

        public OrderType SelectedOrderType
        {
            get { return this.selectedOrderType; }
            set { this.selectedOrderType = value; }
        }

        /// <summary>
        /// SelectedQuantity starts at 0.0, and SelectedQuantityType starts at its enum's default
        /// value.
        /// </summary>
        public double SelectedQuantity
        {
            get { return this.selectedQuantity; }
            set { this.selectedQuantity = value; }
        }

        public TemplateQuantityType SelectedQuantityType
        {
            get { return this.selectedQuantityType; }
            set { this.selectedQuantityType = value; }
        }

        public void LoadSerializedConfigureView( ConfigureOrderSerializationInfo configureOrderInfo )
        {
        }
    }
}
