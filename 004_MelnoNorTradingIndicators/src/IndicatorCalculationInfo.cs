using System;
using System.Collections.Generic;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.Internal.Tools;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// One Result Series + One Mandatory Series, and the bars copied from the main series.
    /// </summary>
    public class IndicatorCalculationInfo : IndicatorCalculationInfoBase
    {
        /// <summary>
        /// The first-pass-done flag under the name the volume indicators use.
        /// </summary>
        public bool IsCalculatedFully { get => IsResultHavingValue; set => IsResultHavingValue = value; }

        public bool IsExternalRefernce { get; set; }

        public IIndicatorDataSeries Result1 { get; set; }

        public readonly List<BarUpdate> ResultSeries1 = new List<BarUpdate>();

        public readonly List<BarUpdate> MainSeriesInfo = new List<BarUpdate>();
    }

    /// <summary>
    /// One Result Series + Another 3 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_1output_3SeriesRequired : IndicatorCalculationInfo_1output_2SeriesRequired
    {
        /// <summary>
        /// Holds the third mandatory series; each deeper class in this chain appends one more list,
        /// so the numbered suffix matches the count of series the class carries.
        /// </summary>
        public readonly List<BarUpdate> ResultSeries3 = new List<BarUpdate>();
        /// <summary>
        /// Rolling window of recent prices kept between calls, so an incremental calculation can
        /// resume without rereading earlier bars; it starts empty on a new instance.
        /// </summary>
        public Queue<double> PriceQueue = new Queue<double>();
        /// <summary>
        /// Running moving-average state carried across calls; it starts at zero, so a calculation
        /// that reads it before the first full window sees zero.
        /// </summary>
        public double SMA = 0;
    }

    /// <summary>
    /// One Result Series + Another 4 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_1output4SeriesRequired : IndicatorCalculationInfo_1output_3SeriesRequired
    {
        /// <summary>
        /// Fourth mandatory series, added on top of the three inherited ones.
        /// </summary>
        public readonly List<BarUpdate> ResultSeries4 = new List<BarUpdate>();
    }

    /// <summary>
    /// One Result Series + Another 5 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_1output5SeriesRequired : IndicatorCalculationInfo_1output4SeriesRequired
    {
        /// <summary>
        /// Fifth mandatory series; later classes that derive from this one inherit it.
        /// </summary>
        public readonly List<BarUpdate> ResultSeries5 = new List<BarUpdate>();
    }

    /// <summary>
    /// Two Intger Period + 5 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_2Period5SeriesRequired : IndicatorCalculationInfo_1output5SeriesRequired
    {
        /// <summary>
        /// Gets or sets the calcualtion signal periods.  Signal or Short, Fast.  Usually this is the Period carrying out Simple Moving Average.
        /// </summary>
        /// <value>
        /// The calcualtion signal periods.
        /// </value>
        public int CalcualtionSignalPeriods { get; set; }

        /// <summary>
        /// Gets or sets the calcualtion long period.  Long, Slow.  Usually this is the Period carrying out Exponential Moving Average.
        /// </summary>
        /// <value>
        /// The calcualtion long period.
        /// </value>
        public int CalcualtionLongPeriod { get; set; }
    }

    /// <summary>
    /// One Result + Another 6 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_1output6SeriesRequired : IndicatorCalculationInfo_1output5SeriesRequired
    {
        /// <summary>
        /// Sixth mandatory series for the output-plus-six layout.
        /// </summary>
        public readonly List<BarUpdate> ResultSeries6 = new List<BarUpdate>();
    }

    /// <summary>
    /// Two Intger Period + 6 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_2Period6SeriesRequred : IndicatorCalculationInfo_1output6SeriesRequired
    {
        /// <summary>
        /// Gets or sets the calcualtion signal periods.  Signal or Short, Fast.  Usually this is the Period carrying out Simple Moving Average.
        /// </summary>
        /// <value>
        /// The calcualtion signal periods.
        /// </value>
        public int CalcualtionSignalPeriods { get; set; }

        /// <summary>
        /// Gets or sets the calcualtion long period.  Long, Slow.  Usually this is the Period carrying out Exponential Moving Average.
        /// </summary>
        /// <value>
        /// The calcualtion long period.
        /// </value>
        public int CalcualtionLongPeriod { get; set; }
    }

    /// <summary>
    /// 4 Calculation Periods + One Moving Average Type + One Result + Another 13 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_4Period13SeriesRequred : IndicatorCalculationInfo_2Output_11SeriesRequired
    {
        /// <summary>
        /// Second to fourth periods, alongside the period inherited from the base info; each one
        /// sizes its own window.
        /// </summary>
        public int CalcualtionPeriod2 { get; set; }
        public int CalcualtionPeriod3 { get; set; }
        public int CalcualtionPeriod4 { get; set; }

        /// <summary>
        /// Chooses which moving-average kind this layout applies.
        /// </summary>
        public MovingAverageType DMAType { get; set; }

        /// <summary>
        /// Twelfth and thirteenth series, extending the eleven series of the base class.
        /// </summary>
        public readonly List<BarUpdate> ResultSeries12 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries13 = new List<BarUpdate>();

        /// <summary>
        /// Separate running average for the fourth period, kept apart from the inherited average
        /// fields so the windows do not overwrite each other.
        /// </summary>
        public double SMA4 = 0;
    }

    /// <summary>
    /// Two Result Series + Another 3 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_2Output_3SeriesRequired : IndicatorCalculationInfo_1output_3SeriesRequired
    {
        /// <summary>
        /// Gets or sets the result2.
        /// </summary>
        /// <value>
        /// The result2.
        /// </value>
        public IIndicatorDataSeries Result2 { get; set; }
    }

    /// <summary>
    /// Two Result Series + Another 4 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_2Output_4SeriesRequired : IndicatorCalculationInfo_1output4SeriesRequired
    {
        /// <summary>
        /// Gets or sets the result2.
        /// </summary>
        /// <value>
        /// The result2.
        /// </value>
        public IIndicatorDataSeries Result2 { get; set; }
    }

    /// <summary>
    /// Three Integer Period + 4 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_3Period4SeriesRequired : IndicatorCalculationInfo_2Output_4SeriesRequired
    {
        /// <summary>
        /// Gets or sets the calcualtion signal periods.  Signal or Short, Fast.  Usually this is the Period carrying out Simple Moving Average.
        /// </summary>
        /// <value>
        /// The calcualtion signal periods.
        /// </value>
        public int CalcualtionSignalPeriods { get; set; }

        /// <summary>
        /// Gets or sets the calcualtion long period.  Long, Slow.  Usually this is the Period carrying out Exponential Moving Average.
        /// </summary>
        /// <value>
        /// The calcualtion long period.
        /// </value>
        public int CalcualtionLongPeriod { get; set; }
        



        /// <summary>
        /// Second running average, used next to the inherited one when two periods are averaged at
        /// once.
        /// </summary>
        public double SMA2 = 0;
    }

    /// <summary>
    /// Three Integer Period + 5 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_3Period5SeriesRequired : IndicatorCalculationInfo_3Period4SeriesRequired
    {
        /// <summary>
        /// Gets or sets the result3.
        /// </summary>
        /// <value>
        /// The result3.
        /// </value>
        public IIndicatorDataSeries Result3 { get; set; }
        /// <summary>
        /// This declaration hides the ResultSeries5 inherited through the four-series branch, so
        /// base-typed and derived-typed references reach two different lists.
        /// </summary>
        public readonly List<BarUpdate> ResultSeries5 = new List<BarUpdate>();
    }

    /// <summary>
    /// Five Output Series(Not Include Main Series) + Another 5 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_5Output_5SeriesRequired : IndicatorCalculationInfo_3Period5SeriesRequired
    {
        /// <summary>
        /// Gets or sets the result4.
        /// </summary>
        /// <value>
        /// The result4.
        /// </value>
        public IIndicatorDataSeries Result4 { get; set; }

        /// <summary>
        /// Gets or sets the result5.
        /// </summary>
        /// <value>
        /// The result5.
        /// </value>
        public IIndicatorDataSeries Result5 { get; set; }
    }

    /// <summary>
    /// Three Integer Period + 6 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_3Period6SeriesRequired : IndicatorCalculationInfo_3Period5SeriesRequired
    {
        /// <summary>
        /// Running-average state for a further period; it starts at zero like the other average
        /// fields.
        /// </summary>
        public double SMA1 = 0;
        /// <summary>
        /// Sixth series for the three-period layout.
        /// </summary>
        public readonly List<BarUpdate> ResultSeries6 = new List<BarUpdate>();
    }

    /// <summary>
    /// Three Result Series + Another 5 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_3Output_5Result : IndicatorCalculationInfo_1output5SeriesRequired
    {
        /// <summary>
        /// Gets or sets the result2.
        /// </summary>
        /// <value>
        /// The result2.
        /// </value>
        public IIndicatorDataSeries Result2 { get; set; }

        /// <summary>
        /// Gets or sets the result3.
        /// </summary>
        /// <value>
        /// The result3.
        /// </value>
        public IIndicatorDataSeries Result3 { get; set; }
    }

    /// <summary>
    /// Adds no members; the type alone picks a variant when an info object is passed by type.
    /// </summary>
    public class IndicatorCalculationInfo_3Output_5Result_UseSMA: IndicatorCalculationInfo_3Output_5Result
    {
    }

    /// <summary>
    /// One Result Series + Another 6 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_1output_6SeriesRequired : IndicatorCalculationInfo_1output5SeriesRequired
    {
        /// <summary>
        /// Sixth series for the one-output chain that goes on to seven and eight series.
        /// </summary>
        public readonly List<BarUpdate> ResultSeries6 = new List<BarUpdate>();
    }

    /// <summary>
    /// Three Result Series + Three Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo3Output_6ResultSeries : IndicatorCalculationInfo_3Output_3SeriesRequired
    {
        /// <summary>
        /// Fourth to sixth series, added on top of the three-output, three-series base.
        /// </summary>
        public readonly List<BarUpdate> ResultSeries4 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries5 = new List<BarUpdate>();
        public readonly List<BarUpdate> ResultSeries6 = new List<BarUpdate>();
    }

    /// <summary>
    /// One Result Series + Another 7 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_1output_7SeriesRequired : IndicatorCalculationInfo_1output_6SeriesRequired
    {
        /// <summary>
        /// Seventh mandatory series.
        /// </summary>
        public readonly List<BarUpdate> ResultSeries7 = new List<BarUpdate>();
    }

    /// <summary>
    /// One Result Series + Another 8 Mandatory Series.
    /// </summary>
    public class IndicatorCalculationInfo_1output8SeriesRequired : IndicatorCalculationInfo_1output_7SeriesRequired
    {
        /// <summary>
        /// Eighth mandatory series.
        /// </summary>
        public readonly List<BarUpdate> ResultSeries8 = new List<BarUpdate>();
    }
    /// <summary>
    /// The nine, ten and eleven result classes each add one further series list to the chain.
    /// </summary>
    public class IndicatorCalculationInfo_9Result : IndicatorCalculationInfo_1output8SeriesRequired
    {
        public readonly List<BarUpdate> ResultSeries9 = new List<BarUpdate>();
    }
    public class IndicatorCalculationInfo_10Result : IndicatorCalculationInfo_9Result
    {
        public readonly List<BarUpdate> ResultSeries10 = new List<BarUpdate>();
    }
    public class IndicatorCalculationInfo_11Result : IndicatorCalculationInfo_10Result
    {
        public readonly List<BarUpdate> ResultSeries11 = new List<BarUpdate>();
    }
    
    
    
}
