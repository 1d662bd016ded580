/*
 * Scrolls a row of ticker symbols across a canvas as a continuous loop by animating the left
 * margin of two strips half a cycle apart. The user can pause the row, resize its text and ask to
 * manage symbols. Symbol data lives in a wrapped TickerBindingDataContext, and additions or
 * removals are posted to the dispatcher, which rebuilds the storyboards from fresh layout sizes.
 * Size changes take the same path: a new canvas height sets the font, the font resizes the strip,
 * and the resized strip restarts scrolling. Across every restart and hover, isAnimationStopped
 * keeps a pause the user chose.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using MelnoNor.Trading.Components.WPF.Common;
using MelnoNor.Trading.Components.WPF.SkinSupport;
using MelnoNor.Trading.Data;

using MethodInvoker = System.Windows.Forms.MethodInvoker;
using DevExpress.Xpf.Core;
using DevExpress.Skins;
using DevExpress.LookAndFeel;


namespace MelnoNor.Trading.Components.WPF.PriceTicker
{
    /// <summary>
    /// Interaction logic for TickerControl.xaml
    /// </summary>
    public partial class TickerControl : UserControl, IThemeSupport
    {
        #region Fields

        /// <summary>
        /// One standard wheel notch reports a Delta of 120. wheelTimer_Tick divides the summed
        /// delta by this, so each whole notch changes the font by one unit.
        /// </summary>
        public const int MouseWheelPerNotch = 120;
        /// <summary>
        /// This is the floor for DecreaseFont; the upper bound comes from the canvas height in
        /// IncreaseFont.
        /// </summary>
        public const int MinimumFontSize = 5;

        /// <summary>
        /// Delays Ctrl+wheel input so that deltas from several notches are applied as a single font
        /// change when the timer ticks.
        /// </summary>
        private readonly DispatcherTimer wheelTimer;

        /// <summary>
        /// Controllable storyboards for the two strips' margins. They are begun with this control
        /// as the containing object, so Pause, Resume, Seek, Stop and Remove must pass the same
        /// object.
        /// </summary>
        private Storyboard firstStoryboard;
        private Storyboard secondStoryboard;
        private TickerBindingDataContext bindingDataContext;
        /// <summary>
        /// Set only by PauseAnimation(bool). While it is true, hover-leave, font changes and
        /// restarts must not resume scrolling.
        /// </summary>
        private bool isAnimationStopped;
        /// <summary>
        /// Sum of the Delta values from Ctrl+wheel events since the timer started; it is reset to 0
        /// after each tick.
        /// </summary>
        private int mouseWheelDelta;

        /// <summary>
        /// Created on first use by the Invoker property.
        /// </summary>
        ISynchronizeInvoke invoker;

        #endregion

        #region Ctor
        public TickerControl()
        {
            // Merged before InitializeComponent so that resources the XAML refers to can be found
            // while it loads.
            Resources.MergedDictionaries.Add(SharedTickerResourceDictionary.SharedDictionary);

            InitializeComponent();                                        

            // This is not yet the DataContext; SetDealingRateItemSource assigns it.
            bindingDataContext = new TickerBindingDataContext(this);

            wheelTimer = new DispatcherTimer();

            // This runs before layout, so the ActualWidth values are not measured yet; Loaded
            // calls RestartScrolling to rebuild the animations from real sizes.
            InitiateScrolling();

            Loaded += TickerControl_Loaded;
            Unloaded += TickerControl_Unloaded;            
        }

        private void TickerControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Paired with UnRegister in the Unloaded handler, so OnSkinChanged reaches this
            // control only while it is loaded.
            SkinSupportManager.Register(this);

            ApplySkin();

            wheelTimer.Interval = TimeSpan.FromMilliseconds(300);
            // The timer Tick, MouseDown and MouseWheel handlers are not removed on unload.
            // Removing each one before adding it keeps a second Loaded from attaching it twice.
            wheelTimer.Tick -= wheelTimer_Tick;
            wheelTimer.Tick += wheelTimer_Tick;

            // These two are removed in the Unloaded handler, so they are added without removing
            // them first.
            MouseEnter += TickerControl_MouseEnter;
            MouseLeave += TickerControl_MouseLeave;
            MouseDown -= TickerControl_MouseDown;
            MouseDown += TickerControl_MouseDown;
            MouseWheel -= TickerControl_MouseWheel;
            MouseWheel += TickerControl_MouseWheel;

            bindingDataContext.SymbolCollectionChanged -= bindingDataContext_SymbolCollectionChanged;
            bindingDataContext.SymbolCollectionChanged += bindingDataContext_SymbolCollectionChanged;

            // Restores the names and handlers that the Unloaded handler detached.
            RegisterName(FirstScrollControl.Name, FirstScrollControl);
            RegisterName(SecondScrollControl.Name, SecondScrollControl);
            AttachScrollHandlers();

            // Rebuilds both animations now that the strips and the canvas have been measured.
            RestartScrolling();
        }

        void bindingDataContext_SymbolCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Other actions, such as Reset or Replace, do not restart scrolling.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Counts pending changes. UpdateScrolling clears the count, so calls that were
                // queued before the first one ran find it at zero, and a burst of changes leads to
                // one restart.
                collectionChangedCount++;

                try
                {                    
                    // Posted through Invoker, which wraps this control's Dispatcher, instead of
                    // running inline.
                    this.Invoker.BeginInvoke(new MethodInvoker(UpdateScrolling), null);
                }
                catch (Exception ex)
                {
                    HandleError(ex);
                }
            }
        }

        private int collectionChangedCount = 0;

        /// <summary>
        /// Runs from the dispatcher queue and restarts scrolling only when at least one add or
        /// remove is still pending.
        /// </summary>
        private void UpdateScrolling()
        {
            if (collectionChangedCount > 0)
            {
                // Forces measure and arrange so that ActualWidth reflects the new set of symbols
                // before RestartScrolling builds the animation lengths from it.
                FirstScrollControl.UpdateLayout();
                SecondScrollControl.UpdateLayout();

                RestartScrolling();

                collectionChangedCount = 0;
            }
        }

        private void wheelTimer_Tick(object sender, EventArgs e)
        {
            // Stopped so that each burst of wheel input gives one tick; the accumulated delta is
            // consumed below.
            wheelTimer.Stop();

            // Paused while the font changes. ResumeAnimation then leaves the row paused if the
            // user had paused it.
            PauseAnimation();
                        
            if (mouseWheelDelta > 0)
            {
                // Integer division truncates toward zero. A delta of 360 gives 3, while 60 (part
                // of a notch) gives 0 and leaves the size unchanged.
                int increaseSize = mouseWheelDelta / MouseWheelPerNotch;
                IncreaseFont(increaseSize);
            }
            else
            {
                // A zero delta also lands here and decreases the size by 0. Example: -240 / 120 =
                // -2, which is passed on as 2.
                int decreaseSize = mouseWheelDelta / MouseWheelPerNotch;
                DecreaseFont(Math.Abs(decreaseSize));
            }

            ResumeAnimation();

            mouseWheelDelta = 0;
        }

        private void TickerControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FirstScrollControl.Focus();
        }

        private void TickerControl_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Only Ctrl+wheel resizes the text; a plain wheel movement is ignored.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                wheelTimer.Start();

                mouseWheelDelta += e.Delta;
            }
        }

        private void DecreaseFont(int decreaseSize)
        {
            var currentFontSize = GetControlFontSize();

            var newFontSize = currentFontSize - decreaseSize;

            // Example: size 7 reduced by 3 notches gives 4, which is raised to 5.
            if (newFontSize <= MinimumFontSize)
            {
                newFontSize = MinimumFontSize;
            }

            SetControlFontSize(newFontSize);
        }

        private void IncreaseFont(int increaseSize)
        {
            double currentFontSize = GetControlFontSize();

            var newFontSize = currentFontSize + increaseSize;

            // Caps the font at 95% of the canvas height, the same fraction
            // CanvasContainer_SizeChanged uses: a canvas 40 high allows at most 38.
            var containerHeight = CanvasContainer.ActualHeight;

            if (newFontSize > (containerHeight - (containerHeight / 20)))
            {
                // To remove the vertical scroll bar.
                newFontSize = containerHeight - (containerHeight / 20);
            }
            SetControlFontSize(newFontSize);
        }

        public double GetControlFontSize()
        {
            // The font size is read and written on this control itself. FontSize is an inherited
            // property, so it flows to the TextBlocks in both strips unless they set their own.
            return (double)GetValue(TextBlock.FontSizeProperty);
        }

        public void SetControlFontSize(double fontSize)
        {
            SetValue(TextBlock.FontSizeProperty, fontSize);
        }

        private void TickerControl_MouseLeave(object sender, MouseEventArgs e)
        {
            // The button panel is visible only while the mouse is over the control.
            buttonPanel.Visibility = Visibility.Hidden;
        }

        private void TickerControl_MouseEnter(object sender, MouseEventArgs e)
        {
            buttonPanel.Visibility = Visibility.Visible;
        }

        #endregion

        #region Public Properties
        public event EventHandler ManageSymbols;

        /// <summary>
        /// Wraps this control's Dispatcher; it is created on first access and reused afterwards.
        /// </summary>
        public ISynchronizeInvoke Invoker
        {
            get
            {
                if (invoker == null)
                {
                    invoker = new WpfSynchronizeInvoke(Dispatcher);
                }
                return invoker;
            }
        }

        public int SymbolsCount
        {
            get
            {
                return bindingDataContext.SymbolsCount;
            }
        }

        /// <summary>
        /// Replacing the context does not change DataContext or move the SymbolCollectionChanged
        /// subscription made in Loaded. Call SetDealingRateItemSource so that bindings use the new
        /// context.
        /// </summary>
        public TickerBindingDataContext BindingDataContext
        {
            get
            {
                return bindingDataContext;
            }
            set
            {
                bindingDataContext = value;
            }
        }

        public void SetDealingRateItemSource()
        {
            // Makes the context the binding source for the XAML; TickerControlWin calls this right
            // after construction.
            DataContext = bindingDataContext;
        }

        /// <summary>
        /// Removed the specified symbol from the Ticker.
        /// </summary>
        /// <param name="symbol"></param>
        public void RemoveTickerSymbol(ISymbol symbol)
        {
            bindingDataContext.RemoveTickerSymbol(symbol);
        }

        public void RemoveTickerSymbol(TickerSymbol tickerSymbol)
        {
            bindingDataContext.RemoveTickerSymbol(tickerSymbol);
        }

        public ISymbol[] GetCurrentSymbols()
        {
            return bindingDataContext.GetSymbols();
        }

        public List<TickerSymbol> GetCurrentTickerSymbols()
        {
            return bindingDataContext.GetCurrentTickerSymbols();
        }

        public void ClearSymbols()
        {
            bindingDataContext.ClearSymbols();
        }

        public bool ContainsSymbol(ISymbol symbol)
        {
            return bindingDataContext.Contains(symbol);
        }

        /// <summary>
        /// Adds to the list of symbols to be displayed.
        /// </summary>
        /// <param name="symbol"></param>
        public TickerSymbol AddTickerSymbol(ISymbol symbol)
        {
            return bindingDataContext.AddTickerSymbol(symbol);
        }

        public void AddTickerSymbol(TickerSymbol tickerSymbol)
        {
            bindingDataContext.AddTickerSymbol(tickerSymbol);
        }

        #endregion
        
        #region Private Methods
        private void HandleError(Exception ex)
        {

        }

        /// <summary>
        /// Attaches the handlers of both strips and of the canvas; each is removed first, so a
        /// second call adds none twice.
        /// </summary>
        private void AttachScrollHandlers()
        {
            FirstScrollControl.MouseEnter -= ScrollControl_MouseEnter;
            FirstScrollControl.MouseEnter += ScrollControl_MouseEnter;

            FirstScrollControl.MouseLeave -= ScrollControl_MouseLeave;
            FirstScrollControl.MouseLeave += ScrollControl_MouseLeave;

            FirstScrollControl.SizeChanged -= FirstScrollControl_SizeChanged;
            FirstScrollControl.SizeChanged += FirstScrollControl_SizeChanged;

            SecondScrollControl.MouseEnter -= ScrollControl_MouseEnter;
            SecondScrollControl.MouseEnter += ScrollControl_MouseEnter;

            SecondScrollControl.MouseLeave -= ScrollControl_MouseLeave;
            SecondScrollControl.MouseLeave += ScrollControl_MouseLeave;

            CanvasContainer.SizeChanged -= CanvasContainer_SizeChanged;
            CanvasContainer.SizeChanged += CanvasContainer_SizeChanged;
        }

        /// <summary>
        /// Builds the two storyboards once, each with a single ThicknessAnimation on one strip's
        /// Margin, then either starts them or parks the row. Later restarts reuse these objects and
        /// only refresh the animation values.
        /// </summary>
        private void InitiateScrolling()
        {
            AttachScrollHandlers();

            firstStoryboard = new Storyboard();
            var firstAnimation = new ThicknessAnimation();
            UpdateThicknessAnimationProperties(firstAnimation);

            // The name is registered in this control's scope so that SetTargetName resolves when
            // the storyboard begins with this control as its container.
            RegisterName(FirstScrollControl.Name, FirstScrollControl);
            Storyboard.SetTargetName(firstAnimation, FirstScrollControl.Name);
            Storyboard.SetTargetProperty(firstAnimation, new PropertyPath(FrameworkElement.MarginProperty));

            firstStoryboard.Children.Add(firstAnimation);

            secondStoryboard = new Storyboard();
            var secondAnimation = new ThicknessAnimation();
            // Both animations take their size from FirstScrollControl, so the two strips share one
            // travel distance and one period.
            UpdateThicknessAnimationProperties(secondAnimation);

            RegisterName(SecondScrollControl.Name, SecondScrollControl);
            Storyboard.SetTargetName(secondAnimation, SecondScrollControl.Name);
            Storyboard.SetTargetProperty(secondAnimation, new PropertyPath(FrameworkElement.MarginProperty));

            secondStoryboard.Children.Add(secondAnimation);

            if (CanPerformScrollingAnimation())
            {
                StartScrolling();
            }
            else
            {
                StopScrolling();
            }
        }

        /// <summary>
        /// Offsets the strips by half a cycle. With a width of 400, each animation runs 8000 ms
        /// from Left 400 to Left -400. Seeking the first to 4000 ms puts it at Left 0 while the
        /// second starts at Left 400, directly behind it, so the row loops with no gap.
        /// </summary>
        private void StartScrolling()
        {
            // Passing true makes the storyboard controllable, which Seek, Pause, Resume and Remove
            // require.
            firstStoryboard.Begin(this, true);
            
            int totalDuration = (int)FirstScrollControl.ActualWidth * 10;

            firstStoryboard.Seek(this, TimeSpan.FromMilliseconds(totalDuration), TimeSeekOrigin.BeginTime);

            secondStoryboard.Begin(this, true);
        }

        /// <summary>
        /// Used when all the symbols fit in the canvas: the second strip is hidden and the first is
        /// held still at the left edge, centred vertically.
        /// </summary>
        private void StopScrolling()
        {
            // Removing the storyboard lets the plain Margin assigned next show instead of an
            // animated value.
            firstStoryboard.Remove(this);
            
            FirstScrollControl.Margin = new Thickness() { Left=0, Top = GetScrollControlTopPosition()};

            secondStoryboard.Stop(this);
            SecondScrollControl.Visibility = Visibility.Hidden;
        }

        private void FirstScrollControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only height changes are handled here: a font change alters the strip height, and the
            // animation's top offset has to be recalculated.
            if (e.HeightChanged)
            {
                RestartScrolling();
            }
        }
        
        private void ScrollControl_MouseLeave(object sender, MouseEventArgs e)
        {
            ResumeAnimation();
        }

        /// <summary>
        /// Hovering over either strip pauses scrolling; leaving resumes it unless the user has
        /// paused the ticker.
        /// </summary>
        private void ScrollControl_MouseEnter(object sender, MouseEventArgs e)
        {
            PauseAnimation();
        }

        /// <summary>
        /// Refreshes both animations from the current sizes, then starts them or parks the row if
        /// it fits. The second strip is made visible first because an earlier StopScrolling may
        /// have hidden it.
        /// </summary>
        private void RestartScrolling()
        {
            UpdateStoryBoardProperties(firstStoryboard);
            UpdateStoryBoardProperties(secondStoryboard);

            SecondScrollControl.Visibility = Visibility.Visible;

            if (CanPerformScrollingAnimation())
            {
                StartScrolling();
            }
            else
            {
                StopScrolling();
            }

            // Begin restarts the clocks running, so a pause the user chose has to be applied again
            // afterwards.
            if (isAnimationStopped)
            {
                PauseAnimation();
            }
        }

        /// <summary>
        /// Scrolls only when the first strip is at least as wide as the canvas; for example, a
        /// strip 300 wide in a canvas 500 wide stays still.
        /// </summary>
        private bool CanPerformScrollingAnimation()
        {
            double firstScrollControlWidth = FirstScrollControl.ActualWidth;
            double containerWidth = CanvasContainer.ActualWidth;

            return (firstScrollControlWidth >= containerWidth);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Pauses both strips whatever the value of isAnimationStopped; it is used for hover and
        /// font changes as well as for the user's pause.
        /// </summary>
        public void PauseAnimation()
        {
            if (firstStoryboard != null)
            {
                firstStoryboard.Pause(this);
            }

            if (secondStoryboard != null)
            {
                secondStoryboard.Pause(this);
            }
        }

        /// <summary>
        /// Does nothing while the user's pause flag is set, so a temporary pause never overrides
        /// it.
        /// </summary>
        public void ResumeAnimation()
        {
            if (!isAnimationStopped)
            {
                if (firstStoryboard != null)
                {
                    firstStoryboard.Resume(this);
                }

                if (secondStoryboard != null)
                {
                    secondStoryboard.Resume(this);
                }
            }
        }

        /// <summary>
        /// Detaches the size, hover and collection handlers and the skin registration, and
        /// unregisters the strip names.
        /// </summary>
        private void TickerControl_Unloaded(object sender, RoutedEventArgs e)
        {
            CanvasContainer.SizeChanged -= CanvasContainer_SizeChanged;

            FirstScrollControl.SizeChanged -= FirstScrollControl_SizeChanged;

            FirstScrollControl.MouseEnter -= ScrollControl_MouseEnter;
            FirstScrollControl.MouseLeave -= ScrollControl_MouseLeave;
            
            this.UnregisterName(FirstScrollControl.Name);

            SecondScrollControl.MouseEnter -= ScrollControl_MouseEnter;
            SecondScrollControl.MouseLeave -= ScrollControl_MouseLeave;
            this.UnregisterName(SecondScrollControl.Name);

            SkinSupportManager.UnRegister(this);

            MouseEnter -= TickerControl_MouseEnter;
            MouseLeave -= TickerControl_MouseLeave;
            
            bindingDataContext.SymbolCollectionChanged -= bindingDataContext_SymbolCollectionChanged;
        }

        private void CanvasContainer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Size changes are ignored until the control has loaded.
            if (IsLoaded)
            {
                // A height change resizes the text. Any other change, such as width only, restarts
                // scrolling so that the can-scroll test and the animation values use the new
                // width.
                if (e.HeightChanged)
                {
                    double height = e.NewSize.Height;

                    // 95% of the new height, truncated to a whole number: a height of 30 gives
                    // 28.5 and then 28. The strip height usually changes as a result, which
                    // restarts scrolling through FirstScrollControl_SizeChanged.
                    double newFontSize = height - (height / 20);

                    SetControlFontSize((int)newFontSize);
                }
                else
                    RestartScrolling();
            }
        }

        /// <summary>
        /// Moves the strip from one strip-width right of the left edge to one strip-width left of
        /// it, at 10 ms per unit of distance. Example: a width of 250 gives From 250, To -250 and
        /// 5000 ms.
        /// </summary>
        private void UpdateThicknessAnimationProperties(ThicknessAnimation thicknessAnimation)
        {
            double firstScrollWidth = FirstScrollControl.ActualWidth;
            
            double topPosition = GetScrollControlTopPosition();

            int durationValue = Convert.ToInt32((firstScrollWidth * 2 ) * 10);

            thicknessAnimation.From = new Thickness(firstScrollWidth, topPosition, 0, 0);
            thicknessAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(durationValue));
            thicknessAnimation.To = new Thickness(-firstScrollWidth, topPosition, 0, 0);
            // With FillBehavior.Stop the animated value is dropped once the clock stops, so the
            // strip falls back to its plain Margin. RepeatBehavior.Forever loops the pass.
            thicknessAnimation.FillBehavior = FillBehavior.Stop;
            thicknessAnimation.RepeatBehavior = RepeatBehavior.Forever;
        }

        private double GetScrollControlTopPosition()
        {
            // Centres the strip vertically: a canvas 40 high and a strip 30 high give 5.
            return (CanvasContainer.ActualHeight - FirstScrollControl.ActualHeight) / 2.0;
        }

        private void UpdateStoryBoardProperties(Storyboard storyBoard)
        {
            // Edits the existing animation in place, and null or empty storyboards are left alone.
            // Only the first child is updated, which matches how InitiateScrolling builds each
            // storyboard.
            if (storyBoard == null || storyBoard.Children.Count <= 0)
                return;

            var animation = storyBoard.Children[0] as ThicknessAnimation;

            if (animation != null)
            {
                UpdateThicknessAnimationProperties(animation);
            }
        }

        /// <summary>
        /// Sets or clears the user's pause. When clearing it, the flag is set to false before
        /// ResumeAnimation runs, because ResumeAnimation resumes only while the flag is false.
        /// </summary>
        public void PauseAnimation(bool value)
        {
            isAnimationStopped = value;

            if (value)
            {
                PauseAnimation();
            }
            else
            {
                ResumeAnimation();
            }
        }

        public void UpdateTickerSymbolSession(ISymbol symbol)
        {
            // Symbols that are not on the ticker are ignored.
            var tickerSymbol = bindingDataContext.GetTickerSymbol(symbol);

            if (tickerSymbol != null)
            {
                tickerSymbol.SessionUpdated();
            }
        }
        #endregion

        #region IThemeSupport

        /// <summary>
        /// Stays null until a skin change or ApplySkin fills it in.
        /// </summary>
        public string CurrentTheme { get; set; }

        public void OnSkinChanged(ThemeChangedEventArgs e)
        {
            this.CurrentTheme = e.CurrentWPFThemeName;
            ApplySkin();
        }

        public void ApplySkin()
        {
            // Falls back to the manager's theme when none has been set on this control.
            if (CurrentTheme == null)
            {
                CurrentTheme = SkinSupportManager.CurrentTheme;
            }

            if (CurrentTheme != null)
            {
                ThemeManager.SetThemeName(this, CurrentTheme);
            }

            // The button colours come from the default DevExpress look and feel, not from
            // CurrentTheme.
            Skin skin = CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);

            #region To set the Button Background Color

            System.Drawing.Color clrControlBackGround = skin.Colors["Control"];
            // System.Drawing colours and WPF colours are separate types, so each channel is copied
            // to build a WPF brush.
            System.Windows.Media.Color clr = System.Windows.Media.Color.FromArgb(clrControlBackGround.A, clrControlBackGround.R, clrControlBackGround.G, clrControlBackGround.B);
            SolidColorBrush myBrush = new SolidColorBrush(clr);            

            ManageSymbolsButton.Background = myBrush;
            PlayPause.Background = myBrush;

            #endregion

            #region To set the Button Highlight Color

            System.Drawing.Color clrHighlight = skin.Colors["Highlight"];
            System.Windows.Media.Color clrPopBlock = System.Windows.Media.Color.FromArgb(clrHighlight.A,clrHighlight.R,clrHighlight.G,clrHighlight.B);
            SolidColorBrush myBrushpoup = new SolidColorBrush(clrPopBlock );

            ManageSymbolsButton.HighlightColor = new SolidColorBrush(clrPopBlock);
            PlayPause.HighlightColor = myBrushpoup;

            #endregion
        }

        #endregion


        private void ManageSymbols_Click(object sender, RoutedEventArgs e)
        {
            ManageTickerSymbols();
        }

        public void ManageTickerSymbols()
        {
            try
            {
                // Raises ManageSymbols only when it has a subscriber; exceptions from handlers go
                // to HandleError instead of reaching the button click.
                if (ManageSymbols != null)
                    ManageSymbols(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                HandleError("OnManageSymbols :", ex);
            }
        }

        private void PlayPause_Click(object sender, RoutedEventArgs e)
        {
            // Tag holds the mode the button currently offers. Play means the ticker is paused, so
            // a click resumes it and switches the button to offer Pause.
            if ((AnimationMode)PlayPause.Tag == AnimationMode.Play)
            {
                PauseAnimation(false);
                PlayPause.Tag = AnimationMode.Pause;
                PlayPause.ToolTip = "Pause";
                PlayPause.ImageSource = "pack://application:,,,/MelnoNor.Trading.Components.WPF;component/Resources/Pause.png";                                            
            }
            else
            {
                PauseAnimation(true);
                PlayPause.Tag = AnimationMode.Play;
                PlayPause.ToolTip = "Play";
                PlayPause.ImageSource = "pack://application:,,,/MelnoNor.Trading.Components.WPF;component/Resources/Play.png";
            }
        }

        ///<param name="msg"></param>
        ///<param name="ex"></param>
        public void HandleError(string msg, Exception ex)
        {
        }
    }
}
