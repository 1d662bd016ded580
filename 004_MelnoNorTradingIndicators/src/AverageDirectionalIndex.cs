/*
 * Average directional index with two outputs, ADX and ADXR. On the first Calculate it stores the
 * period, candle source, mode None, the main series and both output series in an
 * AverageDirectionalIndexInfo. Each call then sets the row limit and start row and calls
 * FinancialCalculators.Index.AverageDirectionalIndex to fill both series.
 */
using System;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API;
using MelnoNor.Trading.Indicators;
using MelnoNor.Algo.Internal.Tools;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// AverageDirectionalIndex.html
    /// </summary>
    [Indicator("AverageDirectionalIndex", IsOverlay = false, IndicatorGroup = "Index")]
    public class AverageDirectionalIndex : AlgoIndicator
    {

        private int period;
        [InputParameter("Periods", DefaultValue = 8)]
        public int Period { get { return period; } set { period = value; } }

        private IIndicatorDataSeries adx;
        [OutputParameter("AverageDirectionalIndex", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries ADX { get { return adx; } set { adx = value; } }

        private IIndicatorDataSeries adxr;
        [OutputParameter("AverageDirectionalIndexR", Color = "Blue", Thickness = 1)]
        public IIndicatorDataSeries ADXR { get { return adxr; } set { adxr = value; } }

        
        /// <summary>
        /// Created in the constructor and reused on every call, so it carries the settings and the
        /// first-pass flag across calls.
        /// </summary>
        private AverageDirectionalIndexInfo calculationInfo;
        public AverageDirectionalIndexInfo CalculationInfo { get { return calculationInfo; } set { calculationInfo = value; } }
        
        public AverageDirectionalIndex()
        {
            CalculationInfo = new AverageDirectionalIndexInfo();
        }

        public override void Calculate()
        {
            // The setup block runs only before the first pass, so later changes to Period or to
            // the output series are not picked up.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = CalculationSource.Candle;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.None;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.ADXSeries = ADX;
                CalculationInfo.ADXRSeries = ADXR;

            }
            ///The record last row to calcualte is the last row of Main Series Record.
            CalculationInfo.CalculationLimitCount = MainSeries.Count;

            // The resume point counts ADX only, not ADXR. With 40 ADX values the next pass starts
            // at row 40, and the first pass starts at 0.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? ADX.Count : 0;

            FinancialCalculators.Index.AverageDirectionalIndex(CalculationInfo);

            // Set only after the calculator returns, so the first pass always uses start row 0 and
            // the settings copied above.
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
