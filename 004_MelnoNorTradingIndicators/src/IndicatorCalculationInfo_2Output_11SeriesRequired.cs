/*
 * Builds a chain of calculation-info classes, each deriving from the previous one and adding more
 * BarUpdate lists. The 11-series class adds ResultSeries3 through 11 and three SMA values on top
 * of the two-result base. The 13-, 15- and 20-series classes then add two, two and five more
 * lists. Because of this chain, a 20-series instance carries every earlier list and the SMA
 * fields, so it can be passed wherever a smaller class is expected.
 */
using System;
using System.Collections.Generic;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class IndicatorCalculationInfo_2Output_11SeriesRequired : IndicatorCalculationInfo_2Output_2Result
    {

        /// <summary>
        /// readonly fixes each list reference at construction, but entries can still be added or
        /// removed.
        /// </summary>
        public readonly List<BarUpdate> ResultSeries3 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries4 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries5 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries6 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries7 = new List<BarUpdate>();

        public readonly List<BarUpdate> ResultSeries8 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries9 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries10 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries11 = new List<BarUpdate>();

        /// <summary>
        /// These start at zero and are plain mutable fields, so any running value belongs to this
        /// instance and is lost when a new info object is created.
        /// </summary>
        public Double SMA1 = 0, SMA2 = 0, SMA3 = 0;
    }


    public class IndicatorCalculationInfo_2Output_13SeriesRequired : IndicatorCalculationInfo_2Output_11SeriesRequired
    {
        public readonly List<BarUpdate> ResultSeries12 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries13 = new List<BarUpdate>();
    }

    public class IndicatorCalculationInfo_2Output_15SeriesRequired : IndicatorCalculationInfo_2Output_13SeriesRequired
    {
        public readonly List<BarUpdate> ResultSeries14 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries15 = new List<BarUpdate>();



    }

    public class IndicatorCalculationInfo_2Output_20SeriesRequired : IndicatorCalculationInfo_2Output_15SeriesRequired
    {
        public readonly List<BarUpdate> ResultSeries16 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries17 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries18 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries19 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries20 = new List<BarUpdate>();

    }

}
