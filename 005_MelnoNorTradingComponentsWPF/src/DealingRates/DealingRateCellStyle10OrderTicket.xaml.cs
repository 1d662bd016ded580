/*
 * Order-ticket layout that maps only Buy, Sell and the symbol label to its XAML controls; the
 * close button, lots combo and order-mode combo keep their inherited accessors. Buy and Sell carry
 * their ButtonMode as command parameter, and OnLoaded calls InitializeBindings once the cell is
 * loaded.
 */
using System.Windows.Controls;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// Interaction logic for DealingRateCellStyle10OrderTicket.xaml
    /// </summary>
    public partial class DealingRateCellStyle10OrderTicket
    {
        public DealingRateCellStyle10OrderTicket()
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
    }
}
