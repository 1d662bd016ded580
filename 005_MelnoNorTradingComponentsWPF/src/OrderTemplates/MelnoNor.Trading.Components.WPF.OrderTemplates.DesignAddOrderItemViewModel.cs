/*
 * Implements IAddOrderItemViewModel with plain field-backed properties and no constructor logic,
 * so every list, selection, command and the icon starts at its default. Unlike
 * AddOrderItemViewModel, it fills no lists, picks no first account or symbol, wires no save
 * command, raises no change notifications and has no DialogResult.
 */
using System.Collections.Generic;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public class DesignAddOrderItemViewModel : IAddOrderItemViewModel
    {
        private Account selectedAccount;
        private Symbol selectedSymbol;
        private TradingMode selectedOrderSide;
        private OrderType selectedOrderType;
        private List<Account> accounts;
        private List<Symbol> symbols;
        private List<TradingMode> orderSides;
        private List<OrderType> orderTypes;
        private System.Windows.Input.ICommand saveCommand;
        private bool canAdd;
        private System.Windows.Media.ImageSource windowIcon;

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
        /// <summary>
        /// Until a value is assigned, this is default(TradingMode), the enum's zero value, and
        /// SelectedOrderType is likewise default(OrderType).
        /// </summary>
        public TradingMode SelectedOrderSide
        {
            get { return this.selectedOrderSide; }
            set { this.selectedOrderSide = value; }
        }
        public OrderType SelectedOrderType
        {
            get { return this.selectedOrderType; }
            set { this.selectedOrderType = value; }
        }
        /// <summary>
        /// Accounts, Symbols, OrderSides and OrderTypes have private setters that nothing in this
        /// class calls, so all four read as null.
        /// </summary>
        public List<Account> Accounts
        {
            get { return this.accounts; }
            private set { this.accounts = value; }
        }
        public List<Symbol> Symbols
        {
            get { return this.symbols; }
            private set { this.symbols = value; }
        }
        public List<TradingMode> OrderSides
        {
            get { return this.orderSides; }
            private set { this.orderSides = value; }
        }
        public List<OrderType> OrderTypes
        {
            get { return this.orderTypes; }
            private set { this.orderTypes = value; }
        }
        public System.Windows.Input.ICommand SaveCommand
        {
            get { return this.saveCommand; }
            set { this.saveCommand = value; }
        }
        public bool CanAdd
        {
            get { return this.canAdd; }
            set { this.canAdd = value; }
        }
        /// <summary>
        /// WindowIcon is never assigned here and returns null, whereas AddOrderItemViewModel reads
        /// ApplicationIcon on every get.
        /// </summary>
        public System.Windows.Media.ImageSource WindowIcon
        {
            get { return this.windowIcon; }
            private set { this.windowIcon = value; }
        }
    }
}
