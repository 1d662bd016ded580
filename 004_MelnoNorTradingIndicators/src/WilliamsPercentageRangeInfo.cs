/*
 * Exposes Williams %R: IWilliamsPercentageRange.Period reads the inherited CalculationPeriod, and
 * WilliamsPercentage returns OutputSeries, which is null until something assigns it.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Williams %R settings.
    /// </summary>
    public class WilliamsPercentageRangeInfo : IndicatorCalculationInfoBase, IWilliamsPercentageRange
    {

        [OutputParameter("OutputSeries")]
        public IIndicatorDataSeries OutputSeries { get; set; }

        int IWilliamsPercentageRange.Period => CalculationPeriod;
        IIndicatorDataSeries IWilliamsPercentageRange.WilliamsPercentage => OutputSeries;
    }
}
