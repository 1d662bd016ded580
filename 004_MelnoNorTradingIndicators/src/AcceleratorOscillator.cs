/*
 * Wraps the accelerator oscillator calculation as a chart indicator drawn in its own pane.
 * Calculate keeps one AcceleratorOscillatorInfo object across calls and hands it to
 * FinancialCalculators.Oscillators.AcceleratorOscillator, which writes into AC. On the first call
 * it copies the two periods, close-price mode, the main series and AC into that object. On every
 * call it refreshes the bar limit and start index. The IsResultHavingValue flag on the object
 * separates the first full pass from later incremental passes.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Data;
using MelnoNor.Trading;


namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("AcceleratorOscillator", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class AcceleratorOscillator : AlgoIndicator
    {

        private int _ShortPeriod_;
        private int _LongPeriod_;
        private IIndicatorDataSeries _AcceleratorOscillator_;
        private AcceleratorOscillatorInfo _CalculationInfo_;

        public AcceleratorOscillator()
        {
            CalculationInfo = new AcceleratorOscillatorInfo();
        }

        [InputParameterAttribute("ShortPeriod", DefaultValue = 5)]
        public int ShortPeriod { get { return _ShortPeriod_; } set { _ShortPeriod_ = value; } }

        [InputParameterAttribute("LongPeriod", DefaultValue = 34)]
        public int LongPeriod { get { return _LongPeriod_; } set { _LongPeriod_ = value; } }


        [OutputParameterAttribute("AcceleratorOscillator", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries AC { get { return _AcceleratorOscillator_; } set { _AcceleratorOscillator_ = value; } }


        /// <summary>
        /// Holds the settings and run state that Calculate shares between calls. Assigning a
        /// different object here also swaps the flag that Calculate tests before doing setup.
        /// </summary>
        public AcceleratorOscillatorInfo CalculationInfo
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
            // Setup runs only while the flag is false, so changing ShortPeriod or LongPeriod after
            // the first pass never reaches the calculator.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = ShortPeriod;
                CalculationInfo.CalcualtionLongPeriod = LongPeriod;
                CalculationInfo.CalculationSource = default(CalculationSource);
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = AC;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The first pass starts at bar 2. Later passes resume at AC.Count; for example, with
            // 98 values already in AC the run starts at index 98.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? AC.Count : 2;
            FinancialCalculators.Oscillators.AcceleratorOscillator(CalculationInfo);


            // This runs only after the calculator returns. If the call throws, the flag stays
            // false and the next call repeats the full setup.
            CalculationInfo.IsResultHavingValue = true;

        }
    }


}
