/*
 * Produces a percentage price oscillator, its signal line and a histogram from closing prices. It
 * does this by filling a PercentagePriceOscillatorInfo object and handing it to
 * Others.PercentagePriceOscillator. The three period inputs and the three output series are copied
 * into the object on the first Calculate call. Every call updates the bar count and the start
 * record before the calculation. The has-results flag set afterwards switches later calls to
 * resuming from the end of the PPO output.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("PercentagePriceOscillator", IsOverlay = false, IndicatorGroup = "Others")]
    public class PercentagePriceOscillator : AlgoIndicator
    {
        #region Private Variables 
        /// <summary>
        /// Period1, Period2 and Period3 are copied, in that order, into _12DayPeriod, _26DayPeriod
        /// and _SignalPeriod. The target names stay fixed whatever is entered, so a Period1 of 10
        /// still lands in _12DayPeriod.
        /// </summary>
        private int period1;
        private int period2;
        private int period3;
        private IIndicatorDataSeries ppodataSeries;
        private IIndicatorDataSeries signalLine;
        private IIndicatorDataSeries ppoHistogram;
        private PercentagePriceOscillatorInfo calculationInfo;
        #endregion 

        #region Default Constructor 
        public PercentagePriceOscillator()
        {
            CalculationInfo = new PercentagePriceOscillatorInfo();
        }
        #endregion 

        #region Input-Output Parameters 
        [InputParameter("Period1", DefaultValue = 12)]
        public int Period1 { get => period1; set => period1 = value; }

        [InputParameter("Period2", DefaultValue = 26)]
        public int Period2 { get => period2; set => period2 = value; }

        [InputParameter("Period3", DefaultValue = 9)]
        public int Period3 { get => period3; set => period3 = value; }

        [OutputParameter("PercentagePriceOscillator", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries PPO { get => ppodataSeries; set => ppodataSeries = value; }

        [OutputParameter("SignalLine", Color = "Blue", Thickness = 1)]
        public IIndicatorDataSeries SignalLine { get => signalLine; set => signalLine = value; }

        [OutputParameter("PPOHistogram", Color = "Green", Thickness = 1)]
        public IIndicatorDataSeries PPOHistogram { get => ppoHistogram; set => ppoHistogram = value; }

        public PercentagePriceOscillatorInfo CalculationInfo { get => calculationInfo; set => calculationInfo = value; }
        #endregion  
        #region Calculate 
        public override void Calculate()
        {
            // Periods and output series are set only while the flag is clear, so edits after the
            // first successful pass are not picked up.
            if (!CalculationInfo.IsResultHavingValue)
            {
                //Initialize The Variables 
                CalculationInfo._12DayPeriod = Period1;
                CalculationInfo._26DayPeriod = Period2;
                CalculationInfo._SignalPeriod = Period3;
                CalculationInfo.CalculationSource = CalculationSource.MainBarData;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.PPOOutputSeries = PPO;
                CalculationInfo.SignalSeries = SignalLine;
                CalculationInfo.PPOHistogramSeries = PPOHistogram;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The first pass starts at record 2. Later passes start at the PPO count, so with 40
            // PPO values the next run starts at 40. SignalLine and PPOHistogram are not counted
            // here.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? PPO.Count : 2;
            //Perform The Required Calculatuions
            Others.PercentagePriceOscillator(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
        #endregion 
    }  
}
