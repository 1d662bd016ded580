/*
 * Extends the three-output info with six more BarUpdate lists, ResultSeries4 through 9, and three
 * SMA values that start at zero. These SMA fields share names with those in the 11-series class,
 * but the two hierarchies declare them separately.
 */
using System;
using System.Collections.Generic;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class IndicatorCalculationInfo_3Output_9SeriesRequired : IndicatorCalculationInfo_3Output_3SeriesRequired
    {
        public readonly List<BarUpdate> ResultSeries4 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries5 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries6 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries7 = new List<BarUpdate>();

        public readonly List<BarUpdate> ResultSeries8 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries9 = new List<BarUpdate>();


        public Double SMA1 = 0, SMA2 = 0, SMA3 = 0;
    }
}
