/*
 * Computes the DeMarker oscillator in its own pane through one DemarkerOscillatorInfo object kept
 * across calls. The first call stores the period, close-price mode and series in it. Each call
 * then updates the limit and start index and calls
 * FinancialCalculators.Oscillators.DemarkerOscillator. The class is declared abstract, so
 * Calculate runs only through a derived type.
 */
using System;
using System.Linq;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Data;
using MelnoNor.Trading;


namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("DemarkerOscillator", IsOverlay = false, IndicatorGroup = "Oscillators")]
    abstract class DemarkerOscillator : AlgoIndicator
    {

        private int _Period_;
        private IIndicatorDataSeries _Demarker_;
        private DemarkerOscillatorInfo _CalculationInfo_;

        public DemarkerOscillator()
        {
            CalculationInfo = new DemarkerOscillatorInfo();
        }

        [InputParameterAttribute("Periods", DefaultValue = 8)]
        public int Period { get { return _Period_; } set { _Period_ = value; } }


        [OutputParameterAttribute("DemarkerOscillator", Color = "Cyan", Thickness = 1)]
        public IIndicatorDataSeries Demarker { get { return _Demarker_; } set { _Demarker_ = value; } }


        public DemarkerOscillatorInfo CalculationInfo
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
            // Setup happens once, while the flag is false, so Period changes made later do not
            // reach the calculator.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = default(CalculationSource);
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = Demarker;
            }
            // The limit follows MainSeries.Count on every call. The start index below reads
            // DeMaxSeries from the info object, which this class never assigns. For example,
            // Period 8 with 30 DeMax entries gives a start of 38.
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The first pass starts at Period, and later passes at Period plus the count of the
            // per-bar DeMax values, the bars already read.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? ((CalculationInfo.CalculationPeriod) + CalculationInfo.DeMaxSeries.Count) : CalculationInfo.CalculationPeriod;
            // The calculator reads the start index and limit set just above, so both must be
            // updated before this call.
            FinancialCalculators.Oscillators.DemarkerOscillator(CalculationInfo);


            // This is set after the calculator returns, so a throwing call leaves the full-setup
            // path active.
            CalculationInfo.IsResultHavingValue = true;

        }
    }


}
