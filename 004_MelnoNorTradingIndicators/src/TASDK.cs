/*
 * Provides shared helpers for indicator calculations over BarUpdate series. These cover comparison
 * and normalization, a population standard deviation over a trailing window, copying new results
 * into an output series, and rolling highest-high and lowest-low windows. The static methods keep
 * no state, so callers pass both the input and output collections and choose the indexes.
 */
using System;
using System.Collections.Generic;
using MelnoNor.Utility;
using MelnoNor.Trading;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;

namespace MelnoNor.Trading.Indicators
{
    class TASDK : IndicatorDataInfo
    {
        public TASDK()
        {
        }
        /// <summary>
        /// Returns the larger value, or defValue when the two compare equal rather than either
        /// input.
        /// </summary>
        public T max<T>(T Value1, T Value2, T defValue) where T : IComparable
        {
            if (Value1.CompareTo(Value2) > 0)
                return Value1;
            else if (Value1.CompareTo(Value2) < 0)
                return Value2;
            else
                return defValue;
        }

        /// <summary>
        /// Returns the smaller value, or defValue on a tie.
        /// </summary>
        public T min<T>(T Value1, T Value2, T defValue) where T : IComparable
        {
            if (Value1.CompareTo(Value2) > 0)
                return Value2;
            else if (Value1.CompareTo(Value2) < 0)
                return Value1;
            else
                return defValue;
        }
        
        /// <summary>
        /// Maps a value onto 0..1 relative to the range, e.g. max 10, min 2 and value 6 give 0.5; a
        /// zero-width range returns 0 instead of dividing by zero.
        /// </summary>
        public double Normalize(double MaxValue, double MinValue, double ValueToBeNormalized)
        {
            if (MaxValue == MinValue)
                return 0.0;
            else
                return (ValueToBeNormalized - MinValue) / (MaxValue - MinValue);
        }

        /// <summary>
        /// Starts at the output's current count, so repeated calls append only the input items not
        /// yet copied; the output must hold exactly the first items of the input.
        /// </summary>
        public static void PopulateOutputResult(List<BarUpdate> InputSeries, IIndicatorDataSeries OutputSeries)
        {
            for (int i = OutputSeries.Count; i < InputSeries.Count; ++i)
            {
                OutputSeries.Add(InputSeries[i].TradeTime, InputSeries[i].Value);
            }
        }

        /// <summary>
        /// Computes the population deviation of Period values, walking backwards from StartIndex,
        /// so StartIndex must be at least Period - 1; values 2 and 4 with Sma 3 and Period 2 give
        /// 1. Period 0 yields NaN.
        /// </summary>
        public static double CalculateStandardDeviation(IndicatorInputSeries InputSeries, double Sma, int StartIndex, int Period)
        {
            try
            {
                double stdDev = 0.0;
                int j = 0;
                int i = 0;
                for (i = 0, j = StartIndex; i < Period; ++i, --j)
                {
                    double data = InputSeries[j].Value;
                    stdDev += Math.Pow((data - Sma), 2);
                }

                stdDev = Math.Sqrt(stdDev / Period);
                return stdDev;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Performs the same calculation as the overload above, over a BarUpdate list.
        /// </summary>
        public static double CalculateStandardDeviation(List<BarUpdate> InputSeries, double Sma, int StartIndex, int Period)
        {
            try
            {
                double stdDev = 0.0;
                int j = 0;
                int i = 0;
                for (i = 0, j = StartIndex; i < Period; ++i, --j)
                {
                    double data = InputSeries[j].Value;
                    stdDev += Math.Pow((data - Sma), 2);
                }

                stdDev = Math.Sqrt(stdDev / Period);
                return stdDev;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void GetHHV(List<BarUpdate> InputSeries, int CalculationPeriod, List<BarUpdate> OutputSeries, string Alias)
        {
            double MaxValue = 0.0;

            // Each output covers bar i and the CalculationPeriod bars before it; with period 3,
            // bar 4 scans bars 4 down to 1. Outputs start at index CalculationPeriod + 1, so the
            // list gains Count - CalculationPeriod - 1 items, and none when the input is shorter.
            for (int i = CalculationPeriod + 1; i < InputSeries.Count; i++)
            {
                MaxValue = InputSeries[i].HighPrice;
                for (int j = i; j != i - CalculationPeriod - 1; --j)
                {
                    if (InputSeries[j].HighPrice > MaxValue)
                    {
                        MaxValue = InputSeries[j].HighPrice;
                    }
                }
                DateTime dtime = InputSeries[i].TradeTime;
                BarUpdate obj = new BarUpdate() { TradeTime = dtime, Value = MaxValue, Name = Alias};
                OutputSeries.Add(obj);
            }
        }

        public static void GetLLV(List<BarUpdate> InputSeries, int CalculationPeriod, List<BarUpdate> OutputSeries, string Alias)
        {
            double MinValue = 0.0;

            // Mirrors GetHHV, using low prices and keeping the minimum.
            for (int i = CalculationPeriod + 1; i < InputSeries.Count; i++)
            {
                MinValue = InputSeries[i].LowPrice;
                for (int j = i; j != i - CalculationPeriod - 1; --j)
                {
                    if (InputSeries[j].LowPrice < MinValue)
                    {
                        MinValue = InputSeries[j].LowPrice;
                    }
                }
                DateTime dtime = InputSeries[i].TradeTime;
                BarUpdate obj = new BarUpdate() { TradeTime = dtime, Value = MinValue, Name = Alias };
                OutputSeries.Add(obj);
            }
        }
    }
}
