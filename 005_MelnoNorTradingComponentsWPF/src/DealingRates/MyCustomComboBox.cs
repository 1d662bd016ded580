/*
 * Extends ComboBox with dependency properties for the drop-down arrow's colour, border, margin,
 * corner radii and size and for the background of the drop-down items, so a style or template can
 * bind to them. All properties are registered once in the static constructor with their defaults,
 * and the CLR wrappers only call GetValue and SetValue. Each instance sets QuantityControl to
 * itself. CurrentSelectedValue forwards to SelectedValue, and the hiding SelectedItem offers only
 * a getter.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Predefiendcombobox is Control Class. So the style applied is through Style Object.
    /// and the Control Class Don't possess the Item Template, which will take care of the 
    /// internal. So I created the combobox of my own.
    /// </summary>
    public class MyCustomComboBox : ComboBox, IDealingRateComboBox
    {
        /// <summary>
        /// Identifies the ArrowMarkColor dependency property.
        /// </summary>
        public static readonly DependencyProperty ArrowMarkColorProperty;

        public static readonly DependencyProperty ArrowMarkMarginProperty;

        public static readonly DependencyProperty ArrowBorderColorProperty;

        public static readonly DependencyProperty RadiusXXProperty;

        public static readonly DependencyProperty RadiusYYProperty;

        public static readonly DependencyProperty ArrowHeightProperty;

        public static readonly DependencyProperty ArrowWidthProperty;

        public static readonly DependencyProperty DropDownItemsBackgroundColorProperty;

        private Control quantityControl;

        /// <summary>
        /// Initializes static members of the <see cref="MyCustomComboBox"/> class.
        /// </summary>
        static MyCustomComboBox()
        {
            // The static constructor runs before the first instance or static member is used, so
            // every field below is assigned before any wrapper reads it. A metadata default is one
            // object shared by all instances that have no local value, so this red brush is the
            // same instance on every combo box.
            ArrowMarkColorProperty = DependencyProperty.Register(
               "ArrowMarkColor",
               typeof(Brush),
               typeof(MyCustomComboBox),
               new UIPropertyMetadata(new SolidColorBrush(Colors.Red)));

            // Default margin is 1 on the left and 0 on the other sides.
            ArrowMarkMarginProperty = DependencyProperty.Register(
                "ArrowMarkMargin",
                typeof(Thickness),
                typeof(MyCustomComboBox),
                new UIPropertyMetadata(new Thickness(1, 0, 0, 0)));

            ArrowBorderColorProperty = DependencyProperty.Register(
                "ArrowBorderColor",
                typeof(Brush),
                typeof(MyCustomComboBox),
                new UIPropertyMetadata(Brushes.AntiqueWhite));

            // Registering with typeof(int) makes SetValue reject values of other types, so the
            // (int) unboxing in the getters cannot meet a value of another type.
            RadiusXXProperty = DependencyProperty.Register(
               "RadiusXX", typeof(int), typeof(MyCustomComboBox), new UIPropertyMetadata(0));

            RadiusYYProperty = DependencyProperty.Register(
                "RadiusYY", typeof(int), typeof(MyCustomComboBox), new UIPropertyMetadata(0));

            // The default arrow is 6 high and 12 wide.
            ArrowHeightProperty = DependencyProperty.Register(
                "ArrowHeight", typeof(int), typeof(MyCustomComboBox), new UIPropertyMetadata(6));

            ArrowWidthProperty = DependencyProperty.Register(
                "ArrowWidth", typeof(int), typeof(MyCustomComboBox), new UIPropertyMetadata(12));

            DropDownItemsBackgroundColorProperty = DependencyProperty.Register(
                "DropDownItemsBackgroundColor", typeof(Brush), typeof(MyCustomComboBox), new UIPropertyMetadata(Brushes.Transparent));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MyCustomComboBox"/> class.
        /// </summary>
        public MyCustomComboBox()
        {
            // The control reports itself as its own quantity control unless code replaces the
            // value afterwards.
            this.QuantityControl = this;
        }

        /// <summary>
        /// gets or sets the quantityControlBase
        /// </summary>
        public Control QuantityControl
        {
            get
            {
                return this.quantityControl;
            }

            set
            {
                this.quantityControl = value;
            }
        }

        /// <summary>
        /// gets or sets the CurrentSelectedValue.
        /// </summary>
        public new object CurrentSelectedValue
        {
            get
            {
                return this.SelectedValue;
            }

            set
            {
                this.SelectedValue = value;
            }
        }

        /// <summary>
        /// Hides the base property with a getter only, so code holding a MyCustomComboBox reference
        /// cannot assign it; a ComboBox reference still reaches the base setter.
        /// </summary>
        public new object SelectedItem
        {
            get
            {
                return base.SelectedItem;
            }
        }

        /// <summary>
        /// Gets or sets the Arrow's square start drawing color
        /// </summary>
        /// <value>The Arrow mark color.</value>
        public Brush ArrowMarkColor
        {
            get
            {
                return (Brush)this.GetValue(ArrowMarkColorProperty);
            }

            set
            {
                this.SetValue(ArrowMarkColorProperty, value);
            }
        }

        public Thickness ArrowMarkMargin
        {
            get
            {
                return (Thickness)this.GetValue(ArrowMarkMarginProperty);
            }

            set
            {
                this.SetValue(ArrowMarkMarginProperty, value);
            }
        }

        public Brush ArrowBorderColor
        {
            get
            {
                return (Brush)this.GetValue(ArrowBorderColorProperty);
            }

            set
            {
                this.SetValue(ArrowBorderColorProperty, value);

            }
        }

        public int RadiusXX
        {
            get
            {
                return (int)this.GetValue(RadiusXXProperty);
            }

            set
            {
                this.SetValue(RadiusXXProperty, value);
            }
        }

        public int RadiusYY
        {
            get
            {
                return (int)this.GetValue(RadiusYYProperty);
            }

            set
            {
                this.SetValue(RadiusYYProperty, value);
            }
        }

        public int ArrowHeight
        {
            get
            {
                return (int)this.GetValue(ArrowHeightProperty);
            }

            set
            {
                this.SetValue(ArrowHeightProperty, value);
            }
        }

        public int ArrowWidth
        {
            get
            {
                return (int)this.GetValue(ArrowWidthProperty);
            }

            set
            {
                this.SetValue(ArrowWidthProperty, value);
            }
        }

        public Brush DropDownItemsBackgroundColor
        {
            get
            {
                return (Brush)this.GetValue(DropDownItemsBackgroundColorProperty);
            }

            set
            {
                this.SetValue(DropDownItemsBackgroundColorProperty, value);
            }

        }
    }
}
