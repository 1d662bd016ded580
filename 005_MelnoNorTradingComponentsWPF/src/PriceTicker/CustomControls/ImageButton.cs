/*
 * Defines a Button subclass that carries four extra dependency properties: highlight brush, image
 * source path, image width and image height. Because they are dependency properties, a template or
 * style can bind to them. A static constructor overrides the default style key, so WPF resolves
 * this control's look from a style keyed to ImageButton instead of Button's.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MelnoNor.Trading.Components.WPF.PriceTicker.CustomControls
{
    internal class ImageButton : Button
    {
        #region dependency properties
        /// <summary>
        /// The default brush is a single instance created at registration and shared by every
        /// ImageButton that keeps the default.
        /// </summary>
        public static readonly DependencyProperty HighlightColorProperty = DependencyProperty.Register("HighlightColor", typeof(SolidColorBrush), typeof(ImageButton), new UIPropertyMetadata(new SolidColorBrush(Colors.AntiqueWhite)));
        /// <summary>
        /// The image source is held as a string, not an ImageSource, and defaults to null.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(string), typeof(ImageButton), new UIPropertyMetadata(null));
        /// <summary>
        /// Width and height both default to 22.0. They must be registered as double, because WPF
        /// rejects a default whose type does not match.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth", typeof(double), typeof(ImageButton), new UIPropertyMetadata(22.0));
        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight", typeof(double), typeof(ImageButton), new UIPropertyMetadata(22.0));
        #endregion

        static ImageButton()
        {
            // Without this override the control would keep Button's default style and ignore any
            // template defined for ImageButton.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButton), new FrameworkPropertyMetadata(typeof(ImageButton)));
        }

        #region properties
        /// <summary>
        /// The CLR wrappers only call GetValue and SetValue. Bindings and styles set the dependency
        /// property directly, so any extra logic placed here would be skipped.
        /// </summary>
        public SolidColorBrush HighlightColor
        {
            get { return (SolidColorBrush)GetValue(HighlightColorProperty); }
            set { SetValue(HighlightColorProperty, value); }
        }
        public String ImageSource
        {
            get { return (String)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        public Double ImageWidth
        {
            get { return (Double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }
        public Double ImageHeight
        {
            get { return (Double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }
        #endregion properties
    }
}
