/*
 * Produces a slow stochastic oscillator from closing prices over a user-set period and draws it in
 * its own pane. The info object binds MainSeries and the SSD output on the first call. Later calls
 * only update the bar count and start index, call the oscillator routine, and keep the result flag
 * set.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Indicators.Helpers;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo.Oscillators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("StochasticSlowOscillator", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class StochasticSlowOscillator : AlgoIndicator
    {
        #region Input Parameters

        [InputParameter("Periods", DefaultValue = 8)]
        public int Period { get; set; }

        #endregion

        #region Output Parameters   

        [OutputParameter("StochasticSlowOscillator", Color = "Red", Thickness = 1f)]
        public IIndicatorDataSeries SSD { get; set; }

        #endregion

        #region Calculation Information

        public StochasticSlowOscillatorInfo CalculationInfo { get; set; }

        #endregion

        public StochasticSlowOscillator()
        {
            CalculationInfo = new StochasticSlowOscillatorInfo();
        }

        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = default(MelnoNor.Algo.API.Indicators.CalculationSource);
                // The mode is fixed to ClosePrice, while CalculationSource stays at its enum
                // default, so no source choice is exposed.
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = SSD;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The first pass starts at index 2 whatever Period is. Later passes continue at
            // SSD.Count with no period offset, unlike the TRIX and Ultimate Oscillator wrappers.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? SSD.Count : 2;
            FinancialCalculators.Oscillators.StochasticSlowOscillator(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
