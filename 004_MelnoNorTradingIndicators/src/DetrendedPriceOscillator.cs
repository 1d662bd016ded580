using System.ComponentModel;
using MelnoNor.Trading.FinancialCalculators;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using FCOscillators = MelnoNor.Trading.FinancialCalculators.Oscillators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Oscillator drawn in its own pane. Its one output, DPOMA, is filled by the shared calculator
    /// from the bar series.
    /// </summary>
    [Indicator("DetrendedPriceOscillator", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class DetrendedPriceOscillator : AlgoIndicator
    {
        private CalculationSource _calculationSource;
        private int _period;
        private MovingAverageType _mAType;
        private IIndicatorDataSeries _dPOMA;
        private DetrendedPriceOscillatorInfo _calculationInfo;


        /// <summary>
        /// Initializes a new instance of the <see cref="DetrendedPriceOscillator"/> class.
        /// </summary>
        public DetrendedPriceOscillator()
        {
            this.CalculationInfo = new DetrendedPriceOscillatorInfo();
        }


        /// <summary>
        /// Gets or sets the input source.
        /// </summary>
        /// <value>The source.</value>
        [InputParameter("Source", DefaultValue = CalculationSource.Close)]
        public CalculationSource Source
        {
            get { return _calculationSource; }
            set { _calculationSource = value; }
        }


        /// <summary>
        /// Gets or sets the oscillator periods.
        /// </summary>
        /// <value>The periods.</value>
        [InputParameter("Periods", DefaultValue = 14)]

        public int Period
        {
            get { return _period; }
            set { _period = value; }
        }


        /// <summary>
        /// Gets or sets the M a type.
        /// </summary>
        /// <value>The M a type.</value>
        [InputParameter("MAType", DefaultValue = MovingAverageType.Simple)]

        public MovingAverageType MAType
        {
            get { return _mAType; }
            set { _mAType = value; }
        }


        /// <summary>
        /// Gets or sets the DPO result series.
        /// </summary>
        /// <value>The DPO series.</value>
        [OutputParameter("DetrendedPriceOscillator", Color = "Cyan", Thickness = 1 )]
        public IIndicatorDataSeries DPOMA
        {
            get { return _dPOMA; }
            set { _dPOMA = value; }
        }


        /// <summary>
        /// Gets or sets the calculation info.
        /// </summary>
        /// <value>The calculation info.</value>
        public DetrendedPriceOscillatorInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }


        /// <summary>
        /// Calculates this instance.
        /// </summary>
        public override void Calculate()
        {
            // Setup runs only until a first result exists, so Period, Source, MAType and the
            // output series are captured once. Changing them afterwards does not reach the
            // calculator through this method.
            if (!this.CalculationInfo.IsResultHavingValue)
            {
                this.CalculationInfo.CalculationPeriod = this.Period;
                this.CalculationInfo.CalculationSource = this.Source;
                this.CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);
                this.CalculationInfo.MAType = this.MAType;
                this.CalculationInfo.MainSeries = this.MainSeries;
                this.CalculationInfo.OutputSeries = this.DPOMA;
            }

            // Refreshed on every call so bars added since the last call are included.
            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // The flag is still false here on the first call, so the start is Period; on later
            // calls it is the output count plus Period. Example: Period 14 with 100 output values
            // gives a start index of 114.
            this.CalculationInfo.CalcualtionRecordStartIndex = (this.CalculationInfo.IsResultHavingValue ? this.DPOMA.Count + this.CalculationInfo.CalculationPeriod : this.CalculationInfo.CalculationPeriod);

            FCOscillators.DetrendedPriceOscillator(this.CalculationInfo);

            // Set only after the calculator returns, so the check above sees false on the first
            // call. If the calculator throws, the next call repeats setup and restarts from
            // Period.
            this.CalculationInfo.IsResultHavingValue = true;
        }



    }
}
