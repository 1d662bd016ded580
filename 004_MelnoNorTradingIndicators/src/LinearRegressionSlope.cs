using System.ComponentModel;
using MelnoNor.Trading.FinancialCalculators;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using FCOscillators = MelnoNor.Trading.FinancialCalculators.Oscillators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Linear Regression Slope
    /// </summary>
    [Indicator("LinearRegressionSlope", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class LinearRegressionSlope : AlgoIndicator
    {
        private CalculationSource _calculationSource;
        private int _period;
        private IIndicatorDataSeries _regressionSlope;
        private LinearRegressionSlopeInfo _calculationInfo;


        /// <summary>
        /// Initializes a new instance of the <see cref="LinearRegressionSlope"/> class.
        /// </summary>
        public LinearRegressionSlope()
        {
            this.CalculationInfo = new LinearRegressionSlopeInfo();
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
        /// Gets or sets the linear regression slope periods.
        /// </summary>
        /// <value>The periods.</value>
        [InputParameter("Periods", DefaultValue = 9)]

        public int Period
        {
            get { return _period; }
            set { _period = value; }
        }


        /// <summary>
        /// Gets or sets the Linear Regression Slope result series.
        /// </summary>
        /// <value>The Linear Regression Slope series.</value>
        [OutputParameter("LinearRegressionSlope", Color = "Red", Thickness = 1 )]
        public IIndicatorDataSeries RegressionSlope
        {
            get { return _regressionSlope; }
            set { _regressionSlope = value; }
        }


        /// <summary>
        /// Gets or sets the calculation info.
        /// </summary>
        /// <value>The calculation info.</value>
        public LinearRegressionSlopeInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }


        /// <summary>
        /// Calculates this instance.
        /// </summary>
        public override void Calculate()
        {
            // Setup runs only before the first result exists, so Period, Source and the slope
            // output series are captured once. Changes made afterwards are not passed on here.
            if (!this.CalculationInfo.IsResultHavingValue)
            {
                this.CalculationInfo.CalculationPeriod = this.Period;
                this.CalculationInfo.CalculationSource = this.Source;
                // Mode comes from Source in the same block, so a Source change needs the mode
                // recomputed with it.
                this.CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);
                this.CalculationInfo.MainSeries = this.MainSeries;
                this.CalculationInfo.OutputSeries = this.RegressionSlope;
            }

            // Refreshed on every call so bars added since the last call are covered.
            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // The first call starts at Period; later calls start at the slope count plus Period.
            // Example: the default of 9 with 60 slope values gives a start index of 69.
            this.CalculationInfo.CalcualtionRecordStartIndex = (this.CalculationInfo.IsResultHavingValue ? this.RegressionSlope.Count + this.CalculationInfo.CalculationPeriod : this.CalculationInfo.CalculationPeriod);

            FCOscillators.LinearRegressionSlope(this.CalculationInfo);

            // Set only after the calculator returns. If it throws, the flag stays false and the
            // next call redoes setup from Period.
            this.CalculationInfo.IsResultHavingValue = true;
        }



    }
}
