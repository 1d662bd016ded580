// Stand-in for DevExpress.Xpf.Core (WPF): the XAML namespace definitions of the toolkit, the window
// base DXWindow, the ThemeManager's attached theme name and ValueChangedEventArgs; called members only.
using System;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/charts", "DevExpress.Xpf.Charts")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/layoutcontrol", "DevExpress.Xpf.LayoutControl")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors")]

namespace DevExpress.Xpf.Core
{
    /// <summary>A window of the toolkit: a plain WPF window here.</summary>
    public class DXWindow : Window
    {
    }

    /// <summary>Names the theme of an element and of the elements inside it (an inherited attached property).</summary>
    public static class ThemeManager
    {
        public static readonly DependencyProperty ThemeNameProperty = DependencyProperty.RegisterAttached(
            "ThemeName", typeof(string), typeof(ThemeManager),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static void SetThemeName(DependencyObject element, string value) { element.SetValue(ThemeNameProperty, value); }
    }

    public class ValueChangedEventArgs<T> : EventArgs
    {
    }
}
