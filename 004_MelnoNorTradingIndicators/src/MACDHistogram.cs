using System;
using System.ComponentModel;
using MelnoNor.Trading.FinancialCalculators;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using FCOscillators = MelnoNor.Trading.FinancialCalculators.Oscillators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Drawn in its own pane as a histogram plus a dashed signal line. It fills the same info
    /// fields that MACD uses for its line and signal.
    /// </summary>
    [Indicator("MACDHistogram", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class MACDHistogram : AlgoIndicator
    {

        private int _longPeriod;
        private int _signalPeriod;
        private int _shortPeriod;
        private IIndicatorDataSeries _histogramMACDSeries;
        private IIndicatorDataSeries _signalSeries;
        private MACDHistogramInfo _calculationInfo;


        /// <summary>
        /// Initializes a new instance of the <see cref="MACDHistogram"/> class.
        /// </summary>
        public MACDHistogram()
        {
            this.CalculationInfo = new MACDHistogramInfo();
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
        /// Gets or sets the histogram MACD series.
        /// </summary>
        /// <value>The histogram MACD series.</value>
        [OutputParameter("HistogramMACDSeries", Color = "Blue", Thickness = 1, Type = ObjectType.Histogram )]
        public IIndicatorDataSeries HistogramMACDSeries
        {
            get { return _histogramMACDSeries; }
            set { _histogramMACDSeries = value; }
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
        /// Gets or sets the calculation info.
        /// </summary>
        /// <value>The calculation info.</value>
        public MACDHistogramInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }


        /// <summary>
        /// Calculates this instance.
        /// </summary>
        public override void Calculate()
        {
            // Setup runs only before the first result exists, so the three periods and both output
            // series are captured once. Later edits do not reach the calculator through this
            // method.
            if (!this.CalculationInfo.IsResultHavingValue)
            {
                this.CalculationInfo.CalculationPeriod = this.ShortPeriod;
                this.CalculationInfo.CalcualtionLongPeriod = this.LongPeriod;
                this.CalculationInfo.CalcualtionSignalPeriods = this.SignalPeriod;
                // Source and mode are fixed here, since this class exposes no Source input.
                this.CalculationInfo.CalculationSource = CalculationSource.Close;
                this.CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                this.CalculationInfo.MainSeries = this.MainSeries;
                // The histogram output goes into the MACDSeries slot, so the calculator writes the
                // bars through that field.
                this.CalculationInfo.MACDSeries = this.HistogramMACDSeries;
                this.CalculationInfo.SignalSeries = this.SignalSeries;
            }

            // Refreshed on every call so new bars are included.
            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // The start index is keyed to ShortPeriod, held in CalculationPeriod. Example: 12 by
            // default on the first call; with 50 histogram values the next call starts at 62.
            this.CalculationInfo.CalcualtionRecordStartIndex = (this.CalculationInfo.IsResultHavingValue ? this.HistogramMACDSeries.Count + this.CalculationInfo.CalculationPeriod : this.CalculationInfo.CalculationPeriod);

            FCOscillators.MACDHistogram(this.CalculationInfo);

            // Set only after the calculator returns. If it throws, setup and the ShortPeriod start
            // are repeated on the next call.
            this.CalculationInfo.IsResultHavingValue = true;
        }



    }
}
