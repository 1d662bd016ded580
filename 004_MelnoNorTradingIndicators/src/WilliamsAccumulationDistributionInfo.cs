/*
 * Exposes the Williams accumulation/distribution line through IWilliamsAccumulationDistribution,
 * whose Result returns williamsAccumulationOutputSeries; the property has a lowercase name, which
 * its OutputParameter name repeats exactly.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Williams accumulation/distribution line.
    /// </summary>
    public class WilliamsAccumulationDistributionInfo : IndicatorCalculationInfoBase, IWilliamsAccumulationDistribution
    {

        [OutputParameter("williamsAccumulationOutputSeries")]
        public IIndicatorDataSeries williamsAccumulationOutputSeries { get; set; }

        IIndicatorDataSeries IWilliamsAccumulationDistribution.Result => williamsAccumulationOutputSeries;
    }
}
