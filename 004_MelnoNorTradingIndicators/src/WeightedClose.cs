/*
 * Fills the WeightedCloseData series from the main bar series through a WeightedCloseInfo object
 * handed to Others.WeightedClose. The object is set up once with the bar series and output series.
 * Every Calculate call then refreshes the bar count and the start record and runs the calculation.
 * It also sets the has-results flag that switches later calls to resuming.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("WeightedClose", IsOverlay = true, IndicatorGroup = "Others")]
    public class WeightedClose : AlgoIndicator
    {
        #region Private Variables 

        IIndicatorDataSeries weightedClose;
        WeightedCloseInfo calculationInfo;
        #endregion 

        #region Default Constructor 
        public WeightedClose()
        {
            CalculationInfo = new WeightedCloseInfo();
        }
        #endregion 

        #region Input-Output Parameters 

        [OutputParameter("WeightedClose", Color = "Yellow", Thickness = 1)]
        public IIndicatorDataSeries WeightedCloseData { get => weightedClose; set => weightedClose = value; }

        public WeightedCloseInfo CalculationInfo { get => calculationInfo; set => calculationInfo = value; }
        #endregion  
        #region Calculate 
        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationSource = CalculationSource.MainBarData;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.weightedCloseOutputSeries = WeightedCloseData;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // Starts at record 1, then at the output count plus one, so 25 values already written
            // means the next run starts at 26.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? WeightedCloseData.Count + 1 : 1;
            //perfrom the Required Calculations 
            Others.WeightedClose(CalculationInfo);
            // The flag stays clear if the calculation throws, so the next call repeats setup and
            // restarts at record 1.
            CalculationInfo.IsResultHavingValue = true;
        }
        #endregion 
    } 
}
