/*
 * Computes a Coppock curve from a user-chosen price source, using two rate-of-change periods and a
 * weighted moving average period, and writes one output series. Settings and series references are
 * copied into a CoppockCurveInfo once. Every Calculate then refreshes the bar limit and start
 * index and passes the object to FinancialCalculators.Others.CoppockCurve.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Indicators.Helpers;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo;
using MelnoNor.Trading.FinancialCalculators.ParameterInfo.Others;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("CoppockCurve", IsOverlay = false, IndicatorGroup = "Others")]
    public class CoppockCurve : AlgoIndicator
    {
        #region Input Parameters

        [InputParameter("Source", DefaultValue = MelnoNor.Algo.API.Indicators.CalculationSource.Close)]
        public MelnoNor.Algo.API.Indicators.CalculationSource Source { get; set; }

        [InputParameter("Roc Period Long", DefaultValue = 14)]
        public int RocLong { get; set; }

        [InputParameter("Roc Period Short", DefaultValue = 11)]
        public int RocShort { get; set; }

        [InputParameter("WMAPeriod", DefaultValue = 10)]
        public int WMAPeriod { get; set; }

        #endregion

        #region Output Parameters   

        [OutputParameter("CoppockCurve", Color = "Cyan", Thickness = 1f)]
        public IIndicatorDataSeries CoppockCurveData { get; set; }

        #endregion

        #region Calculation Information

        /// <summary>
        /// Keeps state between calls, and IsResultHavingValue records whether the first pass has
        /// already run.
        /// </summary>
        public CoppockCurveInfo CalculationInfo { get; set; }

        #endregion

        public CoppockCurve()
        {
            CalculationInfo = new CoppockCurveInfo();
        }

        public override void Calculate()
        {
            // Inputs are captured only on the first call, so later changes to RocLong, RocShort,
            // WMAPeriod or Source do not reach the calculator while the flag stays true.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.RocLong = RocLong;
                CalculationInfo.RocShort = RocShort;
                CalculationInfo.WMAPeriod = WMAPeriod;
                CalculationInfo.CalculationSource = Source;
                // The calculation mode is derived from Source through IndicatorDataInfo.GetMode,
                // so the two fields are always set together.
                CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(Source);
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.CoppockCurveOutputSeries = CoppockCurveData;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The offset comes from the info object's CalculationPeriod, not from RocLong or
            // WMAPeriod. With 40 stored values and a period p, the next start is 40 + p.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? CoppockCurveData.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            FinancialCalculators.Others.CoppockCurve(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
