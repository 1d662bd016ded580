/*
 * A dealing-rate cell layout with buy and sell buttons and no skin handling. It merges the shared
 * dictionary before loading its XAML and stamps each button with its ButtonMode as the command
 * parameter. On load it only initializes the base class bindings.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    #region

    using System.Windows;
    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// Interaction logic for DealingRateCellStyle8.xaml
    /// </summary>
    public partial class DealingRateCellStyle8 : DealingRateCell
    {
        #region Constructors and Destructors

        public DealingRateCellStyle8()
        {
            this.Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);
            this.InitializeComponent();

            this.Buy.CustomButton.CommandParameter = ButtonMode.Buy;
            this.Sell.CustomButton.CommandParameter = ButtonMode.Sell;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the CustomButton inside the Buy element rather than the element itself, so
        /// callers get the actual clickable Button.
        /// </summary>
        public override Button BuyButton
        {
            get
            {
                return this.Buy.CustomButton;
            }
        }

        public override Button SellButton
        {
            get
            {
                return this.Sell.CustomButton;
            }
        }

        #endregion

        #region Methods

        protected override void OnLoaded()
        {
            this.InitializeBindings();
        }

        #endregion
    }
}
