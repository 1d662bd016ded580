/*
 * Exposes a vertical horizontal filter through IVerticalHorizontalFilter: Period reads the
 * inherited CalculationPeriod and Result returns OutputSeries. VerticalHorizontalFilterInputSeries
 * is created once per instance and has no setter.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Vertical horizontal filter settings.
    /// </summary>
    public class VerticalHorizontalFilterInfo : IndicatorCalculationInfoBase, IVerticalHorizontalFilter
    {
        public IndicatorInputSeries VerticalHorizontalFilterInputSeries { get; } = new IndicatorInputSeries();

        [OutputParameter("OutputSeries")]
        public IIndicatorDataSeries OutputSeries { get; set; }

        int IVerticalHorizontalFilter.Period => CalculationPeriod;
        IIndicatorDataSeries IVerticalHorizontalFilter.Result => OutputSeries;
    }
}
