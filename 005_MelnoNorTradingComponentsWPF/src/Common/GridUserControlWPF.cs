using System;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using MelnoNor.Trading.Components.WPF.Grid;
using MelnoNor.Trading.Components.WPF.SkinSupport;
using MelnoNor.Trading.Components.WPF.Utilities;

namespace MelnoNor.Trading.Components.WPF.Common
{
    /// <summary>
    /// The base of the components that show rows in a grid: columns made for the properties of
    /// <see cref="BindingType"/>, localized and hidden by their attributes, a font that zooms, and the
    /// skin's theme.
    /// </summary>
    public abstract class GridUserControlWPF : TradingUserControlWPF, IThemeSupport
    {
        private const double MinimumFontSize = 6;
        private const double MaximumFontSize = 30;

        public abstract GridControl Grid { get; }

        public abstract TableView GridView { get; }

        /// <summary>The type of the rows, whose properties are the columns.</summary>
        public Type BindingType { get; set; }

        /// <summary>Whether the column headers offer their menu.</summary>
        public bool EnableColumnsMenu { get; set; } = true;

        public string CurrentTheme { get; set; }

        /// <summary>Sets the grid up once the derived control has created it.</summary>
        public void Initialize()
        {
            new DefaultGridColumnOptionsWPF(Grid).AutoPopulateColumns = true;
            GridView.IsColumnMenuEnabled = EnableColumnsMenu;
            if (BindingType != null)
            {
                ComponentHelperWPF.LocalizeProperties(BindingType, Grid);
                ComponentHelperWPF.LocalizeCustomizationCaption(BindingType, Grid);
            }
        }

        public void IncreaseFont()
        {
            Grid.FontSize = Math.Min(MaximumFontSize, Grid.FontSize + 1);
        }

        public void DecreaseFont()
        {
            Grid.FontSize = Math.Max(MinimumFontSize, Grid.FontSize - 1);
        }

        public void HideHiddenProperties(Type type)
        {
            ComponentHelperWPF.HideHiddenProperties(type, Grid);
        }

        public void OnSkinChanged(ThemeChangedEventArgs e)
        {
            CurrentTheme = e.CurrentWPFThemeName;
            ApplySkin();
        }

        /// <summary>A theme set through OnSkinChanged wins; otherwise the global theme applies.</summary>
        public void ApplySkin()
        {
            if (CurrentTheme == null)
            {
                CurrentTheme = SkinSupportManager.CurrentTheme;
            }
            if (CurrentTheme != null)
            {
                ThemeManager.SetThemeName(this, CurrentTheme);
            }
        }
    }
}
