/*
 * Drives a tick chart of live prices. Setting Symbol requests history, and the answer is posted to
 * the synchronizer, where InitializeChartHeader and InitializeChartFooter refill ChartDataSource
 * with at most maxNoOfPoints bars and UpdateLastBar puts the latest bar in Bars. Live bars arrive
 * through BarUpdate and are cloned into priceQueue. A one-second DispatcherTimer drains that queue
 * into ChartDataSource and trims it to the same window. When RangeOptions.OverrideYRange is set,
 * the timer also raises RangeUpdated with a padded price range. dateSequence holds the timestamps
 * of the plotted points in the same order, so a colliding timestamp can be shifted until it is
 * unique.
 */
using MelnoNor.Trading.Binders;
using MelnoNor.Trading.Chart;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.ComponentModel.AsyncOperations;
using MelnoNor.Trading.Components.Chart;
using MelnoNor.Trading.Components.WPF.Common;
using MelnoNor.Trading.Errors;
using MelnoNor.Trading.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using System.Threading;
using System.Threading.Tasks;

namespace MelnoNor.Trading.Components.WPF.Chart
{
    public class DxBidAskChartViewModel : INotifyPropertyChanged, IFinancialChart, IChartItemDataSubscriber, IDataSubscriber, IChartItem, ISynchronizationProvider, IBinderProvider
    {
        /// <summary>
        /// Called by timer_Tick after a drain of queued bars, but only when OverrideYRange is set
        /// and points exist. It carries the open/close range of the plotted points, widened by
        /// RangeOptions.MaxPercentage.
        /// </summary>
        public EventHandler<ChartRangeEventArgs> RangeUpdated;
        /// <summary>
        /// Created once in InitializeViewModel. Its Tick handler is the only code that moves queued
        /// live bars into the chart.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// Wraps the dispatcher passed to the constructor and is exposed through Invoker.
        /// </summary>
        private readonly ISynchronizeInvoke invoker;
        private DateTime lastTimeStamp;

        // *** Binder ***

        private PropertyChangedEventHandler _PropertyChangedHandlers;
        private IBinder _Binder;

        private SolidColorBrush bidLineBrush = new SolidColorBrush(Color.FromArgb(255, 255, 96, 96));
        private SolidColorBrush askLineBrush = new SolidColorBrush(Color.FromArgb(255, 0, 96, 255));

        /// <summary>
        /// Buffer between BarUpdate, which enqueues clones, and timer_Tick, which drains it.
        /// InitializeChartFooter empties it, so bars queued before a history load are dropped.
        /// </summary>
        private Queue<BarData> priceQueue = new Queue<BarData>();

        /// <summary>
        /// Points bound to the chart. They stay index-aligned with dateSequence and are capped at
        /// maxNoOfPoints after each load or tick.
        /// </summary>
        private ObservableCollection<BarData> chartDataSource = new ObservableCollection<BarData>();

        /// <summary>
        /// Timestamps of the points in chartDataSource, in the same order. Contains is searched on
        /// it to make each new timestamp unique, and it is trimmed together with chartDataSource.
        /// </summary>
        private List<DateTime> dateSequence = new List<DateTime>();
        /// <summary>
        /// Holds only the last bar of the latest history answer (see UpdateLastBar).
        /// </summary>
        private List<BarData> barsCollection = new List<BarData>();

        /// <summary>
        /// Sent in each history request; BarUpdate rejects bars of any other size.
        /// </summary>
        private int barSize = 1;

        private readonly List<BarCache> cachedBars = new List<BarCache>();

        private readonly AsyncOperation asyncOp = AsyncHelper.CreateOperation();

        /// <summary>
        /// Set by ChartLoadComplete to the outcome of the most recent load.
        /// </summary>
        private bool chartLoaded = false;

        #region Constructor

