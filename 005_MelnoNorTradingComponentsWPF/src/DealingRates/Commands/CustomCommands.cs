using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.DealingRates.Commands
{
    /// <summary>What a click on a cell's Buy or Sell button hands to the order command.</summary>
    public class TradeCommandParameter
    {
        public TradeCommandParameter(DealingRateCellViewModel cellViewModel, ButtonMode buttonMode)
        {
            CellViewModel = cellViewModel;
            ButtonMode = buttonMode;
        }

        public DealingRateCellViewModel CellViewModel { get; }
        public ButtonMode ButtonMode { get; }
    }

    /// <summary>
    /// Click-to-trade: the Buy and Sell buttons' mouse gesture (single, double or traditional click)
    /// raises TradeCommand, which the cell handles by handing its view model and the button's side
    /// to the cell's order command, the traditional one in traditional mode.
    /// </summary>
    public static class CustomCommands
    {
        public static RoutedCommand TradeCommand = new RoutedCommand("TradeCommand", typeof(CustomCommands));

        private static TradeCommandParameter GetParameter(object sender, object parameter, object source)
        {
            var viewModel = (sender as FrameworkElement)?.DataContext as DealingRateCellViewModel;
            // The gesture is shared by both buttons, so the side is the clicked button's parameter.
            object mode = parameter ?? (source as ButtonBase)?.CommandParameter;
            if (viewModel == null || !(mode is ButtonMode)) { return null; }
            return new TradeCommandParameter(viewModel, (ButtonMode)mode);
        }

        private static MelnoNor.Trading.Commands.ICommand GetCommand(DealingRateCellViewModel viewModel)
        {
            var property = viewModel.CellProperty;
            if (property == null || !property.CanPlaceOrder) { return null; }
            return viewModel.PlaceOrderMode == OrderTriggerMode.Traditional
                ? property.TraditionalPlaceOrderCommand
                : property.PlaceOrderCommand;
        }

        public static void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var parameter = GetParameter(sender, e.Parameter, e.OriginalSource);
            var command = parameter == null ? null : GetCommand(parameter.CellViewModel);
            e.CanExecute = command != null && command.CanExecute(parameter);
        }

        public static void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var parameter = GetParameter(sender, e.Parameter, e.OriginalSource);
            var command = parameter == null ? null : GetCommand(parameter.CellViewModel);
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
                e.Handled = true;
            }
        }
    }
}
