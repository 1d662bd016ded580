/*
 * Cell layout that maps Buy, Sell, Close and the lots combo to its XAML controls; the symbol label
 * and order-mode combo keep their inherited accessors. Buy and Sell carry their ButtonMode as
 * command parameter, and OnLoaded runs InitializeBindings.
 */
using System.Windows.Controls;
using System.Windows.Data;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// Interaction logic for DealingRateCellStyle9.xaml
    /// </summary>
    public partial class DealingRateCellStyle9
    {
        public DealingRateCellStyle9()
        {
            Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);
            InitializeComponent();
            Buy.CommandParameter = ButtonMode.Buy;
            Sell.CommandParameter = ButtonMode.Sell;
        }
        protected override void OnLoaded()
        {
            InitializeBindings();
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

        /// <summary>
        /// Runs when a binding raises TargetUpdated, then has Lots.UpdateMinMax refresh the lots
        /// combo against the new items.
        /// </summary>
        void ComboBoxItems_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            Lots.UpdateMinMax();
        }
    }
}
