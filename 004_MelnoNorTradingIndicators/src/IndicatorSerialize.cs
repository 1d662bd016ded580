/*
 * Defines plain data holders for bar snapshots and time-stamped indicator values, plus static
 * helpers that fill them from a chart data series. The caller supplies a function that turns each
 * bar into the single value stored with it. One helper adds only the bars that are not yet
 * recorded, so repeated calls keep a BarUpdate list in step with a growing series. The other
 * clears its target and rebuilds it in full. Two overloads translate price-source enums into
 * IndicatorCalculationMode and fall back to None for any source they do not handle.
 */
using System;
using System.Collections.Generic;
using MelnoNor.Algo;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Indicators.Settings;
using MelnoNor.Algo.Chart;
using MelnoNor.Trading.Chart.Indicators;
using MelnoNor.Trading.Indicators;
using ClassResources;


namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Snapshot of one bar as copied by RefreshIndicator, holding its time, its prices and the one
    /// Value computed from it.
    /// </summary>
    public class BarUpdate
    {

        public BarUpdate()
        {
        }

        public DateTime TradeTime { get; set; }
        public double Value { get; set; }
        public string Name { get; set; }
        public double OpenPrice { get; set; }
        public double HighPrice { get; set; }
        public double LowPrice { get; set; }
        public double ClosePrice { get; set; }
        public double Volume { get; set; }
        public int TickVolume { get; set; }
    }
    public class IndicatorOutputData
    {
            public DateTime TradeTime { get; set; }
            public double Value { get; set; }
    }
    /// <summary>
    /// The two-argument Add wraps a time and a value into a new IndicatorInputData. The inherited
    /// one-argument Add still accepts a ready-made item.
    /// </summary>
    public class IndicatorInputSeries : List<IndicatorInputData>
    {
        public void Add(DateTime TradeTime, double value)
        {
            this.Add(new IndicatorInputData() { TradeTime = TradeTime, Value = value });
        }
    }
    public class IndicatorInputData
    {
        public DateTime TradeTime { get; set; }
        public double Value { get; set; }
    }
}
namespace MelnoNor.Trading.Indicators
{
    class Note
    {
        /// <summary>
        /// The defaults are a zero period, a zero value and an empty note text.
        /// </summary>
        public Note()
        {
            this.Period = 0;
            this.Value = 0;
            this.Note_ = "";
        }
        public int Period { get; set; }
        public double Value { get; set; }
        public string Note_ { get; set; }
    }
}
namespace MelnoNor.Trading.Indicators
{
    public class IndicatorDataInfo
    {
        /// <summary>
        /// Extends MainSeriesInfo in place and returns nothing. Existing entries are assumed to
        /// match the first bars of MainSeries in order.
        /// </summary>
        public static void RefreshIndicator(bool calculated, IChartDataSeries MainSeries, List<BarUpdate> MainSeriesInfo, Func<IBarUpdate, double> CustomFunction)
        {
            // The loop starts at the list's current length, so only newer bars are added. For
            // example, 5 entries and 8 bars add bars 5, 6 and 7. Entries already present are never
            // revised, and if the list is longer than the series, nothing changes.
            for (int i = MainSeriesInfo.Count; i < MainSeries.Count; i++)
            {
                MainSeriesInfo.Add(new BarUpdate()
                {
                    TradeTime = MainSeries[i].TradeTime,
                    Value = CustomFunction(MainSeries[i]),
                    Name = "mainSeries",
                    ClosePrice = MainSeries[i].ClosePrice,
                    HighPrice = MainSeries[i].HighPrice,
                    LowPrice = MainSeries[i].LowPrice,
                    OpenPrice = MainSeries[i].OpenPrice,
                    Volume = MainSeries[i].TickVolume,
                });
            }
        }

        public static void CopyIndicatorSeries(IChartDataSeries MainSeries, IndicatorInputSeries Inputseries, Func<IBarUpdate, double> CustomFunction)
        {
            // Clearing first makes this a full rebuild. Afterwards the list holds exactly one
            // entry per bar, in series order, each paired with the value CustomFunction gives for
            // that bar.
            Inputseries.Clear();
            foreach (var bar in MainSeries)
            {
                Inputseries.Add(bar.TradeTime, CustomFunction(bar));
            }
        }

        /// <summary>
        /// Maps the four single-price fields one to one. Any other SeriesValues member yields None,
        /// which callers must handle themselves.
        /// </summary>
        public static IndicatorCalculationMode GetMode(SeriesValues source)
        {
            switch (source)
            {
                case SeriesValues.OpenPrice:
                    return IndicatorCalculationMode.OpenPrice;
                case SeriesValues.HighPrice:
                    return IndicatorCalculationMode.HighPrice;
                case SeriesValues.LowPrice:
                    return IndicatorCalculationMode.LowPrice;
                case SeriesValues.ClosePrice:
                    return IndicatorCalculationMode.ClosePrice;
                default:
                    return IndicatorCalculationMode.None;
            }
        }
        
        /// <summary>
        /// Same mapping for CalculationSource, plus the three sources made of several prices; anything else gives None.
        /// </summary>
        public static IndicatorCalculationMode GetMode(CalculationSource source)
        {
            switch (source)
            {
                case CalculationSource.Open:
                    return IndicatorCalculationMode.OpenPrice;
                case CalculationSource.High:
                    return IndicatorCalculationMode.HighPrice;
                case CalculationSource.Low:
                    return IndicatorCalculationMode.LowPrice;
                case CalculationSource.Close:
                    return IndicatorCalculationMode.ClosePrice;
                case CalculationSource.Ohlc4:
                    return IndicatorCalculationMode.Ohlc4;
                case CalculationSource.Typical:
                    return IndicatorCalculationMode.Typical;
                case CalculationSource.Median:
                    return IndicatorCalculationMode.Median;
                default:
                    return IndicatorCalculationMode.None;
            }
        }
    }
}
