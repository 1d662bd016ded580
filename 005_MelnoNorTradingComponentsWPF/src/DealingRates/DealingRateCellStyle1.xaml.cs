/*
 * Provides one visual layout of a dealing rate cell. It loads its XAML and hands its named buy,
 * sell, lots and close parts to the base DealingRateCell through the overridden properties. The
 * base class calls OnLoaded, which sets up the bindings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// Interaction logic for DealingRateCellStyle1.xaml
    /// </summary>
    public partial class DealingRateCellStyle1 : DealingRateCell
    {
        public DealingRateCellStyle1()
        {
            // Merged before InitializeComponent, so static resource lookups in the XAML can find
            // the shared entries while the layout loads.
            Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);

            InitializeComponent();

            // Both buttons can share one command, and the parameter tells it which side of the
            // order was clicked.
            Buy.CustomButton.CommandParameter = ButtonMode.Buy;
            Sell.CustomButton.CommandParameter = ButtonMode.Sell;

        }

        public override IDealingRateComboBox LotsCombobox { get { return Lots; } }
        public override Button BuyButton { get { return Buy.CustomButton; } }
        public override Button SellButton { get { return Sell.CustomButton; } }
        public override Button CloseButton
        {
            get
            {
                return btnClose;
            }
        }

        protected override void OnLoaded()
        {
            this.InitializeBindings();
        }
    }
}
