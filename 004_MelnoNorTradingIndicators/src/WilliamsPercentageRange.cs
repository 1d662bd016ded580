/*
 * Computes Williams %R from closing prices over a look-back period and shows it in a separate
 * pane. The period and the fixed mode are stored once in a WilliamsPercentageRangeInfo. The series
 * references, bar limit and start index are set on every call before
 * FinancialCalculators.Oscillators.WilliamsPercentageRange runs.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Indicators.Helpers;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo.Oscillators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("WilliamsPercentageRange", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class WilliamsPercentageRange : AlgoIndicator
    {
        #region Input Parameters

        [InputParameter("Periods", DefaultValue = 14)]
        public int Period { get; set; }

        #endregion

        #region Output Parameters   

        [OutputParameter("WilliamsPercentageRange", Color = "Green", Thickness = 1f)]
        public IIndicatorDataSeries WilliamsPctR { get; set; }

        #endregion

        #region Calculation Information

        public WilliamsPercentageRangeInfo CalculationInfo { get; set; }

        #endregion

        public WilliamsPercentageRange()
        {
            CalculationInfo = new WilliamsPercentageRangeInfo();
        }

        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = default(MelnoNor.Algo.API.Indicators.CalculationSource);
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
            }
            // Unlike the other wrappers, MainSeries and the output series are assigned on every
            // call, outside the first-run block. The info object therefore always refers to the
            // current property values.
            CalculationInfo.MainSeries = MainSeries;
            CalculationInfo.OutputSeries = WilliamsPctR;
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The default Period of 14 gives a first start of 14. With 60 stored values the next
            // start is 74.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? WilliamsPctR.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            FinancialCalculators.Oscillators.WilliamsPercentageRange(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
