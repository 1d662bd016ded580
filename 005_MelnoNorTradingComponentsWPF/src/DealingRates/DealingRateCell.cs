/*
 * Turns a dealing-rate view model into a trading cell. After the cell loads, InitializeBindings
 * casts DataContext to DealingRateCellViewModel, listens to its PropertyChanged, and sets up
 * Buy/Sell enabling, mouse gestures, close handling and the symbol label's background. Derived
 * cells supply their real controls by overriding the virtual accessors and call InitializeBindings
 * from OnLoaded, which the Loaded handler invokes after undoing device DPI scaling. Mouse presses
 * on the cell are counted, and a 300 ms timer turns them into one single-click or double-click
 * event. Unloaded detaches the timer, close and view model handlers, and a later
 * InitializeBindings attaches them again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MelnoNor.Trading.Components.WPF.DealingRates.Commands;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    public class DealingRateCell : UserControl
    {
        const string PlaceOrderModeName = "PlaceOrderMode";
        const string LanguageChanged = "LanguageChanged";
        /// <summary>
        /// Restarted on every mouse press; when it fires 300 ms after the last press,
        /// clickTimer_Tick turns clickCounter into one click event and zeroes it.
        /// </summary>
        readonly DispatcherTimer clickTimer;
        int clickCounter;
        event MouseButtonEventHandler cellMouseSingleClick;
        event MouseButtonEventHandler cellMouseDoubleClick;
        public event MouseButtonEventHandler CellMouseSingleClick
        {
            add { cellMouseSingleClick += value; }
            remove { cellMouseSingleClick -= value; }
        }
        public event MouseButtonEventHandler CellMouseDoubleClick
        {
            add { cellMouseDoubleClick += value; }
            remove { cellMouseDoubleClick -= value; }
        }
        readonly Button buyButton = new Button();
        readonly Button sellButton = new Button();
        readonly Button closeButton = new Button();
        readonly Label symbolCodeLabel = new Label();
        readonly IDealingRateComboBox dealingRateCombo = new DealingRateComboBox();
        /// <summary>
        /// One binding instance is added to both Buy and Sell, and its gesture follows the view
        /// model's PlaceOrderMode; when it fires, TradeCommand routes up to the command binding
        /// made in the constructor.
        /// </summary>
        MouseBinding mouseBinding;
        /// <summary>
        /// Kept so Unloaded detaches from the same view model that InitializeBindings subscribed
        /// to.
        /// </summary>
        DealingRateCellViewModel viewModel;
        public event EventHandler<DealingRateCellViewModelEventArgs> OnCellClosed;
        protected DealingRateCell()
        {
            CommandBindings.Add(new CommandBinding(CustomCommands.TradeCommand, CustomCommands.CommandBinding_Executed, CustomCommands.CommandBinding_CanExecute));
            clickTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(300) };
            clickTimer.Tick += clickTimer_Tick;
            Loaded += DealingRateCell_Loaded;
        }

        void DealingRateCell_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Divides out the device transform so the cell keeps its physical pixel size: at 150%
            // scaling M11 is 1.5, so the layout scale becomes about 0.667.
            var transform = PresentationSource.FromVisual(this).CompositionTarget.TransformToDevice;
            var factor = new ScaleTransform((1/transform.M11), (1/transform.M22));
            if (factor.CanFreeze) factor.Freeze();
            LayoutTransform = factor;
            OnLoaded();
        }

        protected virtual void OnLoaded()
        {            
        }

        public virtual IDealingRateComboBox LotsCombobox
        {
            get { return dealingRateCombo; }
        }

        public virtual Button BuyButton
        {
            get { return buyButton; }
        }

        public virtual Button SellButton
        {
            get { return sellButton; }
        }
        public virtual Button CloseButton
        {
            get { return closeButton; }
        }
        public virtual Label SymbolCodeLabel
        {
            get { return symbolCodeLabel; }
        }

        public virtual ComboBoxWithImageAsContent PlaceOrderModeCombo { get { return null; } }

        /// <summary>
        /// Receives exceptions thrown by single-click, double-click and close subscribers; by
        /// default they are swallowed.
        /// </summary>
        public virtual void HandleError(Exception ex)
        { }

        /// <summary>
        /// DataContext must be a DealingRateCellViewModel, or the cast throws. mouseBinding must
        /// exist before UpdateOrderPlaceMode, which sets its gesture. Each handler is removed
        /// before it is added, so a repeated Loaded never attaches it twice.
        /// </summary>
        protected void InitializeBindings()
        {
            mouseBinding = new MouseBinding { Command = CustomCommands.TradeCommand };
            viewModel = (DealingRateCellViewModel)DataContext;
            viewModel.PropertyChanged -= dealingRateSymbol_PropertyChanged;
            viewModel.PropertyChanged += dealingRateSymbol_PropertyChanged;
            UpdateOrderPlaceMode();
            Unloaded -= DealingRateCell_Unloaded;
            Unloaded += DealingRateCell_Unloaded;
            MouseDown -= DealingRateCell_MouseDown;
            MouseDown += DealingRateCell_MouseDown;
            clickTimer.Tick -= clickTimer_Tick;
            clickTimer.Tick += clickTimer_Tick;
            if (CloseButton != null)
            {
                CloseButton.Click -= CloseButton_Click;
                CloseButton.Click += CloseButton_Click;
            }
            UpdateSessionColor();
        }

        void UpdateSessionColor()
        {
            var viewModel = (DealingRateCellViewModel)DataContext;
            SymbolCodeLabel.Background = viewModel.HighlightColor ;
        }

        /// <summary>
        /// Restarting the timer measures 300 ms from the latest press: presses at 0 and 200 ms
        /// leave clickCounter at 2, and the tick at 500 ms raises a double click.
        /// </summary>
        void DealingRateCell_MouseDown(object sender, MouseButtonEventArgs e)
        {
            clickTimer.Stop();
            clickCounter++;
            clickTimer.Start();
        }        
        void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var viewModel = (DealingRateCellViewModel)DataContext;
            try
            {
                if (OnCellClosed != null)
                {
                    var args = new DealingRateCellViewModelEventArgs(viewModel);
                    OnCellClosed(sender, args);
                }
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }
        /// <summary>
        /// MouseDown and Unloaded stay attached; the next InitializeBindings re-adds the handlers
        /// removed here.
        /// </summary>
        void DealingRateCell_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            clickTimer.Stop();
            clickTimer.Tick -= clickTimer_Tick;
            CloseButton.Click -= CloseButton_Click;
            viewModel.PropertyChanged -= dealingRateSymbol_PropertyChanged;
        }
        public void dealingRateSymbol_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PlaceOrderModeName)
            {
                UpdateOrderPlaceMode();
            }

            // Setting DataContext to null and back makes every binding in the cell re-read the
            // view model for the new item.
            if (e.PropertyName == "ItemCode")
            {
                var viewModel = (DealingRateCellViewModel)DataContext;
                DataContext = null;
                DataContext = viewModel;
            }

            if (e.PropertyName == "HighlightColor")
            {
                UpdateSessionColor();
            }

            if (e.PropertyName == LanguageChanged)
            {
                LocalizeOrderTriggerModes();
            }
        }

        void LocalizeOrderTriggerModes()
        {
            if (PlaceOrderModeCombo == null)
                return;

            foreach (var item in PlaceOrderModeCombo.Items)
            {
                if (item is DealingRateOrderTriggerMode)
                {
                    ((DealingRateOrderTriggerMode)item).Localize();
                }
            }
        }

        protected virtual void UpdateOrderPlaceMode()
        {
            var viewModel = (DealingRateCellViewModel)DataContext;
            ResetOrderButtonInputBindings();
            // Both buttons are enabled only when the mode isn't Disable and the cell property
            // allows order buttons.
            BuyButton.IsEnabled = SellButton.IsEnabled = viewModel.PlaceOrderMode != MelnoNor.Trading.Trade.OrderTriggerMode.Disable && 
                viewModel.CellProperty.CanEnableOrderButton;
        }

        /// <summary>
        /// Clearing first keeps mouseBinding from being added twice; the gesture and cursor come
        /// from the click settings for the current PlaceOrderMode.
        /// </summary>
        protected void ResetOrderButtonInputBindings()
        {
            ClearButtonBindings();
            var viewModel = (DealingRateCellViewModel)DataContext;
            IMouseClickSettings settings = ClickSettingsFactory.GetClickSettings(viewModel.PlaceOrderMode);
            mouseBinding.Gesture = settings.MouseGesture;
            BuyButton.Cursor = SellButton.Cursor = settings.Cursor;
            BuyButton.InputBindings.Add(mouseBinding);
            SellButton.InputBindings.Add(mouseBinding);
        }
        void OnCellMouseDoubleClick(MouseButtonEventArgs e)
        {
            try
            {
                if (cellMouseDoubleClick != null)
                {
                    cellMouseDoubleClick(this, e);
                }
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }
        void OnMouseSingleClick(MouseButtonEventArgs e)
        {
            try
            {
                if (cellMouseSingleClick != null)
                {
                    cellMouseSingleClick(this, e);                    
                }
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        void clickTimer_Tick(object sender, EventArgs e)
        {
            clickTimer.Stop();
            // Three or more presses also count as a double click, and zero presses raise nothing.
            // Handlers get null event args, because no mouse event is at hand when the timer
            // fires.
            if (clickCounter >= 2)
            {
                OnCellMouseDoubleClick(null);
            }
            else if (clickCounter == 1)
            {
                OnMouseSingleClick(null);
            }
            clickCounter = 0;
        }
        /// <summary>
        /// Removes every input binding on both buttons, not only mouseBinding.
        /// </summary>
        protected void ClearButtonBindings()
        {
            BuyButton.InputBindings.Clear();
            SellButton.InputBindings.Clear();
        }
    }
}
