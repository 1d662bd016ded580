/*
 * Produces the Stock_RSI output series from the main bar series by passing a StochasticxRSIInfo
 * object to Others.StochasticxRSI. The period, bar series and output are set on the object once,
 * on the first pass. Each Calculate call then sets the bar count and the start record, runs the
 * calculation, and marks the object as holding results so the next call resumes.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("StochasticxRSI", IsOverlay = false, IndicatorGroup = "Others")]
    public class StochasticxRSI : AlgoIndicator
    {
        #region Private Variables 
        int period;
        IIndicatorDataSeries Stoc_RSI;
        StochasticxRSIInfo calculationInfo;
        #endregion 

        #region Default Constructor 
        public StochasticxRSI()
        {
            // This runs before CalculationInfo is assigned, so at that point the property is still
            // null.
            Initialize();
            CalculationInfo = new StochasticxRSIInfo();
        }
        #endregion 

        #region Input-Output Parameters 
        [InputParameter("Periods", DefaultValue = 14)]
        public int Period { get => period; set => period = value; }

        [OutputParameter("StochasticxRSI", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries Stock_RSI { get => Stoc_RSI; set => Stoc_RSI = value; }

        public StochasticxRSIInfo CalculationInfo { get => calculationInfo; set => calculationInfo = value; }
        #endregion  
        #region Calculate 
        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = CalculationSource.MainBarData;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.StochasticxRSIOutputSeries = Stock_RSI;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The start is offset by the period. With Period 14 the first pass starts at 14, and
            // after 30 output values the next pass starts at 44.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? Stock_RSI.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            //perform the Required Calculations 
            Others.StochasticxRSI(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
        #endregion 
    } 
}
