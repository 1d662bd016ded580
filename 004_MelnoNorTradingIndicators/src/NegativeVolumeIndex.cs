/*
 * Produces a negative volume index series by handing an IndicatorCalculationInfo to
 * Volume.NegativeVolumeIndex. The constructor builds the info and clears IsCalculatedFully.
 * Calculate fills in the period and close-price mode on its first run only, refreshes the main
 * series, bar limit and output series every time, chooses a start index, and runs the calculator
 * before setting the flag.
 */
namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Algo.API;
    using MelnoNor.Algo.API.Indicators;
    using MelnoNor.Trading;
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("NegativeVolumeIndex", IsOverlay=false, IndicatorGroup="Volume")]
    internal abstract class NegativeVolumeIndex : AlgoIndicator
    {
        private int _period;
        private IIndicatorDataSeries _negativeVolumeIndex;
        private IndicatorCalculationInfo _calculationInfo;

        public NegativeVolumeIndex()
        {
            base.Initialize();
            this.CalculationInfo = new IndicatorCalculationInfo();
            this.CalculationInfo.IsCalculatedFully = false;
        }

        [InputParameter("Period", DefaultValue=8)]
        public int Period
        {
            get { return this._period; }
            set { this._period = value; }
        }

        [OutputParameter("NegativeVolumeIndex", Thickness=1f, Color="Red")]
        public IIndicatorDataSeries NegativeVolumeIndexData
        {
            get { return this._negativeVolumeIndex; }
            set { this._negativeVolumeIndex = value; }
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
            // Reassigned on every call so the calculator writes into the current
            // NegativeVolumeIndexData reference.
            this.CalculationInfo.Result1 = this.NegativeVolumeIndexData;
            // The start uses a fixed offset of 2 that does not depend on Period: 2 on the first
            // run, then output Count plus 2, so 10 written values give 12.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsCalculatedFully ? (this.NegativeVolumeIndexData.Count + 2) : 2;
            MelnoNor.Trading.FinancialCalculators.Volume.NegativeVolumeIndex(this.CalculationInfo);
            this.CalculationInfo.IsCalculatedFully = true;
        }
    }
}
