using System.Linq;
using System.Windows;
using System.Windows.Media;
using MelnoNor.Trading.Components.WPF.SkinSupport;
using Brushes = System.Windows.Media.Brushes;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    /// Interaction logic for ConfigureOrderView.xaml
    /// </summary>
    public partial class ConfigureOrderView : IThemeSupport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigureOrderView"/> class.
        /// </summary>
        public ConfigureOrderView()
        {
            InitializeComponent();
            // Skin registration is tied to Loaded and Unloaded rather than the constructor, so a
            // view that is reloaded registers again and one that is unloaded stops receiving skin
            // changes.
            this.Loaded += ConfigureOrderView_Loaded;
            this.Unloaded += ConfigureOrderView_Unloaded;
        }

        /// <summary>
        /// Gets or sets the name of the winform theme.
        /// </summary>
        /// <value>The name of the winform theme.</value>
        public string WinformThemeName { get; set; }
        /// <summary>
        /// Gets or sets the current theme.
        /// </summary>
        /// <value>The current theme.</value>
        public string CurrentTheme { get; set; }

        void ConfigureOrderView_Unloaded(object sender, RoutedEventArgs e)
        {
            SkinSupportManager.UnRegister(this);
        }

        void ConfigureOrderView_Loaded( object sender, RoutedEventArgs e )
        {
            // PresentationSource is only available once the view is in a visual tree, which is why
            // this runs in Loaded rather than the constructor.
            Matrix m = PresentationSource.FromVisual( this ).CompositionTarget.TransformToDevice;
            // This undoes the device DPI scale. At 144 DPI, M11 is 1.5, which gives a scale of
            // about 0.667, so the view keeps its size in device pixels.
            var dpiTransform = new ScaleTransform( 1d / m.M11, 1d / m.M22 );
            // A frozen transform cannot be changed afterwards and needs no change tracking.
            if ( dpiTransform.CanFreeze ) dpiTransform.Freeze();
            this.LayoutTransform = dpiTransform;
            
            // register skin support
            SkinSupportManager.Register(this);
            // The starting skin name is read from the WinForms skin manager, because the view may
            // load after the last skin change and would otherwise miss it.
            WinformThemeName = MelnoNor.Trading.Components.SkinSupport.SkinSupportManager.CurrentSkinName;
            // apply the skin
            ApplySkin();
        }

        /// <summary>
        /// Updates the view because of skin changed.
        /// </summary>
        /// <param name="e">The <see cref="ThemeChangedEventArgs" /> instance containing the event data.</param>
        public void OnSkinChanged( ThemeChangedEventArgs e )
        {
            // refresh skin names
            WinformThemeName = e.CurrentWinFormSkinName;
            CurrentTheme = e.CurrentWPFThemeName;
            // apply skin again
            ApplySkin();
        }
      

        /// <summary>
        /// Applies the skin.
        /// </summary>
        public void ApplySkin()
        {
            // Only Label children placed directly in Grid are recoloured. Any other skin name
            // leaves the colours unchanged.
            if (WinformThemeName == "Dark")
            {
                foreach (var label in Grid.Children.OfType<System.Windows.Controls.Label>())
                {
                    label.Foreground = Brushes.WhiteSmoke;
                }

            }
            else if (WinformThemeName == "Light")
            {
                foreach (var label in Grid.Children.OfType<System.Windows.Controls.Label>())
                {
                    label.Foreground = Brushes.Black;
                }
            }
        }

    }
}
