/*
 * Fills a price volume trend series by passing an IndicatorCalculationInfo to
 * Volume.PriceVolumeTrend. The info is created in the constructor and reused: the first Calculate
 * records Period and the close-price mode. Every Calculate rebinds MainSeries,
 * CalculationLimitCount, Result1 and IsExternalRefernce and picks a start index. IsCalculatedFully
 * is set after the calculator returns, so later calls take the resume path.
 */
namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Algo.API;
    using MelnoNor.Algo.API.Indicators;
    using MelnoNor.Trading;
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("PriceVolumeTrend", IsOverlay=false, IndicatorGroup="Volume")]
    internal abstract class PriceVolumeTrend : AlgoIndicator
    {
        private int _period;
        private IIndicatorDataSeries _priceVolumeTrend;
        private IndicatorCalculationInfo _calculationInfo;

        public PriceVolumeTrend()
        {
            base.Initialize();
            this.CalculationInfo = new IndicatorCalculationInfo();
            this.CalculationInfo.IsCalculatedFully = false;
        }

        /// <summary>
        /// Copied into CalculationInfo on the first run only; it does not affect this file's start
        /// index.
        /// </summary>
        [InputParameter("Periods", DefaultValue=8)]
        public int Period
        {
            get { return this._period; }
            set { this._period = value; }
        }

        [OutputParameter("PriceVolumeTrend", Thickness=1f, Color="Red")]
        public IIndicatorDataSeries PriceVolumeTrendData
        {
            get { return this._priceVolumeTrend; }
            set { this._priceVolumeTrend = value; }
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
            this.CalculationInfo.Result1 = this.PriceVolumeTrendData;
            this.CalculationInfo.IsExternalRefernce = false;
            // The first run starts at 2, and a later run with 60 output values starts at 62.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsCalculatedFully ? (this.PriceVolumeTrendData.Count + 2) : 2;
            MelnoNor.Trading.FinancialCalculators.Volume.PriceVolumeTrend(this.CalculationInfo);
            // A calculator exception skips this line and leaves the next call on the first-run
            // branch.
            this.CalculationInfo.IsCalculatedFully = true;
        }
    }
}
