/*
 * A ComboBox that lists four order trigger modes and starts with the first (Default) selected. It
 * binds the routed ComboBoxImageCommand, so running that command on this control moves the
 * selection to the next mode and wraps around. The remaining members are dependency properties
 * holding appearance values for the arrow and corners, plus an OrderMode value. Nothing in this
 * class ties OrderMode to the selected item.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.ObjectModel;
using MelnoNor.Trading.Components.WPF.DealingRates.Commands;
using MelnoNor.Trading.Trade;
using System.Windows.Input;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    public class ComboBoxWithImageAsContent : ComboBox
    {
        private ObservableCollection<DealingRateOrderTriggerMode> OrderTriggerModes;

        private ICommand _DisplayProductCommand;

        public ComboBoxWithImageAsContent()
        {
            // Routes ComboBoxImageCommand to the static handlers, which act only when the sender
            // is this control type.
            this.CommandBindings.Add(new CommandBinding(ComboBoxImageButtonCommands.ComboBoxImageCommand, ComboBoxImageButtonCommands.CommandBinding_Executed, ComboBoxImageButtonCommands.CommandBinding_CanExecute));

            // Item text comes from each item's Value property and SelectedValue from its Key, so
            // the items rely on exposing both.
            this.DisplayMemberPath = "Value";
            this.SelectedValuePath = "Key";

            // The order here is the order the command cycles through, with index 0 as the initial
            // selection.
            OrderTriggerModes = new ObservableCollection<DealingRateOrderTriggerMode>()
			{
				new DealingRateOrderTriggerMode(OrderTriggerMode.Default),
				new DealingRateOrderTriggerMode(OrderTriggerMode.Single),
				new DealingRateOrderTriggerMode(OrderTriggerMode.Double),
				new DealingRateOrderTriggerMode(OrderTriggerMode.TradSingle)
			};

            this.ItemsSource = OrderTriggerModes;
            this.SelectedIndex = 0;
        }

        public ICommand DisplayProductCommand
        {
            get
            {
                // Defaults lazily to the shared routed command; an assigned value replaces it.
                if (_DisplayProductCommand == null)
                    _DisplayProductCommand = ComboBoxImageButtonCommands.ComboBoxImageCommand;

                return _DisplayProductCommand;
            }
            set { _DisplayProductCommand = value; }
        }

        /// <summary>
        /// Defaults to a red arrow. A brush given as a metadata default is one instance shared by
        /// every control that keeps the default.
        /// </summary>
        public static readonly DependencyProperty ArrowMarkColorProperty = DependencyProperty.Register("ArrowMarkColor", typeof(Brush), typeof(ComboBoxWithImageAsContent), new UIPropertyMetadata(new SolidColorBrush(Colors.Red)));

        /// <summary>
        /// Default arrow margin is one unit on the left only.
        /// </summary>
        public static readonly DependencyProperty ArrowMarkMarginProperty = DependencyProperty.Register("ArrowMarkMargin", typeof(Thickness), typeof(ComboBoxWithImageAsContent), new UIPropertyMetadata(new Thickness(1, 0, 0, 0)));

        public static readonly DependencyProperty ArrowBorderColorProperty = DependencyProperty.Register("ArrowBorderColor", typeof(Brush), typeof(ComboBoxWithImageAsContent), new UIPropertyMetadata(Brushes.AntiqueWhite));

        /// <summary>
        /// Both radius properties default to 0.
        /// </summary>
        public static readonly DependencyProperty RadiusXXProperty = DependencyProperty.Register("RadiusXX", typeof(int), typeof(ComboBoxWithImageAsContent), new UIPropertyMetadata(0));

        public static readonly DependencyProperty RadiusYYProperty = DependencyProperty.Register("RadiusYY", typeof(int), typeof(ComboBoxWithImageAsContent), new UIPropertyMetadata(0));

        /// <summary>
        /// Default arrow size is 12 wide by 6 high.
        /// </summary>
        public static readonly DependencyProperty ArrowHeightProperty = DependencyProperty.Register("ArrowHeight", typeof(int), typeof(ComboBoxWithImageAsContent), new UIPropertyMetadata(6));
        public static readonly DependencyProperty ArrowWidthProperty = DependencyProperty.Register("ArrowWidth", typeof(int), typeof(ComboBoxWithImageAsContent), new UIPropertyMetadata(12));

        /// <summary>
        /// Defaults to OrderTriggerMode.Default; it is stored independently of SelectedIndex.
        /// </summary>
        public static readonly DependencyProperty OrderModeProperty = DependencyProperty.Register(
            "OrderMode", typeof(OrderTriggerMode), typeof(ComboBoxWithImageAsContent), new PropertyMetadata(OrderTriggerMode.Default));

        public Brush ArrowMarkColor
        {
            get { return (Brush)GetValue(ArrowMarkColorProperty); }
            set { SetValue(ArrowMarkColorProperty, value); }
        }

        public Thickness ArrowMarkMargin
        {
            get { return (Thickness)GetValue(ArrowMarkMarginProperty); }
            set { SetValue(ArrowMarkMarginProperty, value); }
        }

        public Brush ArrowBorderColor
        {
            get { return (Brush)GetValue(ArrowBorderColorProperty); }
            set { SetValue(ArrowBorderColorProperty, value); }
        }

        public int RadiusXX
        {
            get { return (int)GetValue(RadiusXXProperty); }
            set { SetValue(RadiusXXProperty, value); }
        }

        public int RadiusYY
        {
            get { return (int)GetValue(RadiusYYProperty); }
            set { SetValue(RadiusYYProperty, value); }
        }

        public int ArrowHeight
        {
            get { return (int)GetValue(ArrowHeightProperty); }
            set { SetValue(ArrowHeightProperty, value); }
        }

        public int ArrowWidth
        {
            get { return (int)GetValue(ArrowWidthProperty); }
            set { SetValue(ArrowWidthProperty, value); }
        }

        public OrderTriggerMode OrderMode
        {
            get { return (OrderTriggerMode)GetValue(OrderModeProperty); }
            set { SetValue(OrderModeProperty, value); }
        }
    }
}
