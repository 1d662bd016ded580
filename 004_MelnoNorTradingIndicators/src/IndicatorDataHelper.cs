/*
 * Factory methods that build indicator data series, each backed by a new DataFactory, either with
 * a name or without one.
 */
using MelnoNor.Algo.API;

namespace MelnoNor.Trading.Indicators
{
    public class IndicatorDataHelper
    {
        public static IIndicatorDataSeries CreateIndicatorDataSeries(string name) 
        {
            return new IndicatorSeries(new DataFactory(), name);
        }

        public static IIndicatorDataSeries CreateIndicatorDataSeries()
        {
            return new IndicatorSeries(new DataFactory());
        }
    }
}
