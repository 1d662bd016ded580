/*
 * Adaptive relative strength index on candle close prices. The first Calculate call stores the
 * period, source, mode, main series and ARSI output in one AdaptiveRelativeStrengthIndexInfo.
 * Every call then sets the row limit and start row and passes that info to
 * FinancialCalculators.Index.AdaptiveRelativeStrengthIndex, which fills ARSI.
 */
using System;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API;
using MelnoNor.Trading.Indicators;
using MelnoNor.Algo.Internal.Tools;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// AdaptiveRelativeStrengthIndex.html
    /// </summary>
    [Indicator("AdaptiveRelativeStrengthIndex", IsOverlay = false, IndicatorGroup = "Index")]
    public class AdaptiveRelativeStrengthIndex : AlgoIndicator
    {

        private int period;
        [InputParameter("Periods", DefaultValue = 14)]
        public int Period { get { return period; } set { period = value; } }

        private IIndicatorDataSeries arsi;
        [OutputParameter("AdaptiveRelativeStrengthIndex", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries ARSI { get { return arsi; } set { arsi = value; } }

        
        /// <summary>
        /// Built once in the constructor and kept between calls, so the settings and the first-pass
        /// flag persist from one Calculate to the next.
        /// </summary>
        private AdaptiveRelativeStrengthIndexInfo calculationInfo;
        public AdaptiveRelativeStrengthIndexInfo CalculationInfo { get { return calculationInfo; } set { calculationInfo = value; } }
        
        public AdaptiveRelativeStrengthIndex()
        {
            CalculationInfo = new AdaptiveRelativeStrengthIndexInfo();
        }

        public override void Calculate()
        {
            // Settings are copied only while the flag is false, so a Period changed after the
            // first Calculate is not passed on.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = CalculationSource.Candle;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = ARSI;

            }
            ///The record last row to calcualte is the last row of Main Series Record.
            CalculationInfo.CalculationLimitCount = MainSeries.Count;

            // Later passes resume at the count of values already in ARSI: with 100 values the
            // start row is 100. The first pass starts at row 0.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? ARSI.Count : 0;

            FinancialCalculators.Index.AdaptiveRelativeStrengthIndex(CalculationInfo);

            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
