/*
 * Order-ticket layout that maps only Buy and Sell to its XAML buttons and tags them with their
 * ButtonMode. It attaches its own Loaded handler, which calls InitializeBindings, instead of
 * overriding OnLoaded; because that handler is added in this constructor, it runs after Loaded
 * handlers attached by base constructors.
 */
using System.Windows;
using System.Windows.Controls;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// Interaction logic for DealingRateCellStyle3OrderTicket.xaml
    /// </summary>
    public partial class DealingRateCellStyle3OrderTicket
    {
        public DealingRateCellStyle3OrderTicket()
        {
            Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);
            InitializeComponent();
            Buy.CommandParameter = ButtonMode.Buy;
            Sell.CommandParameter = ButtonMode.Sell;
            Loaded += DealingRateCellStyle3OrderTicket_Loaded;
        }

        public override Button BuyButton
        {
            get { return Buy; }
        }

        public override Button SellButton
        {
            get { return Sell; }
        }

        /// <summary>
        /// Runs on every load, and InitializeBindings' remove-then-add subscriptions keep handlers
        /// from piling up.
        /// </summary>
        void DealingRateCellStyle3OrderTicket_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeBindings();
        }
    }
}
