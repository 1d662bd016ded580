/*
 * Wraps the awesome oscillator calculation as a separate-pane indicator. A single
 * AwesomeOscillatorInfo object lives across calls. The first call loads it with the short and long
 * periods, close-price mode, the main series and the AO output. Every call then updates the bar
 * limit and start index and passes the object to
 * FinancialCalculators.Oscillators.AwesomeOscillator. The object's IsResultHavingValue flag
 * decides between full setup and an incremental run.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Data;
using MelnoNor.Trading;


namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("AwesomeOscillator", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class AwesomeOscillator : AlgoIndicator
    {

        private int _ShortPeriod_;
        private int _LongPeriod_;
        private IIndicatorDataSeries _AwesomeOscillator_;
        private AwesomeOscillatorInfo _CalculationInfo_;

        public AwesomeOscillator()
        {
            CalculationInfo = new AwesomeOscillatorInfo();
        }

        [InputParameterAttribute("ShortPeriod", DefaultValue = 5)]
        public int ShortPeriod { get { return _ShortPeriod_; } set { _ShortPeriod_ = value; } }

        [InputParameterAttribute("LongPeriod", DefaultValue = 34)]
        public int LongPeriod { get { return _LongPeriod_; } set { _LongPeriod_ = value; } }


        [OutputParameterAttribute("AwesomeOscillator%R", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries AO { get { return _AwesomeOscillator_; } set { _AwesomeOscillator_ = value; } }


        /// <summary>
        /// This object carries both the settings and the first-pass flag. Replacing it changes
        /// which branch the next Calculate takes.
        /// </summary>
        public AwesomeOscillatorInfo CalculationInfo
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
            // The periods are copied only here, so edits to ShortPeriod or LongPeriod after the
            // first call have no effect.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = ShortPeriod;
                CalculationInfo.CalcualtionLongPeriod = LongPeriod;
                CalculationInfo.CalculationSource = default(CalculationSource);
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = AO;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // Bar 2 starts the first pass. Later passes start at AO.Count; for example, 150 stored
            // values give a start of 150.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? AO.Count : 2;
            FinancialCalculators.Oscillators.AwesomeOscillator(CalculationInfo);


            // The flag is raised only after the calculator returns, so an exception leaves it
            // false.
            CalculationInfo.IsResultHavingValue = true;

        }
    }


}
