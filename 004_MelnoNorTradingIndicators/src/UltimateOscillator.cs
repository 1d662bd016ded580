/*
 * Computes the Ultimate Oscillator from closing prices over three cycle lengths and writes one
 * line in a separate pane. The cycles, series references and fixed close-price mode are stored in
 * an UltimateOscillatorInfo on the first call. Every call then sets the bar limit and a start
 * index and hands the object to FinancialCalculators.Oscillators.UltimateOscillator.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Indicators.Helpers;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo.Oscillators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("UltimateOscillator", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class UltimateOscillator : AlgoIndicator
    {
        #region Input Parameters

        [InputParameter("Cycle1", DefaultValue = 7)]
        public int Cycle1 { get; set; }

        [InputParameter("Cycle2", DefaultValue = 14)]
        public int Cycle2 { get; set; }

        [InputParameter("Cycle3", DefaultValue = 28)]
        public int Cycle3 { get; set; }

        #endregion

        #region Output Parameters   

        [OutputParameter("UltimateOscillator", Color = "Cyan", Thickness = 1f)]
        public IIndicatorDataSeries UltimateOscillatorData { get; set; }

        #endregion

        #region Calculation Information

        public UltimateOscillatorInfo CalculationInfo { get; set; }

        #endregion

        public UltimateOscillator()
        {
            CalculationInfo = new UltimateOscillatorInfo();
        }

        public override void Calculate()
        {
            // The cycles are read only once, so later edits need the flag cleared to take effect.
            if (!CalculationInfo.IsResultHavingValue)
            {
                // Cycle1, Cycle2 and Cycle3 map, in that order, to the short, long and signal
                // period fields.
                CalculationInfo.CalculationPeriod = Cycle1;
                CalculationInfo.CalcualtionLongPeriod = Cycle2;
                CalculationInfo.CalcualtionSignalPeriod = Cycle3;
                CalculationInfo.CalculationSource = default(MelnoNor.Algo.API.Indicators.CalculationSource);
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = UltimateOscillatorData;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The offset uses only Cycle1, through CalculationPeriod. The defaults give a first
            // start of 7, and with 100 stored values the next start is 107.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? UltimateOscillatorData.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            FinancialCalculators.Oscillators.UltimateOscillator(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
