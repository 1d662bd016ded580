using System.ComponentModel;
using MelnoNor.Trading.FinancialCalculators;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using FCOscillators = MelnoNor.Trading.FinancialCalculators.Oscillators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Linear Regression Rsquared
    /// </summary>
    [Indicator("LinearRegressionRsquared", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class LinearRegressionRsquared : AlgoIndicator
    {
        private CalculationSource _calculationSource;
        private int _period;
        private IIndicatorDataSeries _regressionRsquared;
        private LinearRegressionRSquaredInfo _calculationInfo;


        /// <summary>
        /// Initializes a new instance of the <see cref="LinearRegressionRsquared"/> class.
        /// </summary>
        public LinearRegressionRsquared()
        {
            this.CalculationInfo = new LinearRegressionRSquaredInfo();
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
        /// Gets or sets the linear regression Rsquared periods.
        /// </summary>
        /// <value>The periods.</value>
        [InputParameter("Periods", DefaultValue = 9)]

        public int Period
        {
            get { return _period; }
            set { _period = value; }
        }


        /// <summary>
        /// Gets or sets the Linear Regression Rsquared result series.
        /// </summary>
        /// <value>The Linear Regression Rsquared series.</value>
        [OutputParameter("LinearRegressionRsquared", Color = "Red", Thickness = 1 )]
        public IIndicatorDataSeries RegressionRsquared
        {
            get { return _regressionRsquared; }
            set { _regressionRsquared = value; }
        }


        /// <summary>
        /// Gets or sets the calculation info.
        /// </summary>
        /// <value>The calculation info.</value>
        public LinearRegressionRSquaredInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }


        /// <summary>
        /// Calculates this instance.
        /// </summary>
        public override void Calculate()
        {
            // Setup runs only before the first result exists, so Period, Source and the output
            // series are captured once. Later edits to them are not passed on here.
            if (!this.CalculationInfo.IsResultHavingValue)
            {
                this.CalculationInfo.CalculationPeriod = this.Period;
                this.CalculationInfo.CalculationSource = this.Source;
                // Mode is derived from Source in the same block, so the two are always set
                // together.
                this.CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);
                this.CalculationInfo.MainSeries = this.MainSeries;
                this.CalculationInfo.OutputSeries = this.RegressionRsquared;
            }

            // Refreshed on every call so newly added bars fall inside the calculation range.
            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // The first call starts at Period; later calls start at the output count plus Period.
            // Example: the default of 9 with 40 R² values gives a start index of 49.
            this.CalculationInfo.CalcualtionRecordStartIndex = (this.CalculationInfo.IsResultHavingValue ? this.RegressionRsquared.Count + this.CalculationInfo.CalculationPeriod : this.CalculationInfo.CalculationPeriod);

            FCOscillators.LinearRegressionRSquared(this.CalculationInfo);

            // Set only after the calculator returns. An exception leaves it false, so the next
            // call repeats setup and starts again from Period.
            this.CalculationInfo.IsResultHavingValue = true;
        }



    }
}
