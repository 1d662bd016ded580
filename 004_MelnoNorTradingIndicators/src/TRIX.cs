/*
 * Computes TRIX from a chosen price source over one period and shows it in a separate pane. A
 * TRIXInfo is set up once with the settings and series references. On every Calculate the bar
 * limit and resume index are refreshed, and FinancialCalculators.Oscillators.TRIX fills TRIXData.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Indicators.Helpers;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo.Oscillators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("TRIX", IsOverlay = false, IndicatorGroup = "Oscillators")]
    public class TRIX : AlgoIndicator
    {
        #region Input Parameters

        [InputParameter("Source", DefaultValue = MelnoNor.Algo.API.Indicators.CalculationSource.Close)]
        public MelnoNor.Algo.API.Indicators.CalculationSource Source { get; set; }

        [InputParameter("Periods", DefaultValue = 8)]
        public int Period { get; set; }

        #endregion

        #region Output Parameters   

        [OutputParameter("TRIX", Color = "Cyan", Thickness = 1f)]
        public IIndicatorDataSeries TRIXData { get; set; }

        #endregion

        #region Calculation Information

        public TRIXInfo CalculationInfo { get; set; }

        #endregion

        public TRIX()
        {
            CalculationInfo = new TRIXInfo();
        }

        public override void Calculate()
        {
            // Period and Source are read only on the first call, so later edits need the flag
            // cleared before they take effect.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = Source;
                // GetMode maps the Source choice to the calculator's mode, and both are captured
                // together.
                CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(Source);
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = TRIXData;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // With Period 8 the first start is 8. After 50 values are stored, the next start is 50
            // + 8 = 58.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? TRIXData.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            FinancialCalculators.Oscillators.TRIX(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
