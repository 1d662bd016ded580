/*
 * Describes a view model for configuring template orders. Observable account and symbol
 * collections and plain lists of order types and quantity types supply the choices, and the
 * Selected properties hold what was picked. An IsSelected flag exists for each of account, symbol,
 * order type and quantity. Two commands apply the settings either to all items or to selected
 * ones.
 */
using System.Collections.ObjectModel;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Trade;
using System.Windows.Input;
using System.Collections.Generic;


namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public interface IOrderConfigureViewModel
    {
        #region Properties

        ObservableCollection<Account> Accounts { get; }

        ObservableCollection<Symbol> Symbols { get; }

        IList<OrderType> OrderTypes { get; }

        IList<TemplateQuantityType> TemplateQuantityTypes { get; }

        bool IsAccountSelected { get; set; }

        bool IsSymbolSelected { get; set; }

        bool IsOrderTypeSelected { get; set; }

        bool IsQuantitySelected { get; set; }

        ICommand ApplyToAll { get; set; }

        ICommand ApplyToSelectedCommand { get; set; }

        Account SelectedAccount { get; set; }

        Symbol SelectedSymbol { get; set; }

        OrderType SelectedOrderType { get; set; }

        double SelectedQuantity { get; set; }

        TemplateQuantityType SelectedQuantityType { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the view model's selections from previously serialized configure-order info.
        /// </summary>
        void LoadSerializedConfigureView(ConfigureOrderSerializationInfo configureOrderInfo);

        #endregion
    }
}
