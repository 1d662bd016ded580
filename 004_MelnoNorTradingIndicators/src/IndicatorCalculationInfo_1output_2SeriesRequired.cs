/*
 * Extends the base calculation info with one extra readonly list of BarUpdate entries.
 */
using System.Collections.Generic;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class IndicatorCalculationInfo_1output_2SeriesRequired : IndicatorCalculationInfo
    {

        public readonly List<BarUpdate> ResultSeries2 = new List<BarUpdate>();
    }
}
