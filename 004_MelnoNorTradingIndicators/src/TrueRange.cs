/*
 * Writes a true range series into TR by handing a TrueRangeInfo to Volatality.TrueRange. The first
 * Calculate sets source Open, mode None and the series references. Every call then updates the bar
 * limit and start index, runs the calculator and sets IsResultHavingValue.
 */
namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Algo.API;
    using MelnoNor.Algo.API.Indicators;
    using MelnoNor.Trading;
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("TrueRange", IsOverlay=false, IndicatorGroup="Volatality")]
    public class TrueRange : AlgoIndicator
    {
        private IIndicatorDataSeries _tr;
        private TrueRangeInfo _calculationInfo;

        public TrueRange()
        {
            this.CalculationInfo = new TrueRangeInfo();
        }

        [OutputParameter("TrueRange", Thickness=1f, Color="Red")]
        public IIndicatorDataSeries TR
        {
            get { return this._tr; }
            set { this._tr = value; }
        }

        public TrueRangeInfo CalculationInfo
        {
            get { return this._calculationInfo; }
            set { this._calculationInfo = value; }
        }

        public override void Calculate()
        {
            if (!this.CalculationInfo.IsResultHavingValue)
            {
                // Source and mode are fixed rather than taken from user inputs; this indicator
                // exposes no input parameters.
                this.CalculationInfo.CalculationSource = CalculationSource.Open;
                this.CalculationInfo.CalculationMode = IndicatorCalculationMode.None;
                this.CalculationInfo.MainSeries = base.MainSeries;
                this.CalculationInfo.TrueRangeOutputSeries = this.TR;
            }
            this.CalculationInfo.CalculationLimitCount = base.MainSeries.Count;
            // There is no period here: the start is 1 on the first run and TR.Count plus 1
            // afterwards, so 30 values give 31.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsResultHavingValue ? (this.TR.Count + 1) : 1;
            MelnoNor.Trading.FinancialCalculators.Volatality.TrueRange(this.CalculationInfo);
            this.CalculationInfo.IsResultHavingValue = true;
        }
    }
}
