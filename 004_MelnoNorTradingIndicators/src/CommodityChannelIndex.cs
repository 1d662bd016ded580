/*
 * Commodity channel index on candle close prices. The first Calculate stores the period, source,
 * mode, main series and CCI output in a CommodityChannelIndexInfo. Every call then sets the row
 * limit to the main series length, picks a start row offset by the period, and calls
 * FinancialCalculators.Index.CommodityChannelIndex to fill CCI.
 */
using System;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API;
using MelnoNor.Trading.Indicators;
using MelnoNor.Algo.Internal.Tools;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// CommodityChannelIndex.html
    /// </summary>
    [Indicator("CommodityChannelIndex", IsOverlay = false, IndicatorGroup = "Index")]
    public class CommodityChannelIndex : AlgoIndicator
    {

        private int period;
        [InputParameter("Periods", DefaultValue = 20)]
        public int Period { get { return period; } set { period = value; } }

        private IIndicatorDataSeries cci;
        [OutputParameter("CommodityChannelIndex", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries CCI { get { return cci; } set { cci = value; } }

        
        /// <summary>
        /// Built once in the constructor, it carries the settings and the first-pass flag across
        /// calls.
        /// </summary>
        private CommodityChannelIndexInfo calculationInfo;
        public CommodityChannelIndexInfo CalculationInfo { get { return calculationInfo; } set { calculationInfo = value; } }
        

        public CommodityChannelIndex()
        {
            CalculationInfo = new CommodityChannelIndexInfo();
        }

        public override void Calculate()
        {
            // Settings are set only while no result exists yet, so a later Period change is not
            // applied.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = CalculationSource.Candle;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = CCI;

            }
            ///The record last row to calcualte is the last row of Main Series Record.
            CalculationInfo.CalculationLimitCount = MainSeries.Count;

            // The start row is offset by the stored period. With Period 20 the first pass starts
            // at row 20, and with 30 CCI values already written the next pass starts at row 50.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? CCI.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;

            FinancialCalculators.Index.CommodityChannelIndex(CalculationInfo);

            CalculationInfo.IsResultHavingValue = true;

        }
    }
}
