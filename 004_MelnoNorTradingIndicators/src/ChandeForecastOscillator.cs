/*
 * Computes the Chande forecast oscillator in its own pane from a user-chosen price source. One
 * ChandeForecastOscillatorInfo object is kept across calls. The first call fills it with the
 * moving-average period and type, the regression period, the source, the derived mode and the
 * series. Every call then refreshes the bar limit and start index and runs
 * FinancialCalculators.Oscillators.ChandeForecastOscillator, which writes into CFO.
 */
using System;
using System.Linq;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Data;
using MelnoNor.Trading;


namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("ChandeForecastOscillator", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class ChandeForecastOscillator : AlgoIndicator
    {

        private CalculationSource _CalculationSource_;
        private int _MAPeriod_;
        private int _RegressionPeriod_;
        private MovingAverageType _MAType_;
        private IIndicatorDataSeries _ChandeForecastOscillator_;
        private IIndicatorDataSeries _AroonOscillator_;
        private ChandeForecastOscillatorInfo _CalculationInfo_;

        public ChandeForecastOscillator()
        {
            CalculationInfo = new ChandeForecastOscillatorInfo();
        }

        [InputParameterAttribute("Source", DefaultValue = CalculationSource.Close)]
        public CalculationSource Source { get { return _CalculationSource_; } set { _CalculationSource_ = value; } }

        [InputParameterAttribute("MAPeriod", DefaultValue = 1)]
        public int MAPeriod { get { return _MAPeriod_; } set { _MAPeriod_ = value; } }

        [InputParameterAttribute("RegressionPeriod", DefaultValue = 14)]
        public int RegressionPeriod { get { return _RegressionPeriod_; } set { _RegressionPeriod_ = value; } }

        [InputParameterAttribute("MAType", DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MAType { get { return _MAType_; } set { _MAType_ = value; } }


        [OutputParameterAttribute("ChandeForecastOscillator", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries CFO { get { return _ChandeForecastOscillator_; } set { _ChandeForecastOscillator_ = value; } }

        /// <summary>
        /// This property has no attribute, and Calculate neither reads nor writes it.
        /// </summary>
        public IIndicatorDataSeries AroonOscillator { get { return _AroonOscillator_; } set { _AroonOscillator_ = value; } }

        public ChandeForecastOscillatorInfo CalculationInfo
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
            // All inputs are copied only while the flag is false. Source, MAType and both periods
            // are fixed after the first pass.
            if (!CalculationInfo.IsResultHavingValue)
            {
                // MAPeriod, not RegressionPeriod, becomes CalculationPeriod, and only MAPeriod
                // feeds the start index below.
                CalculationInfo.CalculationPeriod = MAPeriod;
                CalculationInfo.RegressionPeriod = RegressionPeriod;
                CalculationInfo.CalculationSource = Source;
                // Unlike the fixed close-price oscillators, the mode here follows whichever Source
                // was chosen.
                CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(Source);
                CalculationInfo.MAType = MAType;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = CFO;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // With the default MAPeriod of 1, the first pass starts at 1. With 60 values in CFO,
            // the next pass starts at 61.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? ((CalculationInfo.CalculationPeriod) + CFO.Count) : CalculationInfo.CalculationPeriod;
            FinancialCalculators.Oscillators.ChandeForecastOscillator(CalculationInfo);


            // The flag is set only after the calculator succeeds, and it suppresses setup on later
            // calls.
            CalculationInfo.IsResultHavingValue = true;

        }
    }


}
