using System;
using System.ComponentModel;
using MelnoNor.Trading.FinancialCalculators;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using FCOscillators = MelnoNor.Trading.FinancialCalculators.Oscillators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Drawn in its own pane, with three outputs filled by one calculator call: the MACD line, a
    /// dashed signal line and a histogram.
    /// </summary>
    [Indicator("MACD", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class MACD : AlgoIndicator
    {

        private int _longPeriod;
        private int _shortPeriod;
        private int _signalPeriod;
        private IIndicatorDataSeries _mACDSeries;
        private IIndicatorDataSeries _signalSeries;
        private IIndicatorDataSeries _histogramSeries;
        private MACDInfo _calculationInfo;


        /// <summary>
        /// Initializes a new instance of the <see cref="MACD"/> class.
        /// </summary>
        public MACD()
        {
            this.CalculationInfo = new MACDInfo();
        }


        /// <summary>
        /// Gets or sets the long period.
        /// </summary>
        /// <value>The long period.</value>
        [InputParameter("LongPeriod", DefaultValue = 26)]
        public int LongPeriod
        {
            get { return _longPeriod; }
            set { _longPeriod = value; }
        }


        /// <summary>
        /// Gets or sets the short period.
        /// </summary>
        /// <value>The short period.</value>
        [InputParameter("ShortPeriod", DefaultValue = 12)]
        public int ShortPeriod
        {
            get { return _shortPeriod; }
            set { _shortPeriod = value; }
        }


        /// <summary>
        /// Gets or sets the signal period.
        /// </summary>
        /// <value>The signal period.</value>
        [InputParameter("SignalPeriod", DefaultValue = 9)]
        public int SignalPeriod
        {
            get { return _signalPeriod; }
            set { _signalPeriod = value; }
        }


        /// <summary>
        /// Gets or sets the MACD series.
        /// </summary>
        /// <value>The MACD series.</value>
        [OutputParameter("MACDSeries", Color = "Blue", Thickness = 1 )]
        public IIndicatorDataSeries MACDSeries
        {
            get { return _mACDSeries; }
            set { _mACDSeries = value; }
        }


        /// <summary>
        /// Gets or sets the signal series.
        /// </summary>
        /// <value>The signal series.</value>
        [OutputParameter("SignalSeries", Color = "Red", Thickness = 1, LineStyle = LineStyle.Dash )]
        public IIndicatorDataSeries SignalSeries
        {
            get { return _signalSeries; }
            set { _signalSeries = value; }
        }


        /// <summary>
        /// Gets or sets the MACD histogram series.
        /// </summary>
        /// <value>The MACD histogram series.</value>
        [OutputParameter("HistogramSeries", Color = "Yellow", Thickness = 1, LineStyle = LineStyle.Dash, Type = ObjectType.Histogram )]
        public IIndicatorDataSeries HistogramSeries
        {
            get { return _histogramSeries; }
            set { _histogramSeries = value; }
        }


        /// <summary>
        /// Gets or sets the calculation info.
        /// </summary>
        /// <value>The calculation info.</value>
        public MACDInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }


        /// <summary>
        /// Calculates this instance.
        /// </summary>
        public override void Calculate()
        {
            // Setup runs only before the first result exists, so ShortPeriod, LongPeriod,
            // SignalPeriod and the three output series are captured once. Later changes are not
            // passed on by this method.
            if (!this.CalculationInfo.IsResultHavingValue)
            {
                // ShortPeriod goes into CalculationPeriod and LongPeriod into
                // CalcualtionLongPeriod. MACDHistogram uses the same mapping, so keep the two in
                // step.
                this.CalculationInfo.CalculationPeriod = this.ShortPeriod;
                this.CalculationInfo.CalcualtionLongPeriod = this.LongPeriod;
                this.CalculationInfo.CalcualtionSignalPeriods = this.SignalPeriod;
                // Source and mode are fixed here, since this class exposes no Source input.
                this.CalculationInfo.CalculationSource = CalculationSource.Close;
                this.CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                this.CalculationInfo.MainSeries = this.MainSeries;
                this.CalculationInfo.MACDSeries = this.MACDSeries;
                this.CalculationInfo.SignalSeries = this.SignalSeries;
                this.CalculationInfo.MACDHistogramSeries = this.HistogramSeries;  
            }

            // Only the bar count is refreshed on each call. Everything else stays as captured on
            // the first call.
            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;

            FCOscillators.MACD(this.CalculationInfo);

            // Set after the calculator returns, so setup above runs on the first call only. An
            // exception leaves it false and the next call repeats setup.
            this.CalculationInfo.IsResultHavingValue = true;
        }



    }
}
