/*
 * Average true range over candles. The first Calculate stores the period, candle source, mode
 * None, main series and AVTR output in an AverageTrueRangeInfo. Every call then sets the row limit
 * and a start row offset by the period, and calls FinancialCalculators.Index.AverageTrueRange to
 * fill AVTR.
 */
using System;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API;
using MelnoNor.Trading.Indicators;
using MelnoNor.Algo.Internal.Tools;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// AverageTrueRange.html
    /// </summary>
    [Indicator("AverageTrueRangeData", IsOverlay = false, IndicatorGroup = "Index")]
    public class AverageTrueRangeData : AlgoIndicator
    {
        
        private int period;
        [InputParameter("Period", DefaultValue = 14)]
        public int Period { get { return period; } set { period = value; } }

        private IIndicatorDataSeries avtr;
        [OutputParameter("AverageTrueRangeData", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries AVTR { get { return avtr; } set { avtr = value; } }

        /// <summary>
        /// Kept from construction onward, so the settings and the first-pass flag survive between
        /// calls.
        /// </summary>
        private AverageTrueRangeInfo calculationInfo;
        public AverageTrueRangeInfo CalculationInfo { get { return calculationInfo; } set { calculationInfo = value; } }
        
        public AverageTrueRangeData()
        {
            CalculationInfo = new AverageTrueRangeInfo();
        }

        public override void Calculate()
        {
            // Period is read only on this first pass. The start row below uses the stored
            // CalculationPeriod, not the current Period.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = CalculationSource.Candle;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.None;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.AverageTrueRangeOutputSeries = AVTR;

            }
            ///The record last row to calcualte is the last row of Main Series Record.
            CalculationInfo.CalculationLimitCount = MainSeries.Count;

            // The start row is shifted by the period. With Period 14 the first pass starts at row
            // 14, and once AVTR holds 50 values the next pass starts at row 64.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? AVTR.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;

            FinancialCalculators.Index.AverageTrueRange(CalculationInfo);

            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
