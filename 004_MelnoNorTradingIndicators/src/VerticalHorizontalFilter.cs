/*
 * Computes the vertical horizontal filter from closing prices over one period and shows it in a
 * separate pane. A VerticalHorizontalFilterInfo receives the period, the fixed close-price mode
 * and the series references on the first call. Each Calculate then updates the bar count, computes
 * a resume index and calls FinancialCalculators.Oscillators.VerticalHorizontalFilter, after which
 * the flag is set.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Indicators.Helpers;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo.Oscillators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("VerticalHorizontalFilter", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class VerticalHorizontalFilter : AlgoIndicator
    {
        #region Input Parameters

        [InputParameter("Periods", DefaultValue = 8)]
        public int Period { get; set; }

        #endregion

        #region Output Parameters   

        [OutputParameter("VerticalHorizontalFilter", Color = "Cyan", Thickness = 1f)]
        public IIndicatorDataSeries VerticalHorizontalFilterData { get; set; }

        #endregion

        #region Calculation Information

        public VerticalHorizontalFilterInfo CalculationInfo { get; set; }

        #endregion

        public VerticalHorizontalFilter()
        {
            CalculationInfo = new VerticalHorizontalFilterInfo();
        }

        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = default(MelnoNor.Algo.API.Indicators.CalculationSource);
                // The mode is fixed to ClosePrice and the source is left at its enum default, so
                // no source input is exposed.
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = VerticalHorizontalFilterData;
            }
            // The limit is refreshed on every call so that newly arrived bars are included.
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The first start equals Period, 8 by default. After 20 stored values the next start
            // is 28.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? VerticalHorizontalFilterData.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            FinancialCalculators.Oscillators.VerticalHorizontalFilter(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
