/*
 * Builds a positive volume index series through Volume.PositiveVolumeIndex, using one
 * IndicatorCalculationInfo kept from construction to carry state between calls. Calculate fixes
 * the period and close-price mode on its first pass. On every pass it rebinds the main series and
 * output, sets IsExternalRefernce to false, sets the start index and invokes the calculator,
 * finally setting IsCalculatedFully.
 */
namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Algo.API;
    using MelnoNor.Algo.API.Indicators;
    using MelnoNor.Trading;
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("PositiveVolumeIndex", IsOverlay=false, IndicatorGroup="Volume")]
    internal abstract class PositiveVolumeIndex : AlgoIndicator
    {
        private int _period;
        private IIndicatorDataSeries _positiveVolumeIndex;
        private IndicatorCalculationInfo _calculationInfo;

        public PositiveVolumeIndex()
        {
            base.Initialize();
            this.CalculationInfo = new IndicatorCalculationInfo();
            // Starting false makes the first Calculate write Period and mode and use the initial
            // start index.
            this.CalculationInfo.IsCalculatedFully = false;
        }

        [InputParameter("Period", DefaultValue=8)]
        public int Period
        {
            get { return this._period; }
            set { this._period = value; }
        }

        [OutputParameter("PositiveVolumeIndex", Thickness=1f, Color="Red")]
        public IIndicatorDataSeries PositiveVolumeIndexData
        {
            get { return this._positiveVolumeIndex; }
            set { this._positiveVolumeIndex = value; }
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
            // The limit follows the current bar count on each call.
            this.CalculationInfo.CalculationLimitCount = base.MainSeries.Count;
            this.CalculationInfo.Result1 = this.PositiveVolumeIndexData;
            this.CalculationInfo.IsExternalRefernce = false;
            // The offset is fixed: 2 before any output exists, otherwise
            // PositiveVolumeIndexData.Count plus 2, so with 5 values the next start is 7.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsCalculatedFully ? (this.PositiveVolumeIndexData.Count + 2) : 2;
            MelnoNor.Trading.FinancialCalculators.Volume.PositiveVolumeIndex(this.CalculationInfo);
            this.CalculationInfo.IsCalculatedFully = true;
        }
    }
}
