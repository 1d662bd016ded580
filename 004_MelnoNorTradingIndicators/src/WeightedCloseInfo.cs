using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Weighted close, (high + low + 2 * close) / 4, of each bar.
    /// </summary>
    public class WeightedCloseInfo : IndicatorCalculationInfoBase, IWeightedClose
    {

        [OutputParameter("weightedCloseOutputSeries")]
        public IIndicatorDataSeries weightedCloseOutputSeries { get; set; }

        IIndicatorDataSeries IWeightedClose.Result => weightedCloseOutputSeries;
    }
}
