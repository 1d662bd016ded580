/*
 * Converts any indicator data series into an IndicatorInputSeries by copying each item's time and
 * value into a new list, keeping the series' enumeration order.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Shared;
using ClassResources;

namespace MelnoNor.Trading.Indicators
{
    public static class IndicatorExtensions
    {
        public static IndicatorInputSeries ToIndicatorInputDataList<T>(this T inputList) where T : IIndicatorDataSeries
        {
            IndicatorInputSeries series = new IndicatorInputSeries();
            foreach (IIndicatorData input in inputList)
            { series.Add(input.Time, input.Value); }
            return series;
        }
    }



}
