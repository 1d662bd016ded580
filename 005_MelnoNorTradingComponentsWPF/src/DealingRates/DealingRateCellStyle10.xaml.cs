/*
 * Cell layout whose buttons, lots combo, symbol label and order-mode combo all come from its XAML.
 * The shared resources are merged before InitializeComponent so the markup can resolve them, Buy
 * and Sell carry their ButtonMode as command parameter, and OnLoaded runs InitializeBindings.
 */
using System.Windows.Controls;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// Interaction logic for DealingRateCellStyle10.xaml
    /// </summary>
    public partial class DealingRateCellStyle10
    {
        public DealingRateCellStyle10()
        {
            Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);
            InitializeComponent();
            Buy.CommandParameter = ButtonMode.Buy;
            Sell.CommandParameter = ButtonMode.Sell;
        }


        public override IDealingRateComboBox LotsCombobox
        {
            get { return Lots; }
        }
        public override Button BuyButton
        {
            get { return Buy; }
        }

        public override Button SellButton
        {
            get { return Sell; }
        }
        public override Button CloseButton
        {
            get { return Close; }
        }
        public override Label SymbolCodeLabel
        {
            get { return SymbolCode; }
        }
        /// <summary>
        /// Non-null here, so LanguageChanged notifications localize this combo's trigger-mode
        /// items.
        /// </summary>
        public override ComboBoxWithImageAsContent PlaceOrderModeCombo
        {
            get { return placeOrderModeCombox; }
        }
        protected override void OnLoaded()
        {
            InitializeBindings();
        }
    }
}
