/*
 * Wraps a volume-group indicator that fills one output series by handing a shared
 * IndicatorCalculationInfo to Volume.ChaikinMoneyFlow. The constructor creates that info object
 * once. Each Calculate call refreshes the info's series, limit and start index before the
 * calculator runs, then marks it as calculated so later calls resume past earlier output.
 */
namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Algo.API;
    using MelnoNor.Algo.API.Indicators;
    using MelnoNor.Trading;
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("ChaikinMoneyFlowIndex", IsOverlay=false, IndicatorGroup="Volume")]
    internal abstract class ChaikinMoneyFlowIndex : AlgoIndicator
    {
        /// <summary>
        /// Copied into CalculationInfo only on the first Calculate, so changes made after that do
        /// not reach the calculator.
        /// </summary>
        private int _period;
        private IIndicatorDataSeries _chaikinMoneyFlowIndex;
        private IndicatorCalculationInfo _calculationInfo;

        public ChaikinMoneyFlowIndex()
        {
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

        [OutputParameter("ChaikinMoneyFlowIndex", Thickness=1f, Color="Red")]
        public IIndicatorDataSeries ChaikinMoneyFlowIndexData
        {
            get { return this._chaikinMoneyFlowIndex; }
            set { this._chaikinMoneyFlowIndex = value; }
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
            this.CalculationInfo.Result1 = this.ChaikinMoneyFlowIndexData;
            this.CalculationInfo.IsExternalRefernce = false;
            // The first run starts at the period, which is 8 by default. Afterwards the start is
            // output Count plus the stored period, so 100 written values with period 8 give 108.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsCalculatedFully ? (this.ChaikinMoneyFlowIndexData.Count + this.CalculationInfo.CalculationPeriod) : this.CalculationInfo.CalculationPeriod;
            MelnoNor.Trading.FinancialCalculators.Volume.ChaikinMoneyFlow(this.CalculationInfo);
            // Set only after the calculator returns, so if the calculator throws, the next call
            // repeats the first-run setup.
            this.CalculationInfo.IsCalculatedFully = true;
        }
    }
}
