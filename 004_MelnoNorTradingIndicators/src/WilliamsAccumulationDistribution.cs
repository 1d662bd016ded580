/*
 * Fills the WilliamsADData series from the main bar series by handing a
 * WilliamsAccumulationDistributionInfo object to Others.WilliamsAccumulationDistribution. It has
 * no input parameters. The object receives the source, bar series and output on the first
 * Calculate call. Every call then updates the bar count and start record, runs the calculation,
 * and sets the has-results flag.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("WilliamsAccumulationDistribution", IsOverlay = false, IndicatorGroup = "Others")]
    public class WilliamsAccumulationDistribution : AlgoIndicator
    {
        #region Private Variables

        IIndicatorDataSeries williamsAdData;
        WilliamsAccumulationDistributionInfo calculationInfo;
        #endregion

        #region Default Constructor
        public WilliamsAccumulationDistribution()
        {
            CalculationInfo = new WilliamsAccumulationDistributionInfo();
        }
        #endregion

        #region Input-Output Parameters

        [OutputParameter("WilliamsADData", Color = "Yellow", Thickness = 1)]
        public IIndicatorDataSeries WilliamsADData { get => williamsAdData; set => williamsAdData = value; }

        public WilliamsAccumulationDistributionInfo CalculationInfo { get => calculationInfo; set => calculationInfo = value; }
        #endregion
        #region Calculate
        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                // No CalculationMode is assigned here, so the object keeps whatever mode it
                // already holds.
                CalculationInfo.CalculationSource = CalculationSource.MainBarData;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.williamsAccumulationOutputSeries = WilliamsADData;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The first pass starts at record 1, then one past the output count, so 5 values gives
            // a start of 6.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? WilliamsADData.Count + 1 : 1;
            //perfrom the Required Calculations 
            Others.WilliamsAccumulationDistribution(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
        #endregion
    }
}
