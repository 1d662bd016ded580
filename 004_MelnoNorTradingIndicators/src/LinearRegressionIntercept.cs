/*
 * Computes a linear regression intercept line drawn on the price chart, delegating the math to
 * Volatality.LinearRegressionIntercept through one LinearRegressionInterceptInfo made by the
 * constructor. The first Calculate copies Source, its derived mode, Period and both series into
 * that info. Setting IsResultHavingValue afterwards turns every later call into an incremental run
 * that only updates the limit and start index.
 */
namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Algo.API;
    using MelnoNor.Algo.API.Indicators;
    using MelnoNor.Trading;
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("LinearRegressionIntercept", IsOverlay=true, IndicatorGroup="Volatality")]
    public class LinearRegressionIntercept : AlgoIndicator
    {
        private CalculationSource _calculationSource;
        private int _period;
        private IIndicatorDataSeries _regressionIntercept;
        private LinearRegressionInterceptInfo _calculationInfo;

        public LinearRegressionIntercept()
        {
            this.CalculationInfo = new LinearRegressionInterceptInfo();
        }

        [InputParameter("Source", DefaultValue=CalculationSource.Close)]
        public CalculationSource Source
        {
            get { return this._calculationSource; }
            set { this._calculationSource = value; }
        }

        [InputParameter("Periods", DefaultValue=9)]
        public int Period
        {
            get { return this._period; }
            set { this._period = value; }
        }

        [OutputParameter("LinearRegressionIntercept", Thickness=1f, Color="Red")]
        public IIndicatorDataSeries RegressionIntercept
        {
            get { return this._regressionIntercept; }
            set { this._regressionIntercept = value; }
        }

        public LinearRegressionInterceptInfo CalculationInfo
        {
            get { return this._calculationInfo; }
            set { this._calculationInfo = value; }
        }

        public override void Calculate()
        {
            if (!this.CalculationInfo.IsResultHavingValue)
            {
                // Period is read once here, so the start-index arithmetic below uses the stored
                // CalculationPeriod rather than the current property value.
                this.CalculationInfo.CalculationPeriod = this.Period;
                this.CalculationInfo.CalculationSource = this.Source;
                this.CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);
                this.CalculationInfo.MainSeries = base.MainSeries;
                this.CalculationInfo.OutputSeries = this.RegressionIntercept;
            }
            // Refreshed on every call from the current MainSeries Count, so the limit tracks the
            // series as it grows.
            this.CalculationInfo.CalculationLimitCount = base.MainSeries.Count;
            // With the default period 9, the first run starts at 9 and later runs at 9 plus
            // RegressionIntercept.Count, so 20 existing values give 29.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsResultHavingValue ? (this.RegressionIntercept.Count + this.CalculationInfo.CalculationPeriod) : this.CalculationInfo.CalculationPeriod;
            MelnoNor.Trading.FinancialCalculators.Volatality.LinearRegressionIntercept(this.CalculationInfo);
            // The flag is raised only after the calculator returns; an exception leaves it false,
            // and the next call repeats the full setup.
            this.CalculationInfo.IsResultHavingValue = true;
        }
    }
}
