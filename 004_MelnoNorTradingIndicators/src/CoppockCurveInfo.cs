/*
 * Holds a Coppock curve calculation's settings: two rate-of-change periods, a weighted-average
 * period, the input series and three work series. The ICoppockCurve view maps ROCLong, ROCShort
 * and Result to RocLong, RocShort and CoppockCurveOutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Coppock curve settings: two rate-of-change periods and the weighted average period.
    /// </summary>
    public class CoppockCurveInfo : IndicatorCalculationInfoBase, ICoppockCurve
    {
        public IndicatorInputSeries CoppockCurveInputSeries { get; } = new IndicatorInputSeries();
        public int RocLong { get; set; }
        public int RocShort { get; set; }
        public int WMAPeriod { get; set; }
        /// <summary>
        /// These readonly fields are filled by their initializers, so callers can add points to
        /// them but cannot swap them for other series.
        /// </summary>
        public readonly IIndicatorDataSeries SMAseries = IndicatorDataHelper.CreateIndicatorDataSeries("SMAseries");
        public readonly IIndicatorDataSeries EMAseries = IndicatorDataHelper.CreateIndicatorDataSeries("EMAseries");
        public readonly IIndicatorDataSeries WMAseries = IndicatorDataHelper.CreateIndicatorDataSeries("WMAseries");

        [OutputParameter("CoppockCurveOutputSeries")]
        public IIndicatorDataSeries CoppockCurveOutputSeries { get; set; }

        int ICoppockCurve.ROCLong => RocLong;
        int ICoppockCurve.ROCShort => RocShort;
        IIndicatorDataSeries ICoppockCurve.Result => CoppockCurveOutputSeries;
    }
}
