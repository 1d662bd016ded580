/*
 * Order-ticket layout in which Buy, Sell and two check buttons all run one command; the command
 * places the order through the view model and then marks the matching side as checked. Its
 * UpdateOrderPlaceMode override replaces the gesture and enabling logic it would otherwise
 * inherit: it clears the buttons' input bindings, assigns the shared command, and leaves IsEnabled
 * untouched.
 */
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// Interaction logic for DealingRateCellStyle10OrderTicketAdvanced.xaml
    /// </summary>
    public partial class DealingRateCellStyle10OrderTicketAdvanced
    {
        /// <summary>
        /// Shared by all four buttons, each of which passes its ButtonMode as the parameter.
        /// </summary>
        ICommand orderButtonCommand;
        public DealingRateCellStyle10OrderTicketAdvanced()
        {
            Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);
            InitializeComponent();
            Buy.CommandParameter = ButtonMode.Buy;
            Sell.CommandParameter = ButtonMode.Sell;
            SellCheckButton.CommandParameter = ButtonMode.Sell;
            BuyCheckButton.CommandParameter = ButtonMode.Buy;
            orderButtonCommand = new DelegateCommand<object>(ExecuteOrderButtonCommand);
        }
        protected override void OnLoaded()
        {
            InitializeBindings();
        }

        public override Button BuyButton
        {
            get { return Buy; }
        }

        public override Button SellButton
        {
            get { return Sell; }
        }
        public override Label SymbolCodeLabel
        {
            get { return SymbolCode; }
        }

        void SellClicked()
        {
            SellCheckButton.IsChecked = true;
            BuyCheckButton.IsChecked = false;
        }
        /// <summary>
        /// The parameter is cast to ButtonMode. If the view model's PlaceOrderCommand refuses that
        /// mode, nothing changes. Otherwise the order is placed and the check buttons flip: a Sell
        /// press checks SellCheckButton and unchecks BuyCheckButton.
        /// </summary>
        void ExecuteOrderButtonCommand(object parameter)
        {
            var parameterMode = (ButtonMode)parameter;
            var dataContext = (DealingRateCellViewModel)DataContext;

            if (!dataContext.CellProperty.PlaceOrderCommand.CanExecute(parameterMode)) return;
            dataContext.CellProperty.PlaceOrderCommand.Execute(parameterMode);

            if (parameterMode == ButtonMode.Buy)
            {
                BuyClicked();
            }
            else
            {
                SellClicked();
            }
        }

        void BuyClicked()
        {
            BuyCheckButton.IsChecked = true;
            SellCheckButton.IsChecked = false;
        }

        /// <summary>
        /// Runs from InitializeBindings and on each PlaceOrderMode change; with input bindings
        /// cleared, only the Command property reacts to clicks.
        /// </summary>
        protected override void UpdateOrderPlaceMode()
        {
            ClearButtonBindings();
            Buy.Command = BuyCheckButton.Command = Sell.Command = SellCheckButton.Command = orderButtonCommand;
        }
    }
}
