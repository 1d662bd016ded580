/*
 * Describes one order row in a template. It has a selection flag, choice lists for accounts,
 * symbols, order types and trading modes, and the TemplateOrder it exposes. There are commands to
 * place or remove the row, and CanPlaceOrder and PlaceOrder are also offered as plain methods.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public interface IOrderTemplateItemViewModel
    {
        #region Properties

        bool IsOrderSelected { get; set; }

        ObservableCollection<Account> Accounts { get; }

        ObservableCollection<Symbol> Symbols { get; set; }

        List<OrderType> OrderTypes { get; }

        List<TradingMode> TradingModes { get; }

        ICommand PlaceOrderCommand { get; }

        ICommand RemoveOrder { get; }

        TemplateOrder TemplateOrder { get; }

        #endregion

        #region Methods

        bool CanPlaceOrder();

        void PlaceOrder();

        #endregion
    }
}
