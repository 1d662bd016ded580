using System.Windows;
using System.Windows.Controls;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// A Custom Image button derived from Button, defining
    /// custom normal and highlight image sources
    /// </summary>
    public class CustomImageButton : Button
    {
        /// <summary>
        /// NormalImageSource Dependency property defination
        /// </summary>
        public static readonly DependencyProperty NormalImageSourceProperty;

        /// <summary>
        /// HighlightImageSource Dependency property defination
        /// </summary>
        public static readonly DependencyProperty HighlightImageSourceProperty;

        /// <summary>
        /// Both properties are registered in the static constructor so they exist before any
        /// instance sets or binds them.
        /// </summary>
        static CustomImageButton()
        {
            //Initializes the custom dependency properties....

            //NormalImageSource..
            NormalImageSourceProperty =
                    DependencyProperty.Register(
                                    "NormalImageSource",
                                    typeof(string),
                                    typeof(CustomImageButton),
                                    new UIPropertyMetadata(null));

            //HighlightImageSourceProperty..
            HighlightImageSourceProperty =
                    DependencyProperty.Register(
                                    "HighlightImageSource",
                                    typeof(string),
                                    typeof(CustomImageButton),
                                    new UIPropertyMetadata(null));
        }

        /// <summary>
        /// Get or set NormalImageSource dependency property..
        /// </summary>
        public string NormalImageSource
        {
            // A wrapper over GetValue; bindings and styles bypass it, so no logic belongs here.
            get
            {
                // Returns the NormalImageSourceBrush dependency property..
                return (string)GetValue(NormalImageSourceProperty);
            }
            set
            {
                // Sets the NormalImageSource dependency property...
                SetValue(NormalImageSourceProperty, value);
            }
        }

        /// <summary>
        /// Get or set HighlightImageSource dependency property..
        /// </summary>
        public string HighlightImageSource
        {
            // Same as NormalImageSource: XAML goes straight to the dependency property.
            get
            {
                // Returns the value of HighlightImageSource Dependency property.
                return (string)GetValue(HighlightImageSourceProperty);
            }
            set
            {
                // Sets the HighlightImageSource dependency property..
                SetValue(HighlightImageSourceProperty, value);
            }
        }
    } // end of class
} // end of namespace
