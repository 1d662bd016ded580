/*
 * A WPF grid control that shows market depth rows for one symbol. Producers push row adds, updates
 * and resets either straight into the bound list or, in timer mode, into a locked queue that a
 * DispatcherTimer drains. In timer mode Initialize pre-fills five blank rows, and each tick
 * applies the queued entries in order, writing updates into rows by position, then raises a
 * refresh on every row. Without the timer, adds and updates put the notifier itself into the list,
 * and clears empty it. Loaded wires up skinning, Ctrl+wheel font sizing and equal column widths,
 * and Unloaded tears them down.
 */
using MelnoNor.Trading.Binders;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Components.WPF.Common;
using MelnoNor.Trading.Components.WPF.SkinSupport;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.DealingRates;
using MelnoNor.Trading.Serialization;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace MelnoNor.Trading.Components.WPF.Depth
{
    public partial class MarketDepthControlWPF : GridUserControlWPF, IBinderProvider, IMarketDepthControl
    {
        protected IBinder binder;

        /// <summary>
        /// Caps how many rows are pre-created and cleared in timer mode, and the per-side level
        /// count after which a tick discards non-reset queued entries.
        /// </summary>
        private const int MaximumMarketDepthCount = 5;

        /// <summary>
        /// Becomes the grid's ItemsSource once Initialize runs; in timer mode it holds fixed
        /// placeholder rows whose contents are overwritten rather than replaced.
        /// </summary>
        private MarketDepthBindingSource bindingSource = new MarketDepthBindingSource();

        private ISymbol currentSymbol;
        private bool columnsInitialized = false;
        private DispatcherTimer timer;
        /// <summary>
        /// Pending actions for timer mode; every enqueue, dequeue and clear locks on the queue
        /// itself, so producers and the dispatcher tick never touch it at the same moment.
        /// </summary>
        private Queue<MarketDepthCacheWPF> marketDepthQueue = new Queue<MarketDepthCacheWPF>();
        private ColumnDataInfo[] columnInfo;
        /// <summary>
        /// Tick period in milliseconds.
        /// </summary>
        private int interval = 500;

        /// <summary>
        /// Only base.Initialize runs here. The public Initialize must still be called to create
        /// rows and set the grid's ItemsSource, and TimerBasedUpdate must be on before that call
        /// for the five placeholder rows to exist.
        /// </summary>
        public MarketDepthControlWPF(ISymbol symbol)
        {
            if (symbol == null)
                throw new ArgumentNullException("symbol");
            currentSymbol = symbol;
            InitializeComponent();
            this.BindingType = typeof(MarketDepthNotifier);
            this.EnableColumnsMenu = false;
            this.gridView.VerticalScrollbarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
            this.gridView.IsColumnMenuEnabled = false;
            this.gridView.NavigationStyle = GridViewNavigationStyle.Row;
            base.Initialize();
            this.gridView.Loaded += gridView_Loaded;
            this.gridView.Unloaded += gridView_Unloaded;
        }

        public override GridControl Grid
        {
            get
            {
                return gridControl;
            }
        }

        public override TableView GridView
        {
            get
            {
                return gridView;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual IBinder Binder
        {
            get { return binder; }
            set { binder = value; }
        }

        public ISymbol CurrentSymbol
        {
            get { return currentSymbol; }
        }

        public int Interval
        {
            get
            {
                return interval;
            }
            // Takes effect at once on an existing timer; otherwise it is applied when
            // TimerBasedUpdate creates one.
            set
            {
                this.interval = value;
                if (timer != null)
                {
                    timer.Interval = TimeSpan.FromMilliseconds(interval);
                }
            }
        }

        /// <summary>
        /// Reads false until a timer exists. Setting true lazily creates the DispatcherTimer, while
        /// setting false only stops an existing one and never creates it.
        /// </summary>
        public bool TimerBasedUpdate
        {
            get
            {
                if (timer != null)
                {
                    return timer.IsEnabled;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    if (timer == null)
                    {
                        timer = new DispatcherTimer();
                        // Detaching before attaching keeps Timer_Tick subscribed exactly once.
                        timer.Tick -= Timer_Tick;
                        timer.Tick += Timer_Tick;
                    }
                }
                if (timer != null)
                {
                    timer.Interval = TimeSpan.FromMilliseconds(interval);
                    timer.IsEnabled = value;
                }
            }
        }

        public ColumnDataInfo[] ColumnInfo
        {
            get
            {
                return columnInfo;
            }
            set
            {
                columnInfo = value;
            }
        }

        public bool ColumnsInitialized
        {
            get
            {
                return columnsInitialized;
            }
        }

        public override TradingComponent ComponentType
        {
            get { return TradingComponent.MarketDepthGrid; }
        }

        private void gridControl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Only Ctrl plus the wheel resizes the font: a positive delta enlarges it, and a zero
            // or negative delta shrinks it.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (e.Delta > 0)
                    IncreaseFont();
                else
                    DecreaseFont();
            }
        }

        void gridView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once, so the handler is removed before being added to
            // avoid a double subscription.
            this.gridControl.PreviewMouseWheel -= gridControl_PreviewMouseWheel;
            this.gridControl.PreviewMouseWheel += gridControl_PreviewMouseWheel;
            SkinSupportManager.Register(this);
            ApplySkin();
            this.GridView.AllowSorting = false;
            UpdateGridViewSettings();
        }

        void gridView_Unloaded(object sender, RoutedEventArgs e)
        {
            SkinSupportManager.UnRegister(this);
            this.gridControl.PreviewMouseWheel -= gridControl_PreviewMouseWheel;
            // Unloading disposes the binder, removes every row and stops the timer.
            Dispose(true);
        }

        /// <summary>
        /// Splits the grid's current width equally among the visible columns, so 600 px with 4
        /// columns gives 150 px each; it does nothing when no column is visible or the grid has no
        /// width yet.
        /// </summary>
        private void UpdateGridViewSettings()
        {
            int count = gridView.VisibleColumns.Count;
            double width = gridControl.ActualWidth;
            if (count > 0 && width > 0)
            {
                foreach (GridColumn c in gridView.VisibleColumns)
                {
                    c.Width = width / (double)count;
                }
            }
        }

        /// <summary>
        /// Runs on the dispatcher thread and replays the queue in arrival order. The two side
        /// counters give the row position for the next Update's bid and offer: after a NewDepth,
        /// three Updates with both sides valid write rows 0, 1 and 2. A side's counter only
        /// advances when that side is valid, so after an Update with an invalid offer, the next
        /// Update writes the same offer row again.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        private void Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                int count = 0;
                int existingBidSideCount = 0;
                int existingOfferSideCount = 0;
                if (marketDepthQueue.Count > 0)
                {
                    while (marketDepthQueue.Count > 0)
                    {
                        MarketDepthCacheWPF cache = null;
                        MarketDepthNotifier depth = null;
                        // Each item is taken under the lock on its own, so producers can enqueue
                        // while the loop runs, and those entries are drained in the same tick.
                        lock (marketDepthQueue)
                        {
                            cache = marketDepthQueue.Dequeue();
                        }
                        // Once either side reaches five levels, the remaining items are still
                        // dequeued and discarded so the queue ends empty; a NewDepth item still
                        // clears the rows and restarts the count.
                        if ((existingBidSideCount >= MaximumMarketDepthCount || existingOfferSideCount >= MaximumMarketDepthCount)
                            && (cache == null || cache.Action != MarketDepthAction.NewDepth))
                            continue;
                        if (cache != null)
                        {
                            depth = cache.Depth;
                            // Clear() leaves the queue alone, since the entries queued behind this
                            // NewDepth still belong to the new book.
                            if (cache.Action == MarketDepthAction.NewDepth)
                            {
                                Clear();
                                existingBidSideCount = existingOfferSideCount = 0;
                            }
                            if (depth != null)
                            {
                                if (cache.Action == MarketDepthAction.Add)
                                {
                                    AddMarketDepth(depth);
                                }
                                else if (cache.Action == MarketDepthAction.Update)
                                {
                                    UpdateMarketDepth(depth, existingBidSideCount, existingOfferSideCount);
                                }
                                if (depth.BidSide.Valid)
                                    existingBidSideCount++;
                                if (depth.OfferSide.Valid)
                                    existingOfferSideCount++;
                                count++;
                            }
                        }
                    }
                    // All rows are told to refresh once, after the whole batch has been applied,
                    // not after each entry.
                    UpdateMarketDepthNotifier();
                }
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        /// <summary>
        /// In timer mode the notifier is queued as an Add and shown on a later tick; otherwise it
        /// is added to the list at once. Null is ignored.
        /// </summary>
        public void AddMarketDepthEntry(MarketDepthNotifier depth)
        {
            if (depth != null)
            {
                if (TimerBasedUpdate)
                {
                    lock (marketDepthQueue)
                    {
                        marketDepthQueue.Enqueue(new MarketDepthCacheWPF()
                        {
                            Action = MarketDepthAction.Add,
                            Depth = depth
                        });
                    }
                }
                else
                {
                    AddMarketDepth(depth);
                }
            }
        }

        /// <summary>
        /// A notifier already in the list is not added twice. Each new one enables column setup and
        /// reruns InitializeExpressions while columnsInitialized is false.
        /// </summary>
        private void AddMarketDepth(MarketDepthNotifier depth)
        {
            if (!bindingSource.Contains(depth))
            {
                bindingSource.Add(depth);
                canInitializeColumns = true;
                if (!columnsInitialized)
                {
                    this.InitializeExpressions();
                }
            }
        }

        /// <summary>
        /// In timer mode the data is queued and later copied into a row by position; without the
        /// timer the notifier itself is added as a row, just as AddMarketDepthEntry would do.
        /// </summary>
        public void UpdateMarketDepthEntry(MarketDepthNotifier depth)
        {
            if (depth != null)
            {
                if (TimerBasedUpdate)
                {
                    lock (marketDepthQueue)
                    {
                        marketDepthQueue.Enqueue(new MarketDepthCacheWPF()
                        {
                            Action = MarketDepthAction.Update,
                            Depth = depth
                        });
                    }
                }
                else
                {
                    AddMarketDepth(depth);
                }
            }
        }

        /// <summary>
        /// The bid index picks the row whose bid side is overwritten, and the offer index picks the
        /// row whose offer side is overwritten. If either index is past the end of the list,
        /// nothing is copied; index 5 with five rows, for example, copies neither side.
        /// </summary>
        private void UpdateMarketDepth(MarketDepthNotifier depth, int bidSideIndex, int offerSideIndex)
        {
            if (depth != null)
            {
                if ((bidSideIndex < bindingSource.Count) && (offerSideIndex < bindingSource.Count))
                {
                    MarketDepthSide bidSide = bindingSource[bidSideIndex].BidSide;
                    MarketDepthSide offerSide = bindingSource[offerSideIndex].OfferSide;
                    // Copies the incoming notifier's levels into the listed rows, which the grid
                    // shows; the incoming notifier itself stays as it was.
                    bidSide.Assign(depth.BidSide);
                    offerSide.Assign(depth.OfferSide);
                }
            }
        }

        /// <summary>
        /// Calls NotifyPropertyUpdate on each row so the bound grid cells re-read the values that
        /// Assign wrote.
        /// </summary>
        private void UpdateMarketDepthNotifier()
        {
            if (bindingSource == null || bindingSource.Count == 0)
                return;
            foreach (MarketDepthNotifier depth in bindingSource)
            {
                depth.NotifyPropertyUpdate();
            }
        }

        /// <summary>
        /// The timer path enqueues a NewDepth so the reset happens in order with updates already
        /// queued; the direct path removes the rows and any pending queue entries at once.
        /// </summary>
        public void ClearMarketDepthEntry()
        {
            if (TimerBasedUpdate)
            {
                lock (marketDepthQueue)
                {
                    marketDepthQueue.Enqueue(new MarketDepthCacheWPF()
                    {
                        Action = MarketDepthAction.NewDepth,
                        Depth = null
                    });
                }
            }
            else
            {
                Clear(true);
            }
        }

        public void Clear()
        {
            Clear(false);
        }

        /// <summary>
        /// Timer mode keeps the first five row objects and empties their contents, so the positions
        /// used by later Updates stay valid; otherwise every row is removed from the list. When
        /// clearQueue is true, pending queued entries are dropped too.
        /// </summary>
        public void Clear(bool clearQueue)
        {
            if (TimerBasedUpdate)
            {
                if (clearQueue)
                {
                    ClearQueue();
                }
                for (int i = 0; i < MaximumMarketDepthCount; i++)
                {
                    if (i < bindingSource.Count)
                    {
                        MarketDepthNotifier depth = bindingSource[i];
                        depth.Clear();
                    }
                }
            }
            else
            {
                bindingSource.Clear();
            }
        }

        public void ClearQueue()
        {
            lock (marketDepthQueue)
            {
                marketDepthQueue.Clear();
            }
        }

        /// <summary>
        /// Tears down in order: the binder, then the rows, then the timer's handler and running
        /// state. Any exception goes to HandleError instead of escaping the Unloaded handler.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected void Dispose(bool disposing)
        {
            try
            {
                if (binder != null)
                {
                    binder.Dispose();
                }
                bindingSource.Clear();
                bindingSource.Dispose();
                if (timer != null)
                {
                    timer.Tick -= Timer_Tick;
                    timer.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        /// <summary>
        /// Empties the list, and with TimerBasedUpdate on adds five blank notifiers for
        /// CurrentSymbol that Timer_Tick and Clear then reuse; it then binds the grid to the list
        /// and sets up columns.
        /// </summary>
        public void Initialize()
        {
            base.Initialize();
            bindingSource.Clear();
            if (TimerBasedUpdate)
            {
                if (bindingSource.Count == 0)
                {
                    for (int i = 0; i < MaximumMarketDepthCount; i++)
                    {
                        MarketDepthNotifier entry = new MarketDepthNotifier(CurrentSymbol);
                        bindingSource.Add(entry);
                        canInitializeColumns = true;
                    }
                }
            }
            gridControl.ItemsSource = bindingSource;
            InitializeExpressions();
        }

        /// <summary>
        /// Becomes true once the list has a row, and gates InitializeExpressions.
        /// </summary>
        private bool canInitializeColumns = false;

        /// <summary>
        /// With no rows it marks the columns as uninitialized and stops; otherwise it calls
        /// HideHiddenProperties for BindingType.
        /// </summary>
        protected virtual void InitializeExpressions()
        {
            if (!canInitializeColumns)
            {
                columnsInitialized = false;
                return;
            }
            HideHiddenProperties(this.BindingType);
        }

        #region ISerializable

        /// <summary>
        /// Returns a new ComponentSerializationInfo with nothing set on it.
        /// </summary>
        public ComponentSerializationInfo GetSerializationData()
        {
            ComponentSerializationInfo serInfo = new ComponentSerializationInfo();

            return serInfo;
        }

        #endregion ISerializable

        #region IControl

        public FrameworkElement Control
        {
            get { return this; }
        }

        #endregion IControl

        /// <summary>
        /// The body is empty, so exceptions routed here from Timer_Tick and Dispose go no further
        /// once the failing step has stopped.
        /// </summary>
        private void HandleError(Exception ex)
        {
        }
    }
}
