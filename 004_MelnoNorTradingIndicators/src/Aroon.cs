/*
 * Computes the Aroon up and Aroon down lines in a separate pane. Calculate fills one AroonInfo
 * object kept across calls and passes it to FinancialCalculators.Oscillators.Aroon. Period, source
 * and mode are set only on the first pass. The main series and both output series are reassigned
 * on every call, so the calculator always gets the series objects the indicator currently holds.
 */
using System;
using System.Linq;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Data;
using MelnoNor.Trading;


namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("Aroon", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class Aroon : AlgoIndicator
    {

        private int _Period_;
        private IIndicatorDataSeries _AroonUp_;
        private IIndicatorDataSeries _AroonDown_;
        private AroonInfo _CalculationInfo_;

        public Aroon()
        {
            CalculationInfo = new AroonInfo();
        }

        [InputParameterAttribute("Periods", DefaultValue = 25)]
        public int Period { get { return _Period_; } set { _Period_ = value; } }


        [OutputParameterAttribute("AroonUpSeries", Color = "AliceBlue", Thickness = 1)]
        public IIndicatorDataSeries AroonUp { get { return _AroonUp_; } set { _AroonUp_ = value; } }

        [OutputParameterAttribute("AroonDownSeries", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries AroonDown { get { return _AroonDown_; } set { _AroonDown_ = value; } }


        public AroonInfo CalculationInfo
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
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = default(CalculationSource);
                CalculationInfo.CalculationMode = IndicatorCalculationMode.None;
            }
            // These assignments sit outside the first-pass block, so a series the host replaces
            // between calls still reaches the calculator.
            CalculationInfo.MainSeries = MainSeries;
            CalculationInfo.AroonUpSeries = AroonUp;
            CalculationInfo.AroonDownSeries = AroonDown;
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The start is the period on the first pass, and the period plus AroonUp.Count after
            // that. With Period 25 and 75 values in AroonUp, the next run starts at 100.
            // AroonDown's count plays no part.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? ((CalculationInfo.CalculationPeriod) + AroonUp.Count) : CalculationInfo.CalculationPeriod;
            FinancialCalculators.Oscillators.Aroon(CalculationInfo);


            // This runs only after the calculator returns without throwing, and marks every later
            // call as incremental.
            CalculationInfo.IsResultHavingValue = true;

        }
    }


}
