/*
 * Wraps a volume-group indicator whose single output series is filled by Volume.EaseOfMovement
 * from an IndicatorCalculationInfo built in the constructor. Each Calculate points that object at
 * the current main series and output, sets where to begin and runs the calculator. It then flags
 * the info as calculated, which switches later calls to the resume path.
 */
namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Algo.API;
    using MelnoNor.Algo.API.Indicators;
    using MelnoNor.Trading;
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("EaseOfMovement", IsOverlay=false, IndicatorGroup="Volume")]
    internal abstract class EaseOfMovement : AlgoIndicator
    {
        private int _period;
        private IIndicatorDataSeries _easeOfMovement;
        private IndicatorCalculationInfo _calculationInfo;

        public EaseOfMovement()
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

        [OutputParameter("EaseOfMovement", Thickness=1f, Color="Red")]
        public IIndicatorDataSeries EaseOfMovementData
        {
            get { return this._easeOfMovement; }
            set { this._easeOfMovement = value; }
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
                // Period and mode are written only while IsCalculatedFully is false, so they stay
                // fixed after the first call.
                this.CalculationInfo.CalculationPeriod = this.Period;
                this.CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
            }
            this.CalculationInfo.MainSeries = base.MainSeries;
            this.CalculationInfo.CalculationLimitCount = base.MainSeries.Count;
            this.CalculationInfo.Result1 = this.EaseOfMovementData;
            this.CalculationInfo.IsExternalRefernce = false;
            // The start is a fixed offset of 2 that does not depend on Period: 2 on the first run,
            // then output Count plus 2, so 50 written values give 52.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsCalculatedFully ? (this.EaseOfMovementData.Count + 2) : 2;
            MelnoNor.Trading.FinancialCalculators.Volume.EaseOfMovement(this.CalculationInfo);
            this.CalculationInfo.IsCalculatedFully = true;
        }
    }
}
