/*
 * Produces a single Aroon oscillator line in its own pane. Calculate fills one AroonOscillatorInfo
 * object kept across calls and passes it to the oscillator calculator. AroonOscillatorData is the
 * only output-attributed series: it receives the results, and its count drives the incremental
 * start index. The AroonDown property has no input or output attribute, and Calculate never reads
 * it.
 */
using System;
using System.Linq;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Data;
using MelnoNor.Trading;


namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("AroonOscillator", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class AroonOscillator : AlgoIndicator
    {

        private int _Period_;
        private IIndicatorDataSeries _AroonUp_;
        private IIndicatorDataSeries _AroonDown_;
        private AroonOscillatorInfo _CalculationInfo_;

        public AroonOscillator()
        {
            CalculationInfo = new AroonOscillatorInfo();
        }

        [InputParameterAttribute("Periods", DefaultValue = 25)]
        public int Period { get { return _Period_; } set { _Period_ = value; } }

        /// <summary>
        /// Gets or sets the aroon down.
        /// </summary>
        /// <value>
        /// The aroon down.
        /// </value>
        public IIndicatorDataSeries AroonDown
        {
            // This getter and setter use the _AroonUp_ field. The _AroonDown_ field backs
            // AroonOscillatorData, so the two properties never share storage.
            get
            {
                return _AroonUp_;
            }

            set
            {
                _AroonUp_ = value;
            }
        }

        /// <summary>
        /// Gets or sets the aroon oscillator data.
        /// </summary>
        /// <value>
        /// The aroon oscillator data.
        /// </value>
        [OutputParameterAttribute("AroonOscillatorSeries", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries AroonOscillatorData
        {
            get
            {
                // The output series lives in _AroonDown_. Calculate reads it here both to hand it
                // to the calculator and to take its count.
                return _AroonDown_;
            }

            set
            {
                _AroonDown_ = value;
            }
        }


        /// <summary>
        /// Gets or sets the calculation information.
        /// </summary>
        /// <value>
        /// The calculation information.
        /// </value>
        public AroonOscillatorInfo CalculationInfo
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
            // Setup runs only on the first pass. Period changes made later are ignored, and
            // MainSeries and the output are captured once rather than on every call.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = default(CalculationSource);
                CalculationInfo.CalculationMode = IndicatorCalculationMode.None;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = AroonOscillatorData;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // With Period 25, the first pass starts at 25. Once AroonOscillatorData holds 75
            // values, the next pass starts at 25 + 75 = 100.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? ((CalculationInfo.CalculationPeriod) + AroonOscillatorData.Count) : CalculationInfo.CalculationPeriod;
            Trading.FinancialCalculators.Oscillators.AroonOscillator(CalculationInfo);


            // This is set only after the calculator call succeeds, so a throwing call leaves the
            // next one doing a full setup.
            CalculationInfo.IsResultHavingValue = true;

        }
    }


}
