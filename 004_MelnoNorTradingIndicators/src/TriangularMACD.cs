/*
 * Computes a triangular MACD from closing prices using a short and a long period, and writes one
 * line in its own pane. Period1, Period2 and the series references go into a TMACDInfo on the
 * first call. Each later call moves the limit to the current bar count and resumes where the
 * output stopped.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Indicators.Helpers;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo.Oscillators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("TriangularMACD", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class  TriangularMACD: AlgoIndicator
    {
        #region Input Parameters

        [InputParameter("Period1", DefaultValue = 8)]
        public int Period1 { get; set; }

        [InputParameter("Period2", DefaultValue = 12)]
        public int Period2 { get; set; }

        #endregion

        #region Output Parameters   

        [OutputParameter("TriangularMACD", Color = "Red", Thickness = 1f)]
        public IIndicatorDataSeries TMACD { get; set; }

        #endregion

        #region Calculation Information

        public TMACDInfo CalculationInfo { get; set; }

        #endregion

        public TriangularMACD()
        {
            CalculationInfo = new TMACDInfo();
        }

        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period1;
                // Period2 feeds the long period and Period1 feeds CalculationPeriod. Nothing here
                // enforces an order between the two.
                CalculationInfo.CalcualtionLongPeriod = Period2;
                CalculationInfo.CalculationSource = default(MelnoNor.Algo.API.Indicators.CalculationSource);
                // The mode is fixed to ClosePrice and the source stays at its enum default.
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = TMACD;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The start is 2 on the first pass and TMACD.Count afterwards, with no period offset.
            // For example, 30 stored values resume at 30.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? TMACD.Count : 2;
            FinancialCalculators.Oscillators.TMACD(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
