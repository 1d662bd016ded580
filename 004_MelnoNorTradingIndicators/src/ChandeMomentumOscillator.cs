/*
 * Computes the Chande momentum oscillator in its own pane. Calculate keeps one
 * ChandeMomentumOscillatorInfo object across calls. The first call stores the period, close-price
 * mode, the main series and CMO in it. Every call sets the bar limit and start index, then calls
 * FinancialCalculators.Oscillators.ChandeMomentumOscillator. The object's flag marks whether a
 * first pass has finished.
 */
using System;
using System.Linq;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Data;
using MelnoNor.Trading;


namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("ChandeMomentumOscillator", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class ChandeMomentumOscillator : AlgoIndicator
    {

        private int _Period_;
        private IIndicatorDataSeries _ChandeMomentumOscillator_;
        private ChandeMomentumOscillatorInfo _CalculationInfo_;

        public ChandeMomentumOscillator()
        {
            CalculationInfo = new ChandeMomentumOscillatorInfo();
        }

        [InputParameterAttribute("Periods", DefaultValue = 9)]
        public int Period { get { return _Period_; } set { _Period_ = value; } }


        [OutputParameterAttribute("ChandeMomentumOscillator", Color = "Cyan", Thickness = 1)]
        public IIndicatorDataSeries CMO {
            get { return _ChandeMomentumOscillator_; }
            set { _ChandeMomentumOscillator_ = value; }
        }


        public ChandeMomentumOscillatorInfo CalculationInfo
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
            if (!CalculationInfo.IsResultHavingValue)
            {
                // The period is captured once, so later edits to Period are ignored.
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = default(CalculationSource);
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                // This info type receives its output through CMOOutputSeries rather than an
                // OutputSeries member.
                CalculationInfo.CMOOutputSeries = CMO;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // With Period 9, the first pass starts at 9. With 40 values in CMO, the next pass
            // starts at 49.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? ((CalculationInfo.CalculationPeriod) + CMO.Count) : CalculationInfo.CalculationPeriod;
            FinancialCalculators.Oscillators.ChandeMomentumOscillator(CalculationInfo);


            // The flag is set only after a successful calculator call.
            CalculationInfo.IsResultHavingValue = true;

        }
    }


}
