/*
 * Computes Elder-ray bull power in its own pane. Calculate reuses one ElderRayBullPowerInfo object
 * across calls. The first call stores the period, close-price mode and series in it. Each call
 * sets the bar limit and start index, then calls FinancialCalculators.Oscillators.BullPower. The
 * object's flag separates the one-time setup from incremental runs.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Data;
using MelnoNor.Trading;


namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("BullPower", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class BullPower : AlgoIndicator
    {

        private int _Period_;
        private IIndicatorDataSeries _ElderRayBullPower_;
        private ElderRayBullPowerInfo _CalculationInfo_;

        public BullPower()
        {
            CalculationInfo = new ElderRayBullPowerInfo();
        }

        [InputParameterAttribute("Periods", DefaultValue = 8)]
        public int Period { get { return _Period_; } set { _Period_ = value; } }


        [OutputParameterAttribute("ElderRayBullPower", Color = "Yellow", Thickness = 1)]
        public IIndicatorDataSeries BullPowerData
        {
            get { return _ElderRayBullPower_; }
            set { _ElderRayBullPower_ = value; }
        }

        public ElderRayBullPowerInfo CalculationInfo
        {
            get
            {
                return _CalculationInfo_;
            }

            set
            {
                _CalculationInfo_ = value;
            }
        }

        public override void Calculate()
        {
            // This block runs only on the first pass. A Period changed afterwards never reaches
            // the calculator.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = default(CalculationSource);
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = BullPowerData;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // Bar 0 starts the first pass. Afterwards the start is BullPowerData.Count; for
            // example, 64 values mean the run resumes at index 64.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? BullPowerData.Count : 0;
            FinancialCalculators.Oscillators.BullPower(CalculationInfo);


            // Because this line follows the calculator call, an exception there keeps the next
            // call on the full-setup path.
            CalculationInfo.IsResultHavingValue = true;

        }
    }


}
