/*
 * Computes Elder-ray bear power in its own pane. One ElderRayBearPowerInfo object is kept across
 * calls. It is set up once with the period, close-price mode and series, then refreshed with the
 * bar limit and start index before each call to FinancialCalculators.Oscillators.BearPower. The
 * info object's flag tells first and later passes apart.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Data;
using MelnoNor.Trading;


namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("BearPower", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class BearPower : AlgoIndicator
    {

        private int _Period_;
        private IIndicatorDataSeries _ElderRayBearPower_;
        private ElderRayBearPowerInfo _CalculationInfo_;

        public BearPower()
        {
            CalculationInfo = new ElderRayBearPowerInfo();
        }

        [InputParameterAttribute("Periods", DefaultValue = 8)]
        public int Period { get { return _Period_; } set { _Period_ = value; } }


        [OutputParameterAttribute("ElderRayBearPower", Color = "Cyan", Thickness = 1)]
        public IIndicatorDataSeries BearPowerData {
            get { return _ElderRayBearPower_; }
            set { _ElderRayBearPower_ = value; }
        }


        public ElderRayBearPowerInfo CalculationInfo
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
            // The period and series are captured only while the flag is false, so Period edits
            // after the first pass are ignored.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = default(CalculationSource);
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = BearPowerData;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The first pass starts at bar 0, covering the whole main series. Later passes start
            // at BearPowerData.Count; for example, 120 stored values give 120.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? BearPowerData.Count : 0;
            FinancialCalculators.Oscillators.BearPower(CalculationInfo);


            // The flag is set only after the calculator returns without throwing.
            CalculationInfo.IsResultHavingValue = true;

        }
    }


}
