/*
 * Backs a dialog that adds an order item to a template. Read-only lists supply accounts, symbols,
 * order sides and order types, and the matching Selected properties hold the user's choices.
 * SaveCommand, CanAdd and a window icon complete the dialog binding.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public interface IAddOrderItemViewModel
    {
        #region Properties

        Account SelectedAccount { get; set; }

        Symbol SelectedSymbol { get; set; }

        TradingMode SelectedOrderSide { get; set; }

        OrderType SelectedOrderType { get; set; }

        List<Account> Accounts { get; }

        List<Symbol> Symbols { get; }

        List<TradingMode> OrderSides { get; }

        List<OrderType> OrderTypes { get; }

        ICommand SaveCommand { get; set; }

        bool CanAdd { get; set; }

        ImageSource WindowIcon { get; }

        #endregion
    }
}
