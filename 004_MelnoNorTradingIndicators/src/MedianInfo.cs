using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Median price, (high + low) / 2, of each bar.
    /// </summary>
    public class MedianInfo : IndicatorCalculationInfoBase, IMedian
    {

        [OutputParameter("MedianOutputSeries")]
        public IIndicatorDataSeries MedianOutputSeries { get; set; }

        IIndicatorDataSeries IMedian.Result => MedianOutputSeries;
    }
}
