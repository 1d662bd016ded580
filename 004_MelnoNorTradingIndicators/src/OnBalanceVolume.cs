/*
 * Feeds Volume.OnBalanceVolume with an IndicatorCalculationInfo so it can write an on-balance
 * volume series into OnBalanceVolumeData. The constructor creates the info with IsCalculatedFully
 * false, and the first Calculate stores Period and a close-price mode. Every call then resets the
 * series references, bar limit, external-reference flag and start index before the calculator
 * runs.
 */
namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Algo.API;
    using MelnoNor.Algo.API.Indicators;
    using MelnoNor.Trading;
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("OnBalanceVolume", IsOverlay=false, IndicatorGroup="Volume")]
    internal abstract class OnBalanceVolume : AlgoIndicator
    {
        private int _period;
        private IIndicatorDataSeries _onBalanceVolume;
        private IndicatorCalculationInfo _calculationInfo;

        public OnBalanceVolume()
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

        [OutputParameter("OnBalanceVolume", Thickness=1f, Color="Red")]
        public IIndicatorDataSeries OnBalanceVolumeData
        {
            get { return this._onBalanceVolume; }
            set { this._onBalanceVolume = value; }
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
                // Stored only on the first run; Period is not used for the start index in this
                // file.
                this.CalculationInfo.CalculationPeriod = this.Period;
                this.CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
            }
            this.CalculationInfo.MainSeries = base.MainSeries;
            this.CalculationInfo.CalculationLimitCount = base.MainSeries.Count;
            this.CalculationInfo.Result1 = this.OnBalanceVolumeData;
            this.CalculationInfo.IsExternalRefernce = false;
            // The offset is 2 for the initial pass and output Count plus 2 afterwards, so 75
            // values give 77.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsCalculatedFully ? (this.OnBalanceVolumeData.Count + 2) : 2;
            MelnoNor.Trading.FinancialCalculators.Volume.OnBalanceVolume(this.CalculationInfo);
            // Raised after the calculator returns, which selects the Count-based start on the next
            // call.
            this.CalculationInfo.IsCalculatedFully = true;
        }
    }
}
