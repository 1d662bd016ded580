/*
 * Feeds the host's main price series into a shared calculator that fills two output series, a
 * centre-of-gravity line and a lag line, drawn in a separate pane. The CenterOfGravityInfo created
 * in the constructor holds settings and series references across calls. The first Calculate binds
 * them once, and every call then refreshes the bar count and start index before handing the object
 * to the calculator.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Indicators.Helpers;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo.Others;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("CentreOfGravity", IsOverlay = false, IndicatorGroup = "Others")]
    public class CentreOfGravity : AlgoIndicator
    {
        #region Input Parameters

        [InputParameter("Length", DefaultValue = 10)]
        public int Length { get; set; }

        #endregion
        #region Output Parameters   

        [OutputParameter("CentreOfGravity", Color = "Red", Thickness = 1f)]
        public IIndicatorDataSeries CentreOfGravityData { get; set; }

        [OutputParameter("Lag", Color = "Blue", Thickness = 1f)]
        public IIndicatorDataSeries lagData { get; set; }

        #endregion

        #region Calculation Information

        public CenterOfGravityInfo CalculationInfo { get; set; }

        #endregion

        public CentreOfGravity()
        {
            CalculationInfo = new CenterOfGravityInfo();
            // The flag starts false so that the first Calculate runs the one-time setup block.
            CalculationInfo.IsResultHavingValue = false;
        }

        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Length;
                // The source is left at the enum's default value and the mode is fixed to Median,
                // so Length is the only setting that reaches the calculator.
                CalculationInfo.CalculationSource = default(MelnoNor.Algo.API.Indicators.CalculationSource);
                CalculationInfo.CalculationMode = IndicatorCalculationMode.Median;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.CentreOfGravityOutputSeries = CentreOfGravityData;
                CalculationInfo.LagOutputSeries = lagData;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The first run starts at CalculationPeriod, and later runs start past the values
            // already written. For example, Length 10 with 25 stored output values gives 25 + 10 =
            // 35.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? CentreOfGravityData.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            FinancialCalculators.Others.CenterOfGravity(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