        /// <summary>
        /// Throws ArgumentNullException for a null dispatcher. The DispatcherTimer created by
        /// InitializeViewModel binds to the dispatcher of the thread running this constructor,
        /// which may differ from the one passed in.
        /// </summary>
        public DxBidAskChartViewModel(System.Windows.Threading.Dispatcher dispatcher)
        {
            if (dispatcher == null)
                throw new ArgumentNullException("dispatcher");

            invoker = new WpfSynchronizeInvoke(dispatcher);

            InitializeViewModel();
        }

        #endregion


        #region Properties

        public int BarSize
        {
            get { return barSize; }
            set { barSize = value; }
        }


        private string symbol = String.Empty;
        public string Symbol
        {
            get { return symbol; }
            set
            {
                // Every assignment, even of the same value, starts a new history load that reports
                // to ChartLoadComplete.
                symbol = value;
                LoadRealTimeChartAsync(ChartLoadComplete);
            }
        }

        /// <summary>
        /// Always Tick, and sets are ignored. As a result BarUpdate accepts only tick bars, and
        /// history is always requested as ticks.
        /// </summary>
        public Periodicity Interval
        {
            get { return Periodicity.Tick; }
            set { }
        }

        public List<BarData> Bars
        {
            get { return barsCollection; }
        }

        public DateTime LastTimeStamp
        {
            get { return lastTimeStamp; }
            set { lastTimeStamp = value; }
        }

        /// <summary>
        /// Number of bars asked for in each history request.
        /// </summary>
        private int noOfBars = 100;

        /// <summary>
        /// Window size: chartDataSource and dateSequence are trimmed to this many points, oldest
        /// first.
        /// </summary>
        private int maxNoOfPoints = 30;
        /// <summary>
        /// When false, BarUpdate ignores every incoming bar.
        /// </summary>
        private bool realtimeUpdates = true;

