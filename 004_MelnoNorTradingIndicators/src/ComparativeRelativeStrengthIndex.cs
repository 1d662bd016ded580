/*
 * Comparative relative strength over candles with mode None. The first Calculate stores the
 * period, source, mode, main series and ComparativeRSI output in a
 * ComparativeRelativeStrengthInfo. Every call then sets the row limit and a start row offset by
 * the period, and calls FinancialCalculators.Index.ComparativeRelativeStrength to fill the output.
 */
using System;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API;
using MelnoNor.Trading.Indicators;
using MelnoNor.Algo.Internal.Tools;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// ComparativeRelativeStrengthIndex.html
    /// </summary>
    [Indicator("ComparativeRelativeStrengthIndex", IsOverlay = false, IndicatorGroup = "Index")]
    public class ComparativeRelativeStrengthIndex : AlgoIndicator
    {

        private int period;
        [InputParameter("Periods", DefaultValue = 8)]
        public int Period { get { return period; } set { period = value; } }

        private IIndicatorDataSeries comparativeRSI;
        [OutputParameter("ComparativeRelativeStrengthIndex", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries ComparativeRSI { get { return comparativeRSI; } set { comparativeRSI = value; } }

        
        /// <summary>
        /// Created in the constructor and reused, so its settings and the first-pass flag carry
        /// over between Calculate calls.
        /// </summary>
        private ComparativeRelativeStrengthInfo calculationInfo;
        public ComparativeRelativeStrengthInfo CalculationInfo { get { return calculationInfo; } set { calculationInfo = value; } }
        
        public ComparativeRelativeStrengthIndex()
        {
            CalculationInfo = new ComparativeRelativeStrengthInfo();
        }

        public override void Calculate()
        {
            // The setup runs only before the flag is set, so the period and series chosen then
            // stay fixed afterward.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = CalculationSource.Candle;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.None;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = ComparativeRSI;

            }
            ///The record last row to calcualte is the last row of Main Series Record.
            CalculationInfo.CalculationLimitCount = MainSeries.Count;

            // The start row is shifted by the stored period. With Period 8 the first pass starts
            // at row 8, and with 12 output values the next pass starts at row 20.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? ComparativeRSI.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;

            FinancialCalculators.Index.ComparativeRelativeStrength(CalculationInfo);

            // Set after the calculator call, so the next call takes the resume branch above.
            CalculationInfo.IsResultHavingValue = true;

        }
    }
}
