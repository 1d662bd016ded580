/*
 * A dealing-rate cell layout that also follows the application's DevExpress skin. Construction
 * merges the shared resource dictionary, loads the XAML and tags the Buy and Sell buttons with
 * their ButtonMode. On load it registers with SkinSupportManager, applies the current skin colours
 * and initializes the base class bindings. On unload it unregisters again. Every skin change that
 * reaches OnSkinChanged reapplies the colours through ApplySkin.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    #region

    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    using MelnoNor.Trading.Components.WPF.SkinSupport;

    using DevExpress.LookAndFeel;
    using DevExpress.Skins;

    #endregion

    /// <summary>
    /// Interaction logic for DealingRateCellStyle7.xaml
    /// </summary>
    public partial class DealingRateCellStyle7 : DealingRateCell, IThemeSupport
    {
        #region Constructors and Destructors

        public DealingRateCellStyle7()
        {
            // Merged before InitializeComponent so that resource references resolved while the
            // XAML is parsed can find the shared entries.
            this.Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);
            this.InitializeComponent();

            // The mode travels as the command parameter, so whatever handles the button's command
            // can tell a buy click from a sell click.
            this.Buy.CustomButton.CommandParameter = ButtonMode.Buy;
            this.Sell.CustomButton.CommandParameter = ButtonMode.Sell;

            // Pairs with OnLoaded: the registration made in Bind is undone when the cell is
            // unloaded.
            this.Unloaded += this.DealingRateCellStyle7_Unloaded;
        }

        #endregion

        #region Public Properties

        public override IDealingRateComboBox LotsCombobox
        {
            get
            {
                return this.Lots;
            }
        }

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

        public override Button CloseButton
        {
            get
            {
                return this.btnClose;
            }
        }

        #endregion

        #region Methods

        private void DealingRateCellStyle7_Unloaded(object sender, RoutedEventArgs e)
        {
            this.UnBind();
        }

        protected override void OnLoaded()
        {
            this.Bind();
        }

        private void Bind()
        {
            // Registering first means skin changes from now on reach OnSkinChanged. The explicit
            // ApplySkin call then covers the skin that is already active.
            SkinSupportManager.Register(this);
            this.ApplySkin();

            this.InitializeBindings();
        }


        private void UnBind()
        {
            SkinSupportManager.UnRegister(this);
        }

        #endregion

        #region IThemeSupport Members

        private string currentTheme;

        public string CurrentTheme
        {
            get
            {
                return this.currentTheme;
            }

            set
            {
                this.currentTheme = value;
            }
        }

        /// <summary>
        /// The event arguments are not consulted; any theme change simply reapplies the current
        /// skin colours.
        /// </summary>
        public void OnSkinChanged(ThemeChangedEventArgs e)
        {
            this.ApplySkin();
        }

        public virtual void ApplySkin()
        {
            // Colours come from the common skin of the default look-and-feel. "ControlText"
            // colours the Time, High, Low and Lots text, and "Control" colours the Lots drop-down
            // background.
            Skin mainSkin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            var textControlColor = mainSkin.Colors["ControlText"];

            // The skin colour is rebuilt channel by channel into a WPF Color, keeping its alpha,
            // so that it can back a WPF brush.
            var foreColor = Color.FromArgb(textControlColor.A, textControlColor.R, textControlColor.G, textControlColor.B);
            SolidColorBrush foreBrush = new SolidColorBrush(foreColor);

            this.Time.Foreground = foreBrush;
            this.High.Foreground = foreBrush;
            this.Low.Foreground = foreBrush;
            this.Lots.Foreground = foreBrush;


            var bgColorDropColor = mainSkin.Colors["Control"];



            var bgColor = Color.FromArgb(bgColorDropColor.A, bgColorDropColor.R, bgColorDropColor.G, bgColorDropColor.B);
            this.Lots.DropDownItemsBackgroundColor = new SolidColorBrush(bgColor);
        }

        #endregion
    }
}