        private readonly DxChartRangeOptions rangeOptions = new DxChartRangeOptions();
        public DxChartRangeOptions RangeOptions
        {
            get { return rangeOptions; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Virtual so a subclass can supply other constants. The history service and synchronizer
        /// are read through it on every use.
        /// </summary>
        protected virtual ApplicationConstantsBase Constants
        {
            get { return ApplicationConstantsBase.Current; }
        }

        private void InitializeViewModel()
        {
            try
            {
                // The null check keeps a second call from creating another timer. The timer is
                // enabled at once and ticks every 1000 ms.
                if (timer == null)
                {
                    timer = new DispatcherTimer();
                    timer.Interval = TimeSpan.FromMilliseconds(1000);
                    timer.IsEnabled = true;
                    timer.Tick += timer_Tick;
                }
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        /// <summary>
        /// Stops the timer once the chart is no longer shown, so the dispatcher drops it and this
        /// view model.
        /// </summary>
        public void Dispose()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Tick -= timer_Tick;
            }
        }


        void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                DateTime dt = DateTime.MinValue;
                BarData last = null;

                // A tick with an empty queue does nothing at all, not even raising RangeUpdated.
                if (priceQueue.Count > 0)
                {
                    // x is shared across the whole drain, so the shift grows with each collision
                    // in this batch. It is reset to 0 only once it reaches 1000.
                    int x = 0;
                    while (priceQueue.Count > 0)
                    {
                        BarData tb = priceQueue.Dequeue();
                        // Bars with IsNewBar false are dequeued and discarded.
                        if (tb.IsNewBar)
                        {
                            // Skips a bar that repeats the previous accepted bar's open and close
                            // when the Seconds component of their time difference is 0, for
                            // instance two equal ticks half a second apart.
                            if (last != null && (last.OpenPrice == tb.OpenPrice) && last.ClosePrice == tb.ClosePrice && last.TradeDate.Subtract(tb.TradeDate).Seconds == 0)
                            {
                                continue;
                            }

                            last = tb;

                            dt = tb.TradeDate;

                            // Moves a taken timestamp forward until it is free. Starting with x at
                            // 0, a clash at T moves the time to T+100 ms (x=100), and a second
                            // clash moves it to T+300 ms (x=200).
                            while (dateSequence.Contains(dt))
                            {
                                dt = dt.AddMilliseconds(x += 100);
                            }

                            if (x >= 1000) x = 0;

                            // Overwrites the bar's own TradeDate with the unique time, so the
                            // chart's x-values match dateSequence.
                            tb.TradeDate = dt;

                            dateSequence.Add(dt);

                            chartDataSource.Add(tb);
                        }
                    }

                    int noOfPoints;
                    int idx;

                    if (chartDataSource.Count > 0)
                    {
                        noOfPoints = chartDataSource.Count;
                        if (noOfPoints > maxNoOfPoints)
                        {
                            // Removes the same number of oldest entries from both lists. With 35
                            // points and a window of 30, RangeRemove drops 5 timestamps and the
                            // loop runs idx 4 down to 0, removing 5 points from the front.
                            dateSequence.RemoveRange(0, noOfPoints - maxNoOfPoints);

                            for (idx = noOfPoints - maxNoOfPoints - 1; idx >= 0; idx--)
                            {
                                chartDataSource.RemoveAt(0);
                            }
                        }
                    }

                    if (this.rangeOptions.OverrideYRange)
                    {
                        if (chartDataSource.Count > 0)
                        {
                            // The range spans the open and close prices of every plotted point.
                            double max = Math.Max(chartDataSource.Max(bar => bar.OpenPrice), chartDataSource.Max(bar => bar.ClosePrice));
                            double min = Math.Min(chartDataSource.Min(bar => bar.OpenPrice), chartDataSource.Min(bar => bar.ClosePrice));
                            double range = max - min;

                            // Pads both ends. Max 1.2050, min 1.2000 and MaxPercentage 10 give
                            // range 0.0050 and extra 0.0005, so the result is 1.1995 to 1.2055.
                            // Flat prices give range 0 and no padding.
                            double extra = (range * rangeOptions.MaxPercentage) / 100.0;

                            max += extra;
                            min = min - extra;

                            var e1 = new ChartRangeEventArgs() { MinValue = min, MaxValue = max };

                            if (RangeUpdated != null)
                            {
                                RangeUpdated(this, e1);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is reported and this tick ends, but the timer keeps running.
                HandleError(ex);
            }
        }

        /// <summary>
        /// Empties the plotted points and their timestamps ahead of InitializeChartFooter, and
        /// always returns true.
        /// </summary>
        private bool InitializeChartHeader()
        {
            chartDataSource.Clear();
            dateSequence.Clear();
            return true;
        }

        /// <summary>
        /// Requests noOfBars of history for the symbol with '/' removed. If the request faults or
        /// is cancelled, afterChartLoaded is called with false.
        /// </summary>
        public void LoadRealTimeChartAsync(Action<bool> afterChartLoaded)
        {
            // The request carries this view model, Interval (always Tick), barSize and noOfBars.
            HistoryDataInfo historyData = new HistoryDataInfo(symbol.Replace("/", string.Empty), this, Interval, barSize, noOfBars);

            // The continuation itself does not touch the chart collections; that work is posted to
            // Constants.Synchronizer below.
            Constants.ChartHistoryService.GetHistoryDataAsync(historyData).ContinueWith(antecedent =>
                {
                    if (antecedent.IsFaulted || antecedent.IsCanceled)
                    {
                        if (antecedent.Exception != null)
                            HandleError(antecedent.Exception);
                        // Failure is reported back through asyncOp, not through the synchronizer
                        // used on success.
                        asyncOp.Post(delegate { afterChartLoaded(false); });
                        return;
                    }
                    HistoryRequestAnswer answer = antecedent.Result;
                    // An answer with fewer than three bars counts as a failed load and leaves the
                    // current chart as it is.
                    if (answer.Data.Count < 3)
                    {
                        asyncOp.Post(delegate
                            {
                                afterChartLoaded(false);
                            });

                        return;
                    }

                    // Rebuilds the chart on the synchronizer's context. An exception there is
                    // reported, and afterChartLoaded receives false.
                    SendOrPostCallback x = new SendOrPostCallback(y =>
                     {
                         try
                         {
                             InitializeChartHeader();
                             InitializeChartFooter(answer.Data);
                             UpdateLastBar(answer.Last);
                             afterChartLoaded(true);
                         }
                         catch (Exception ex)
                         {
                             HandleError(ex);
                             afterChartLoaded(false);
                         }
                     });

                    Constants.Synchronizer.Post(x);
                });
        }

        /// <summary>
        /// Replaces the content of Bars with the single last bar. A null bar leaves Bars unchanged.
        /// </summary>
        private void UpdateLastBar(BarData lastBar)
        {
            if (lastBar != null)
            {
                if (barsCollection != null)
                {
                    barsCollection.Clear();
                    barsCollection.Add(lastBar);
                }
            }
        }

        /// <summary>
        /// Callback for loads started by Symbol; it records the outcome in chartLoaded.
        /// </summary>
        public void ChartLoadComplete(bool loaded)
        {
            chartLoaded = loaded;
            string message = string.Empty;
            if (loaded)
            {
                message = "Chart Loaded";
            }
            else
            {
                message = "Chart not Loaded";
            }

            try
            {

            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        public void BarUpdate(string symbol, Periodicity barType, int barSize, BarData bar)
        {
            if (!realtimeUpdates) return;

            // Rejects a bar when its size or its type differs from this chart's. Both must match
            // for the bar to be queued.
            if (bar == null || (barSize != this.barSize || barType != this.Interval))
            {
                return;
            }

            // Stores bar.Clone() cast to BarData. timer_Tick later rewrites the TradeDate of this
            // copy, and the bar appears no sooner than the next timer tick.
            priceQueue.Enqueue(bar.Clone() as BarData);
        }


        /// <summary>
        /// Rebuilds the plotted points from history, using the same duplicate skip and timestamp
        /// shifting as timer_Tick, but on whole-second times and with x reset for each bar.
        /// </summary>
        private void InitializeChartFooter(IEnumerable<BarData> bars)
        {
            try
            {
                chartDataSource.Clear();
                dateSequence.Clear();
                priceQueue.Clear();

                DateTime dt = DateTime.MinValue;
                BarData last = null;

                List<BarData> barsCache = new List<BarData>();

                int x;

                foreach (var tick in bars)
                {
                    // An exception on one bar is reported, and the loop continues with the next
                    // bar.
                    try
                    {
                        if (last != null && (last.OpenPrice == tick.OpenPrice) && last.ClosePrice == tick.ClosePrice && last.TradeDate.Subtract(tick.TradeDate).Seconds == 0)
                        {
                            continue;
                        }

                        last = tick;

                        dt = tick.TradeDate;

                        // Drops the milliseconds before the collision check, so 12:00:00.750
                        // becomes 12:00:00.000.
                        dt = dt.AddMilliseconds(-tick.TradeDate.Millisecond);

                        // Unlike timer_Tick, x starts at 0 for each bar, so successive shifts land
                        // at +100, +300, +600 ms and so on from the whole second.
                        x = 0;
                        while (dateSequence.Contains(dt))
                        {
                            dt = dt.AddMilliseconds(x += 100);
                        }

                        if (x >= 1000) x = 0;

                        // Keeps the cache near the window while scanning, removing the oldest bar
                        // and timestamp together. The list can still reach maxNoOfPoints + 1 (31
                        // with a window of 30), and the trim below removes the extra entry.
                        if (barsCache.Count > maxNoOfPoints)
                        {
                            barsCache.RemoveAt(0);
                            dateSequence.RemoveAt(0);
                        }

                        // The incoming bar objects themselves receive the adjusted TradeDate.
                        tick.TradeDate = dt;

                        dateSequence.Add(dt);

                        barsCache.Add(tick);
                    }
                    catch (Exception ex)
                    {
                        HandleError(ex);
                    }
                }

                if (barsCache.Count > 0)
                {
                    int count = barsCache.Count;
                    if (count > maxNoOfPoints)
                    {
                        barsCache.RemoveRange(0, count - maxNoOfPoints);
                        dateSequence.RemoveRange(0, count - maxNoOfPoints);
                    }
                }

                // Points are added one at a time to the existing collection, so it raises one
                // change notification per point.
                foreach (var tick in barsCache)
                {
                    chartDataSource.Add(tick);
                }
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        /// <summary>
        /// Runs the same rebuild without a history request, and likewise clears priceQueue.
        /// </summary>
        public void LoadHistoricData(IEnumerable<BarData> bars)
        {
            InitializeChartFooter(bars);
        }

        #endregion

        #region Interface Implementation

        public ISynchronizeInvoke Invoker
        {
            get { return invoker; }
        }

        /// <summary>
        /// Returns the application-wide synchronizer, not the dispatcher given to the constructor.
        /// </summary>
        public SynchronizationContext Synchronizer
        {
            get { return Constants.Synchronizer; }
        }

        IEnumerable<IFinancialChart> IFinancialChart.Overlays
        {
            get { return Enumerable.Empty<IFinancialChart>(); }
        }
        #endregion

        IDataSubscriber IChartItem.Subscriber
        {
            get { return this; }
        }

        #region IControlHandleCreated Members

        public bool IsHandleCreated
        {
            get { return true; }
        }

        public SolidColorBrush BidLineBrush
        {
            get { return bidLineBrush; }
            set { bidLineBrush = value; }
        }
        public SolidColorBrush AskLineBrush
        {
            get { return askLineBrush; }
            set { askLineBrush = value; }
        }
        #endregion


        /// <summary>
        /// timer_Tick and the loaders work on whichever collection is set here.
        /// </summary>
        public ObservableCollection<BarData> ChartDataSource
        {
            get { return chartDataSource; }
            set { chartDataSource = value; }
        }

        #region Error Handling
        /// <summary>Reports the error to the trace log, named by this class.</summary>
        public void HandleError(Exception ex)
        {
            new ErrorNotifier(GetType()).HandleError("Chart", ex);
        }

        #endregion



        /// <summary>
        /// Adds and removes handlers with a compare-exchange loop. It combines against a snapshot
        /// and retries if another thread changed _PropertyChangedHandlers in between, so no lock is
        /// needed.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler = _PropertyChangedHandlers;
                System.ComponentModel.PropertyChangedEventHandler a;
                do
                {
                    a = PropertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler b = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(a, value);
                    PropertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChangedHandlers, b, a);
                } while ((object)PropertyChangedHandler != a);
            }

            remove
            {
                System.ComponentModel.PropertyChangedEventHandler PropertyChangedHandler = _PropertyChangedHandlers;
                System.ComponentModel.PropertyChangedEventHandler a;
                do
                {
                    a = PropertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler b = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(a, value);
                    PropertyChangedHandler = System.Threading.Interlocked.CompareExchange(ref _PropertyChangedHandlers, b, a);
                } while ((object)PropertyChangedHandler != a);
            }
        }

        private void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (_PropertyChangedHandlers != null)
                _PropertyChangedHandlers(this, e);
        }



        public IBinder Binder { get => _Binder; set => _Binder = value; }
    }

    /// <summary>
    /// Carries the padded minimum and maximum price that timer_Tick sends through RangeUpdated.
    /// </summary>
    public class ChartRangeEventArgs : EventArgs
    {
        private double _MinValue;
        public double MinValue { get => _MinValue; set => _MinValue = value; }

        private double _MaxValue;
        public double MaxValue { get => _MaxValue; set => _MaxValue = value; }
    }
}
