/*
 * Draws a linear regression forecast over the price chart by passing a
 * LinearRegressionForeCastInfo to Volatality.LinearRegressionForeCast. The info object is created
 * once in the constructor and receives source, mode, period and series references only on the
 * first Calculate. IsResultHavingValue then records that setup is done, while each call still
 * refreshes the bar limit and start index so the calculator continues from where the output ends.
 */
namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Algo.API;
    using MelnoNor.Algo.API.Indicators;
    using MelnoNor.Trading;
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("LinearRegressionForecast", IsOverlay=true, IndicatorGroup="Volatality")]
    public class LinearRegressionForecast : AlgoIndicator
    {
        private CalculationSource _calculationSource;
        private int _period;
        private IIndicatorDataSeries _regressionForecast;
        private LinearRegressionForeCastInfo _calculationInfo;

        public LinearRegressionForecast()
        {
            this.CalculationInfo = new LinearRegressionForeCastInfo();
        }

        /// <summary>
        /// On the first run, the chosen source also selects the calculation mode through
        /// IndicatorDataInfo.GetMode.
        /// </summary>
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

        [OutputParameter("LinearRegressionForecast", Thickness=1f, Color="Red")]
        public IIndicatorDataSeries RegressionForecast
        {
            get { return this._regressionForecast; }
            set { this._regressionForecast = value; }
        }

        public LinearRegressionForeCastInfo CalculationInfo
        {
            get { return this._calculationInfo; }
            set { this._calculationInfo = value; }
        }

        public override void Calculate()
        {
            if (!this.CalculationInfo.IsResultHavingValue)
            {
                this.CalculationInfo.CalculationPeriod = this.Period;
                this.CalculationInfo.CalculationSource = this.Source;
                this.CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);
                // Series references are captured once, so if base.MainSeries or RegressionForecast
                // later refers to a different object, the info keeps the first ones.
                this.CalculationInfo.MainSeries = base.MainSeries;
                this.CalculationInfo.OutputSeries = this.RegressionForecast;
            }
            this.CalculationInfo.CalculationLimitCount = base.MainSeries.Count;
            // With period 9, the first run starts at 9, and with 40 forecast values already
            // written the next run starts at 49.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsResultHavingValue ? (this.RegressionForecast.Count + this.CalculationInfo.CalculationPeriod) : this.CalculationInfo.CalculationPeriod;
            MelnoNor.Trading.FinancialCalculators.Volatality.LinearRegressionForeCast(this.CalculationInfo);
            this.CalculationInfo.IsResultHavingValue = true;
        }
    }
}
