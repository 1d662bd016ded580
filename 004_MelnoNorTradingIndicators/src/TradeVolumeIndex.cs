/*
 * Wraps Volume.TradeVolumeIndex so that a trade volume index series is written into
 * TradeVolumeIndexData. A single IndicatorCalculationInfo made by the constructor keeps its period
 * and close-price mode from the first Calculate. Each call refreshes the main series, bar limit
 * and output target, computes the start index and runs the calculator before setting
 * IsCalculatedFully.
 */
namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Algo.API;
    using MelnoNor.Algo.API.Indicators;
    using MelnoNor.Trading;
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("TradeVolumeIndex", IsOverlay=false, IndicatorGroup="Volume")]
    internal abstract class TradeVolumeIndex : AlgoIndicator
    {
        private int _period;
        private IIndicatorDataSeries _tradeVolumeIndex;
        private IndicatorCalculationInfo _calculationInfo;

        public TradeVolumeIndex()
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

        [OutputParameter("TradeVolumeIndex", Thickness=1f, Color="Red")]
        public IIndicatorDataSeries TradeVolumeIndexData
        {
            get { return this._tradeVolumeIndex; }
            set { this._tradeVolumeIndex = value; }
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
                // Only reached while IsCalculatedFully is false, that is, before the first
                // calculator run that returns normally.
                this.CalculationInfo.CalculationPeriod = this.Period;
                this.CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
            }
            this.CalculationInfo.MainSeries = base.MainSeries;
            this.CalculationInfo.CalculationLimitCount = base.MainSeries.Count;
            this.CalculationInfo.Result1 = this.TradeVolumeIndexData;
            // The start is 2 on the first run and output Count plus 2 later, so 15 values give 17.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsCalculatedFully ? (this.TradeVolumeIndexData.Count + 2) : 2;
            MelnoNor.Trading.FinancialCalculators.Volume.TradeVolumeIndex(this.CalculationInfo);
            // Setting the flag after the call switches the next run to the Count-based start.
            this.CalculationInfo.IsCalculatedFully = true;
        }
    }
}
