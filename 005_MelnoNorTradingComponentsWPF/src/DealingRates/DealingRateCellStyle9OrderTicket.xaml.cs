/*
 * The order-ticket variant of the dealing-rate cell. Unlike styles 7 and 8, its Buy and Sell
 * elements are buttons themselves, so the command parameters and the BuyButton and SellButton
 * overrides use them directly. On load it only initializes the base class bindings.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    #region

    using System.Windows;
    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// Interaction logic for DealingRateCellStyle9OrderTicket.xaml
    /// </summary>
    public partial class DealingRateCellStyle9OrderTicket : DealingRateCell
    {
        #region Constructors and Destructors

        public DealingRateCellStyle9OrderTicket()
        {
            this.Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);
            // The shared dictionary is merged first so that resource references in the XAML
            // resolve during InitializeComponent.
            this.InitializeComponent();

            this.Buy.CommandParameter = ButtonMode.Buy;
            this.Sell.CommandParameter = ButtonMode.Sell;
        }

        #endregion

        #region Methods

        protected override void OnLoaded()
        {
            this.InitializeBindings();
        }

        #endregion

        #region Public Properties

        public override Button BuyButton
        {
            get
            {
                return this.Buy;
            }
        }

        public override Button SellButton
        {
            get
            {
                return this.Sell;
            }
        }

        #endregion
    }
}
