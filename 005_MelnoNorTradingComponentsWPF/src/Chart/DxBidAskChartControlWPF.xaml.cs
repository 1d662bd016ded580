/*
 * Shows bid and ask prices as two line series bound to one shared collection of BarData points:
 * the bid line plots OpenPrice and the ask line plots ClosePrice, both against TradeDate on a
 * qualitative argument axis. Live bars go into a queue through BarUpdate, and a one-second
 * DispatcherTimer drains it. On each tick it drops bars that are not new or that repeat the
 * previous one, shifts clashing timestamps so every argument is distinct, and trims the chart to
 * maxNoOfPoints. LoadRealTimeChartAsync fills the chart either from saved serialization info or
 * from the history service, posting the history result to Constants.Synchronizer.
 * GetSerializationData captures the current points so the info constructor can restore them later.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using MelnoNor.Trading.Binders;
using MelnoNor.Trading.Chart;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.ComponentModel.AsyncOperations;
using MelnoNor.Trading.Components.Chart;
using MelnoNor.Trading.Components.WPF.Common;
using MelnoNor.Trading.Errors;
using MelnoNor.Trading.Extensions;
using DevExpress.Xpf.Charts;

namespace MelnoNor.Trading.Components.WPF.Chart
{
    /// <summary>
    /// Interaction logic for DxBidAskChartControlWPF.xaml
    /// </summary>
    public partial class DxBidAskChartControlWPF : TradingUserControlWPF, IBidAskChartControl, IFinancialChart, IChartItemDataSubscriber, IDataSubscriber, IChartItem, ISynchronizationProvider, IBinderProvider
    {
        /// <summary>
        /// Created once in InitializeChart; the Unloaded handler uses its presence as the signal to
        /// detach and unbind.
        /// </summary>
        private DispatcherTimer timer;
        private Series seriesBid;
        private Series seriesAsk;
        private DateTime lastTimeStamp;
        protected IBinder binder;

        private SolidColorBrush bidLineBrush = new SolidColorBrush(Color.FromArgb(255, 255, 96, 96));
        private SolidColorBrush askLineBrush = new SolidColorBrush(Color.FromArgb(255, 0, 96, 255));
        /// <summary>
        /// Filled by BarUpdate and emptied by timer_Tick; InitializeChartFooter discards anything
        /// still pending.
        /// </summary>
        private Queue<BarData> priceQueue = new Queue<BarData>();
        /// <summary>
        /// The single DataSource for both series, so each point carries both the bid value
        /// (OpenPrice) and the ask value (ClosePrice).
        /// </summary>
        private ObservableCollection<BarData> chartDataSource = new ObservableCollection<BarData>();
        /// <summary>
        /// Holds the TradeDate of each plotted point in the same order as chartDataSource, so
        /// trimming from the front of both keeps them aligned; lookups here keep arguments unique
        /// on the qualitative axis.
        /// </summary>
        private List<DateTime> dateSequence = new List<DateTime>();
        /// <summary>
        /// UpdateLastBar replaces its contents with the single last bar from a history answer.
        /// </summary>
        private List<BarData> barsCollection = new List<BarData>();
        private int barSize = 1;
        private AsyncOperation asyncOp = AsyncHelper.CreateOperation();
        private bool chartLoaded = false;
        private string symbol = string.Empty;
        /// <summary>
        /// Set only by the second constructor and consumed once by LoadRealTimeChartAsync.
        /// </summary>
        private ChartWPFSerializationInfo deserializedInfo = null;
        private int noOfBars = 150;
        private int maxNoOfPoints = 50;
        /// <summary>
        /// When false, BarUpdate ignores incoming bars.
        /// </summary>
        private bool realtimeUpdates = true;
        private DxChartRangeOptions rangeOptions = new DxChartRangeOptions();

        public DxBidAskChartControlWPF()
        {
            InitializeComponent();
            InitializeChart();

            Unloaded += DxBidAskChartControlWPF_Unloaded;
        }

        public DxBidAskChartControlWPF(ChartWPFSerializationInfo info)
            : this()
        {
            deserializedInfo = info;
        }

        /// <summary>
        /// Binder must be assigned before the control unloads, because it is unbound whenever the
        /// timer exists.
        /// </summary>
        private void DxBidAskChartControlWPF_Unloaded(object sender, RoutedEventArgs e)
        {
            if (timer != null)
            {
                timer.Tick -= timer_Tick;
                binder.UnBind();
            }
        }

        public int BarSize
        {
            get { return barSize; }
            set { barSize = value; }
        }

        public string Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }

        /// <summary>
        /// True only when info is present, holds data and has not been disposed.
        /// </summary>
        public bool IsDeserialized
        {
            get { return deserializedInfo != null && deserializedInfo.Data != null && !deserializedInfo.IsDisposed; }
        }

        /// <summary>
        /// Always reports Tick and discards any assigned value, so BarUpdate accepts only tick
        /// bars.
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

        public DxChartRangeOptions RangeOptions
        {
            get { return rangeOptions; }
        }

        public override TradingComponent ComponentType
        {
            get { return TradingComponent.BidAskChart; }
        }

        public ISynchronizeInvoke Invoker
        {
            // Builds a new wrapper around this control's Dispatcher on every read.
            get { return new WpfSynchronizeInvoke(this.Dispatcher); }
        }

        public SynchronizationContext Synchronizer
        {
            get { return Constants.Synchronizer; }
        }

        IEnumerable<IFinancialChart> IFinancialChart.Overlays
        {
            get { return Enumerable.Empty<IFinancialChart>(); }
        }

        IDataSubscriber IChartItem.Subscriber
        {
            get { return this; }
        }

        public bool IsHandleCreated
        {
            get { return true; }
        }

        public FrameworkElement Control
        {
            get { return this; }
        }

        public IBinder Binder
        {
            get { return binder; }
            set { binder = value; }
        }

        private void InitializeChart()
        {
            // Member names come from PropertyUtils applied to lambdas over a dummy BarData. The
            // qualitative scale treats each distinct TradeDate as its own category, which is why
            // timestamps are kept unique elsewhere. The timer starts at once, before any data is
            // loaded.
            try
            {
                seriesBid = LineSeriesBid;
                seriesAsk = LineSeriesAsk;
                LineSeriesBid.Brush = bidLineBrush;
                LineSeriesAsk.Brush = askLineBrush;

                BarData dummy = DummyInstances.BarData;

                ChartWPF.AllowDrop = false;
                ChartWPF.CrosshairEnabled = false;
                ChartWPF.DataSource = chartDataSource;

                seriesBid.ArgumentScaleType = DevExpress.Xpf.Charts.ScaleType.Qualitative;
                seriesBid.ArgumentDataMember = PropertyUtils.GetPropertyName<BarData>(dummy, x => x.TradeDate);
                seriesBid.ValueDataMember = PropertyUtils.GetPropertyName<BarData>(dummy, x => x.OpenPrice);

                seriesAsk.ArgumentScaleType = DevExpress.Xpf.Charts.ScaleType.Qualitative;
                seriesAsk.ArgumentDataMember = PropertyUtils.GetPropertyName<BarData>(dummy, x => x.TradeDate);
                seriesAsk.ValueDataMember = PropertyUtils.GetPropertyName<BarData>(dummy, x => x.ClosePrice);

                if (timer == null)
                {
                    timer = new DispatcherTimer();
                    timer.Interval = TimeSpan.FromMilliseconds(1000);
                    timer.IsEnabled = true;
                    timer.Tick += timer_Tick;
                }

                var diagram = (XYDiagram2D)ChartWPF.Diagram;
                diagram.AxisX.Visible = false;
                diagram.AxisY.Visible = false;
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Exits silently if the series were not set up.
                if (seriesBid == null || seriesAsk == null)
                    return;

                DateTime tradeDate = DateTime.MinValue;
                BarData lastBar = null;

                if (priceQueue.Count > 0)
                {
                    int offset = 0;
                    while (priceQueue.Count > 0)
                    {
                        BarData bar = priceQueue.Dequeue();
                        // Bars not flagged as new are skipped.
                        if (!bar.IsNewBar)
                            continue;

                        // Compares only with the previous bar accepted in this tick, not with
                        // points already plotted, because lastBar starts as null on each tick.
                        bool isDuplicate = lastBar != null
                            && lastBar.OpenPrice == bar.OpenPrice
                            && lastBar.ClosePrice == bar.ClosePrice
                            && lastBar.TradeDate.Subtract(bar.TradeDate).Seconds == 0;
                        if (isDuplicate)
                            continue;

                        lastBar = bar;
                        tradeDate = bar.TradeDate;
                        // Shifts a clashing timestamp by a growing offset. For example, if
                        // 10:00:00.000 is already plotted, offset becomes 100 and the date becomes
                        // 10:00:00.100. If that is also taken, offset becomes 200 and the date
                        // becomes 10:00:00.300.
                        while (dateSequence.Contains(tradeDate))
                        {
                            offset += 100;
                            tradeDate = tradeDate.AddMilliseconds(offset);
                        }
                        // The offset carries over to later bars in the same tick and is reset only
                        // after it reaches 1000.
                        if (offset >= 1000)
                            offset = 0;

                        // The adjusted time is written into the dequeued bar itself, so the stored
                        // point and dateSequence agree.
                        bar.TradeDate = tradeDate;
                        dateSequence.Add(tradeDate);
                        chartDataSource.Add(bar);
                    }

                    if (chartDataSource.Count > 0)
                    {
                        int count = chartDataSource.Count;
                        // Removes the oldest points from both lists so that at most maxNoOfPoints
                        // remain.
                        if (count > maxNoOfPoints)
                        {
                            int excess = count - maxNoOfPoints;
                            dateSequence.RemoveRange(0, excess);
                            for (int i = 0; i < excess; i++)
                            {
                                chartDataSource.RemoveAt(0);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        /// <summary>
        /// Clears both lists and always returns true.
        /// </summary>
        private bool InitializeChartHeader()
        {
            chartDataSource.Clear();
            dateSequence.Clear();
            return true;
        }

        public void LoadRealTimeChartAsync(Action<bool> afterChartLoaded)
        {
            // The restore path runs synchronously on the caller's thread; only the history path
            // reports through afterChartLoaded.
            if (IsDeserialized)
            {
                try
                {
                    dateSequence.Clear();
                    chartDataSource.Clear();
                    foreach (BarData bar in deserializedInfo.GetBarData())
                    {
                        chartDataSource.Add(bar);
                    }
                    ChartWPF.DataSource = chartDataSource;
                    symbol = deserializedInfo.ItemCode;
                    Interval = deserializedInfo.Interval;
                }
                finally
                {
                    // Clearing the info in finally means that any later call goes to the history
                    // service, even if the restore threw.
                    deserializedInfo = null;
                }
            }
            else
            {
                // Slashes are removed from the symbol, so "EUR/USD" is requested as "EURUSD".
                var historyInfo = new HistoryDataInfo(symbol.Replace("/", string.Empty), this, Interval, barSize, noOfBars);
                // If the request faults or is cancelled, afterChartLoaded is called with false.
                Constants.ChartHistoryService.GetHistoryDataAsync(historyInfo).ContinueWith(antecedent =>
                {
                    if (antecedent.IsFaulted || antecedent.IsCanceled)
                    {
                        // A faulted task's exception goes to HandleError before the false result
                        // is posted through asyncOp.
                        if (antecedent.Exception != null)
                            HandleError(antecedent.Exception);
                        AsyncHelper.Post(asyncOp, () => afterChartLoaded(false));
                        return;
                    }
                    HistoryRequestAnswer answer = antecedent.Result;
                    // An answer with fewer than three bars is treated as a failed load.
                    if (answer.Data.Count < 3)
                    {
                        AsyncHelper.Post(asyncOp, () => afterChartLoaded(false));
                    }
                    else
                    {
                        // Runs on Constants.Synchronizer in a fixed order: clear, load points,
                        // record the last bar, then report true. Any exception reports false
                        // instead.
                        SendOrPostCallback callback = state =>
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
                        };
                        SynchronizationContextEx.Post(Constants.Synchronizer, callback);
                    }
                });
            }
        }

        private void UpdateLastBar(BarData lastBar)
        {
            // A null last bar leaves Bars unchanged.
            if (lastBar != null && barsCollection != null)
            {
                barsCollection.Clear();
                barsCollection.Add(lastBar);
            }
        }

        public void ChartLoadComplete(bool loaded)
        {
            chartLoaded = loaded;
        }

        public void BarUpdate(string symbol, Periodicity barType, int barSize, BarData bar)
        {
            if (!realtimeUpdates)
                return;

            // Bars for another bar size or interval are ignored.
            if (bar == null || barSize != this.barSize || barType != Interval)
                return;

            // The result of Clone is queued instead of the caller's instance, because timer_Tick
            // later rewrites TradeDate on whatever it dequeues.
            priceQueue.Enqueue(bar.Clone() as BarData);
        }

        /// <summary>
        /// Rebuilds the chart from a full set of bars, dropping queued live bars. For each bar it
        /// drops an exact repeat of the previous accepted one, truncates the time to whole seconds
        /// (10:00:00.750 becomes 10:00:00.000), and shifts it by +100 ms steps if that second is
        /// already used. The time is written back into the bar.
        /// </summary>
        private void InitializeChartFooter(IEnumerable<BarData> bars)
        {
            try
            {
                chartDataSource.Clear();
                dateSequence.Clear();
                priceQueue.Clear();

                DateTime tradeDate = DateTime.MinValue;
                BarData lastBar = null;
                var points = new List<BarData>();

                foreach (BarData bar in bars)
                {
                    try
                    {
                        bool isDuplicate = lastBar != null
                            && lastBar.OpenPrice == bar.OpenPrice
                            && lastBar.ClosePrice == bar.ClosePrice
                            && lastBar.TradeDate.Subtract(bar.TradeDate).Seconds == 0;
                        if (isDuplicate)
                            continue;

                        lastBar = bar;
                        tradeDate = bar.TradeDate.AddMilliseconds(-bar.TradeDate.Millisecond);

                        // Unlike timer_Tick, the offset restarts at zero for each bar.
                        int offset = 0;
                        while (dateSequence.Contains(tradeDate))
                        {
                            offset += 100;
                            tradeDate = tradeDate.AddMilliseconds(offset);
                        }

                        // Trimming before each add holds the list at maxNoOfPoints + 1 at most (51
                        // with the default of 50). The check after the loop trims it to 50.
                        if (points.Count > maxNoOfPoints)
                        {
                            points.RemoveAt(0);
                            dateSequence.RemoveAt(0);
                        }

                        bar.TradeDate = tradeDate;
                        dateSequence.Add(tradeDate);
                        points.Add(bar);
                    }
                    catch (Exception ex)
                    {
                        // A failing bar is reported and skipped; the rest still load.
                        HandleError(ex);
                    }
                }

                if (points.Count > 0)
                {
                    int count = points.Count;
                    if (count > maxNoOfPoints)
                    {
                        points.RemoveRange(0, count - maxNoOfPoints);
                        dateSequence.RemoveRange(0, count - maxNoOfPoints);
                    }
                }

                // The collection is refilled while detached from the chart and then reattached.
                ChartWPF.DataSource = null;
                foreach (BarData point in points)
                {
                    chartDataSource.Add(point);
                }
                ChartWPF.DataSource = chartDataSource;
            }
            catch (Exception ex)
            {
                HandleError(ex);
            }
        }

        public void LoadHistoricData(IEnumerable<BarData> bars)
        {
            // Loads through the same path as the history answer, so existing points and queued
            // bars are replaced.
            InitializeChartFooter(bars);
        }

        protected ChartWPFSerializationInfo CreateSerializationInfo()
        {
            return new ChartWPFSerializationInfo();
        }

        public ChartWPFSerializationInfo GetSerializationData()
        {
            ChartWPFSerializationInfo info = CreateSerializationInfo();
            if (info != null)
            {
                // Snapshots the bound points into a new list; data is null if the DataSource is
                // not a BarData sequence.
                var data = ChartWPF.DataSource as IEnumerable<BarData>;
                info.SetBarData(data != null ? new List<BarData>(data) : null);
                info.BarSize = barSize;
                info.ItemCode = symbol;
                info.Interval = Interval;
            }
            return info;
        }

        /// <summary>Reports the error to the trace log, named by this class.</summary>
        public void HandleError(Exception ex)
        {
            new ErrorNotifier(GetType()).HandleError("Chart", ex);
        }
    }
}
