/*
 * A ticker-strip user control that uses the shared ticker resources and recolors its
 * SkinForeColorBrush resource to match the current DevExpress skin. The constructor merges the
 * shared dictionary and hooks Loaded and Unloaded. Loaded registers the control with
 * SkinSupportManager and applies the skin at once, Unloaded unregisters it, and OnSkinChanged
 * applies the skin again whenever the skin changes.
 */
using System.Windows;
using System.Windows.Controls;
using MelnoNor.Trading.Components.WPF.SkinSupport;
using DevExpress.LookAndFeel;
using DevExpress.Skins;

namespace MelnoNor.Trading.Components.WPF.PriceTicker
{
    /// <summary>
    /// Interaction logic for TickerStripStyle1.xaml
    /// </summary>
    public partial class TickerStripStyle1 : UserControl, IThemeSupport
    {
        public TickerStripStyle1()
        {
            // Merged before InitializeComponent so resource lookups made while the XAML is parsed
            // can find the shared entries.
            Resources.MergedDictionaries.Add(SharedTickerResourceDictionary.SharedDictionary);
            InitializeComponent();
            Loaded += TickerStripStyle1_Loaded;
            Unloaded += TickerStripStyle1_Unloaded;
        }

        private void TickerStripStyle1_Unloaded(object sender, RoutedEventArgs e)
        {
            SkinSupportManager.UnRegister(this);
        }

        private void TickerStripStyle1_Loaded(object sender, RoutedEventArgs e)
        {
            // Registering again on each Loaded pairs with UnRegister in the Unloaded handler,
            // because a control can be loaded and unloaded more than once.
            SkinSupportManager.Register(this);
            ApplySkin();
        }
        
        private string currentTheme;
        /// <summary>
        /// Gets or sets the current theme.
        /// </summary>
        public string CurrentTheme
        {
            get { return currentTheme; }
            set { currentTheme = value; }
        }

        /// <summary>
        /// Called when the DevExpress Skin has changed.
        /// </summary>
        /// <param name="e">The <see cref="ThemeChangedEventArgs"/> instance containing the event data.</param>
        public void OnSkinChanged(ThemeChangedEventArgs e)
        {
            ApplySkin();
        }

        /// <summary>
        /// Applies the skin.
        /// </summary>
        public void ApplySkin()
        {
            Skin currentSkin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            // The skin's ControlText color is copied channel by channel into a WPF Color, keeping
            // its alpha.
            var panelText = currentSkin.Colors["ControlText"];
            var color = System.Windows.Media.Color.FromArgb(panelText.A, panelText.R, panelText.G, panelText.B);

            // The brush's Color is changed in place, so every element using this brush shows the
            // new color. If the resource is missing or is not a SolidColorBrush, nothing is
            // changed.
            var skinForeColorBrush = Resources["SkinForeColorBrush"] as System.Windows.Media.SolidColorBrush;
            if (skinForeColorBrush != null)
            {

                skinForeColorBrush.Color = color;
            }
        }
    }
}
