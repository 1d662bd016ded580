/*
 * Fills the TypicalPriceData series from the main bar series by passing a TypicalPriceInfo object
 * to Others.TypialPrice. It takes no inputs. The first Calculate call wires the source, mode, bar
 * series and output into the object. Each call then sets the bar count and start record, runs the
 * calculation, and marks the object as holding results.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("TypicalPrice", IsOverlay = true, IndicatorGroup = "Others")]
    public class TypicalPrice : AlgoIndicator
    {
        #region Private Variables 
        IIndicatorDataSeries typicalPrice;
        TypicalPriceInfo calculationInfo;
        #endregion 

        #region Default Constructor 
        public TypicalPrice()
        {
            CalculationInfo = new TypicalPriceInfo();
        }
        #endregion 

        #region Input-Output Parameters 

        [OutputParameter("TypicalPrice", Color = "Blue", Thickness = 1)]
        public IIndicatorDataSeries TypicalPriceData { get => typicalPrice; set => typicalPrice = value; }

        public TypicalPriceInfo CalculationInfo { get => calculationInfo; set => calculationInfo = value; }
        #endregion  
        #region Calculate 
        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationSource = CalculationSource.MainBarData;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.TypicalPriceOutputSeries = TypicalPriceData;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The first pass starts at record 1, and later passes start one past the output count.
            // With 10 values written, the next run starts at record 11.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? TypicalPriceData.Count + 1 : 1;
            //perform Required Calculations By passing Calculation Info 
            Others.TypialPrice(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
        #endregion 
    } 
}
