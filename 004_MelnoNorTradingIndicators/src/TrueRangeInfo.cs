/*
 * Exposes the true range of each bar through ITrueRange: Result returns TrueRangeOutputSeries, the
 * only output, which is registered under an OutputParameter name with the same text.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// True range of each bar.
    /// </summary>
    public class TrueRangeInfo : IndicatorCalculationInfoBase, ITrueRange
    {

        [OutputParameter("TrueRangeOutputSeries")]
        public IIndicatorDataSeries TrueRangeOutputSeries { get; set; }

        IIndicatorDataSeries ITrueRange.Result => TrueRangeOutputSeries;
    }
}
