/*
 * Hooks a money flow index into the volume group by filling MoneyFlowIndexData through
 * Volume.MoneyFlowIndex. One IndicatorCalculationInfo, created in the constructor, carries
 * settings between calls. The period and close-price mode are set once, while the main series, bar
 * limit, output target and start index are rewritten before every calculator call, after which
 * IsCalculatedFully is set.
 */
namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Algo.API;
    using MelnoNor.Algo.API.Indicators;
    using MelnoNor.Trading;
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("MoneyFlowIndex", IsOverlay=false, IndicatorGroup="Volume")]
    internal abstract class MoneyFlowIndex : AlgoIndicator
    {
        private int _period;
        private IIndicatorDataSeries _moneyFlowIndex;
        private IndicatorCalculationInfo _calculationInfo;

        public MoneyFlowIndex()
        {
            // Base initialization runs before CalculationInfo exists. The info starts with
            // IsCalculatedFully false so that the first Calculate takes the setup branch.
            base.Initialize();
            this.CalculationInfo = new IndicatorCalculationInfo();
            this.CalculationInfo.IsCalculatedFully = false;
        }

        [InputParameter("Periods", DefaultValue=8)]
        public int Period
        {
            get { return this._period; }
            set { this._period = value; }
        }

        [OutputParameter("MoneyFlowIndex", Thickness=1f, Color="Red")]
        public IIndicatorDataSeries MoneyFlowIndexData
        {
            get { return this._moneyFlowIndex; }
            set { this._moneyFlowIndex = value; }
        }

        public IndicatorCalculationInfo CalculationInfo
        {
            get { return this._calculationInfo; }
            set { this._calculationInfo = value; }
        }

        public override void Calculate()
        {
            if (!this.CalculationInfo.IsCalculatedFully)
            {
                this.CalculationInfo.CalculationPeriod = this.Period;
                this.CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
            }
            this.CalculationInfo.MainSeries = base.MainSeries;
            this.CalculationInfo.CalculationLimitCount = base.MainSeries.Count;
            this.CalculationInfo.Result1 = this.MoneyFlowIndexData;
            this.CalculationInfo.IsExternalRefernce = false;
            // The start is based on the period: the default 8 gives index 8 on the first run and 8
            // plus the output Count later, so 30 values give 38.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsCalculatedFully ? (this.MoneyFlowIndexData.Count + this.CalculationInfo.CalculationPeriod) : this.CalculationInfo.CalculationPeriod;
            MelnoNor.Trading.FinancialCalculators.Volume.MoneyFlowIndex(this.CalculationInfo);
            this.CalculationInfo.IsCalculatedFully = true;
        }
    }
}
