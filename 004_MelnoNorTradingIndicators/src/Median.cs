/*
 * Writes a median series, computed from the main price series, directly onto the price chart with
 * no user inputs. MedianInfo keeps the series references from the first call, and each Calculate
 * resumes from the number of values already produced.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Indicators.Helpers;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo.Others;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("Median", IsOverlay = true, IndicatorGroup = "Others")]
    public class Median : AlgoIndicator
    {
        #region Output Parameters   

        [OutputParameter("Median", Color = "Green", Thickness = 1f)]
        public IIndicatorDataSeries MedianData { get; set; }

        #endregion

        #region Calculation Information

        public MedianInfo CalculationInfo { get; set; }

        #endregion

        public Median()
        {
            CalculationInfo = new MedianInfo();
        }

        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationSource = default(MelnoNor.Algo.API.Indicators.CalculationSource);
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.MedianOutputSeries = MedianData;                
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // There is no warm-up offset: the first pass starts at bar 0, and later passes start
            // at MedianData.Count. For example, 120 stored values means bar 120 is next.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? MedianData.Count : 0;
            FinancialCalculators.Others.Median(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
