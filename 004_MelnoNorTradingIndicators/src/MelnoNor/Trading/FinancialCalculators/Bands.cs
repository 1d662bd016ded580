/*
 * Builds band indicators from price series: Bollinger bands, Keltner channels, VIDYA-based
 * high/low bands, a high-minus-low copy, prime-number bands and moving-average envelopes. Each
 * indicator has an internal entry that takes an info object and calls a public overload with the
 * info's fields spread out as arguments. Four of these entries first fill their input series from
 * MainSeries with CopyIndicatorSeries and the info's CustomFunction. The public overloads hand the
 * averaging to MovingAverage or Index, then walk the resulting series and append upper and lower
 * points, and sometimes middle points, stamped with a time. Bollinger, Keltner and the price
 * copies in HighLowBands resume from the count already in their target series, while HighMinusLow,
 * the prime bands and the envelope loop over the index range the caller passes. The static
 * UpperData, LowerData and MiddleData fields are shared by every caller and are overwritten by the
 * Bollinger and Keltner loops on each point they write.
 */
using System;
using System.Collections.Generic;
using MelnoNor.Algo.API;
using MelnoNor.Trading.Indicators;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.FinancialCalculators
{
    /// <summary>
    /// Holds only static members, so no instance is needed; results go into the series objects the
    /// callers pass in, plus the static fields below.
    /// </summary>
    public class Bands : IndicatorDataInfo
    {
        /// <summary>
        /// Middle value of the last point written by BollingerBands or KeltnerChannels; being
        /// static, it is shared by all callers and overwritten on each point.
        /// </summary>
        public static double MiddleData= 0;
        /// <summary>
        /// Upper value of the last point written by BollingerBands or KeltnerChannels, overwritten
        /// the same way as MiddleData.
        /// </summary>
        public static double UpperData= 0;
        /// <summary>
        /// Lower value of the last point written by BollingerBands or KeltnerChannels, overwritten
        /// the same way as MiddleData.
        /// </summary>
        public static double LowerData= 0;
        public static double stdDev= 0;

        /// <summary>
        /// Calculate BollingerBands by BollingerBands information
        /// </summary>
        /// <param name="CalculationInfo"></param>
        internal static void BollingerBands(BollingerBandsInfo CalculationInfo)
        {
            // The copy must run first because the calculation below reads only
            // BollingerBandsInputSeries and never MainSeries.
            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.BollingerBandsInputSeries, CalculationInfo.CustomFunction);

            // R2Scale is fixed at 0.65 here, and of the averages in the overload only VIDYA
            // receives it, so for any other MAType it has no effect. The overload works out where
            // each average starts from the series counts.
            BollingerBands(CalculationInfo.BollingerBandsInputSeries,
                            CalculationInfo.CalculationPeriod,
                            CalculationInfo.CalcualtionRecordStartIndex,
                            CalculationInfo.CalculationLimitCount,
                            CalculationInfo.MAType,
                            0.65,
                            CalculationInfo.StandardDeviation,
                            CalculationInfo.UpperSeries,
                            CalculationInfo.LowerSeries,
                            CalculationInfo.MiddleSeries,
                            CalculationInfo.MASeries,
                            CalculationInfo.CalculationSeries);
        }

        /// <summary>
        /// Calcualte Bollinger bands
        /// </summary>
        /// <param name="InputSeries"></param>
        /// <param name="CalculationPeriod"></param>
        public static void BollingerBands(IndicatorInputSeries InputSeries,
                                            int CalculationPeriod,
                                            int CalculationStartIndex,
                                            int CalculationLimit,
                                            MovingAverageType MAType,
                                            double R2Scale,
                                            int StandardDeviation,
                                            IIndicatorDataSeries UpperSeries,
                                            IIndicatorDataSeries LowerSeries,
                                            IIndicatorDataSeries MiddleSeries,
                                            IIndicatorDataSeries MASeries,
                                            IIndicatorDataSeries CalculationSeries)
        {
            // With a period of 1 or less no average is computed, and the loop below only turns
            // averages already in MASeries that have no band point yet into band points.
            if (CalculationPeriod > 1)
            { 
                // Every average starts at MASeries.Count + CalculationPeriod, so the start moves
                // forward as averages pile up: with 0 stored averages and a period of 20 it is 20,
                // and with 81 stored it is 101. A MAType not listed here leaves MASeries
                // untouched.
                switch (MAType)
                { 
                    case MovingAverageType.Simpe:
                        MovingAverage.SimpleMovingAverage(InputSeries, 
                                                            CalculationPeriod, 
                                                            MASeries.Count + CalculationPeriod, 
                                                            CalculationLimit, 
                                                            MASeries);
                        break; 
                    case MovingAverageType.Exponential:
                        MovingAverage.ExponentialMovingAverage(InputSeries, 
                                                                CalculationPeriod, 
                                                                MASeries.Count + CalculationPeriod, 
                                                                CalculationLimit, 
                                                                MASeries);
                        break;
                    // TimeSeries, Variable and VIDYA also receive CalculationSeries, passed after
                    // MASeries.
                    case MovingAverageType.TimeSeries:
                        MovingAverage.TimeSeriesMovingAverage(InputSeries,
                                                                CalculationPeriod,
                                                                MASeries.Count + CalculationPeriod,
                                                                CalculationLimit,
                                                                MASeries,
                                                                CalculationSeries);
                        break;
                    // The triangular average takes CalculationSeries before MASeries, the reverse
                    // of the TimeSeries, Variable and VIDYA cases; keep that order when editing,
                    // or the result lands in the other series.
                    case MovingAverageType.Tirangular:
                        MovingAverage.TriangularMovingAverage(InputSeries,
                                                                CalculationPeriod,
                                                                MASeries.Count + CalculationPeriod,
                                                                CalculationLimit,
                                                                CalculationSeries,
                                                                MASeries);
                        break;
                    case MovingAverageType.Variable:
                        MovingAverage.VariableMovingAverage(InputSeries,
                                                            CalculationPeriod,
                                                            MASeries.Count + CalculationPeriod,
                                                            CalculationLimit,
                                                            MASeries,
                                                            CalculationSeries);
                        break;
                    // Only this case passes R2Scale, between the limit and the output series.
                    case MovingAverageType.VIDYA:
                        MovingAverage.VIDYA(InputSeries,
                                            CalculationPeriod,
                                            MASeries.Count + CalculationPeriod,
                                            CalculationLimit,
                                            R2Scale,
                                            MASeries,
                                            CalculationSeries);
                        break;
                    case MovingAverageType.WWS:
                        MovingAverage.WellesWilderSmoothingMovingAverage(InputSeries,
                                                                            CalculationPeriod,
                                                                            MASeries.Count + CalculationPeriod,
                                                                            CalculationLimit,
                                                                            MASeries);
                        break;
                    case MovingAverageType.Weighted:
                        MovingAverage.WeightedMovingAverage(InputSeries, 
                                                            CalculationPeriod,
                                                            MASeries.Count + CalculationPeriod,
                                                            CalculationLimit,
                                                            MASeries);
                        break;

                }
            }
            // Starts at UpperSeries.Count, so only averages that have no band point yet are
            // processed. UpperSeries, LowerSeries and MiddleSeries grow together because each pass
            // adds one point to all three.
            for (int i = UpperSeries.Count; i < MASeries.Count; i++)
            { 
                // Band point i is built from average i, so band and average indexes stay aligned.
                double iMA  = MASeries[i].Value;
                // Collects the sum of squared deviations and is then turned into the band
                // half-width below.
                double stdd = 0;
                int    idx  = 0;
                // Walks CalculationPeriod inputs from i + CalculationPeriod - 1 down to i, so
                // average i is set against inputs i through i + CalculationPeriod - 1; with a
                // period of 3 and i = 5, j takes 7, 6 and 5. InputSeries must therefore hold at
                // least MASeries.Count + CalculationPeriod - 1 values.
                for (int j = i + (CalculationPeriod - 1);  idx <CalculationPeriod; idx++, j--)
                {
                    // Deviations are measured from the stored average rather than from the
                    // window's own mean, so for a non-simple MAType the width reflects the spread
                    // around that average.
                    stdd += (InputSeries[j].Value - iMA) * (InputSeries[j].Value - iMA);
                }

                // Population standard deviation (divided by CalculationPeriod, not
                // CalculationPeriod - 1) times StandardDeviation. For a period of 4 with squared
                // deviations summing to 16, the deviation is sqrt(16 / 4) = 2, and with 2
                // deviations each band sits 4 away from the average.
                stdd = StandardDeviation * Math.Sqrt((stdd / CalculationPeriod));

                /// Get the value into the given indicator dataset
                UpperData =  iMA + (stdd);
                // The lower band mirrors the upper one: an average of 50 with a half-width of 4
                // gives 54 above and 46 below.
                LowerData =  iMA - (stdd);
                MiddleData = iMA;
                // Band points take the time of the average entry, not of an input bar.
                DateTime idt = MASeries[i].Time;

                UpperSeries.Add(idt, UpperData);
                LowerSeries.Add(idt, LowerData);
                MiddleSeries.Add(idt, MiddleData);
            }
        }

        /// <summary>
        /// Calculate KeltnerChannels by KeltnerChannels information
        /// </summary>
        /// <param name="CalculationInfo"></param>
        internal static void KeltnerChannels(KeltnerChannelsInfo CalculationInfo)
        {
            // KeltnerInputSeries, filled through CustomFunction, feeds the exponential average,
            // while MainSeries itself goes to the true-range step as chart bars.
            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.KeltnerInputSeries, CalculationInfo.CustomFunction);
            
            KeltnerChannels(CalculationInfo.MainSeries,
                            CalculationInfo.KeltnerInputSeries, 
                            CalculationInfo.CalculationPeriod,
                            CalculationInfo.CalcualtionRecordStartIndex,
                            CalculationInfo.CalculationLimitCount,
                            CalculationInfo.UpperSeries,
                            CalculationInfo.LowerSeries,
                            CalculationInfo.MiddleSeries,
                            CalculationInfo.TrueRangeSeries,
                            CalculationInfo.AverageTrueRangeSeries,
                            CalculationInfo.ExponentialSeries);
            
        }

        /// <summary>
        /// Calcualte KeltnerChannels
        /// </summary>
        /// <param name="CalculationPeriod"></param>
        public static void KeltnerChannels(IChartDataSeries AverageTrueRangeInputSeries,
                                            IndicatorInputSeries ExponentialInputSeries,
                                            int CalculationPeriod,
                                            int CalculationStartIndex,
                                            int CalculationLimit,
                                            IIndicatorDataSeries UpperSeries,
                                            IIndicatorDataSeries LowerSeries,
                                            IIndicatorDataSeries MiddleSeries,
                                            IIndicatorDataSeries TrueRangeSeries,
                                            IIndicatorDataSeries AverageTrueRangeSeries,
                                            IIndicatorDataSeries ExponentialSeries)
        {
            // The true range and its average come from the raw bars starting at
            // CalculationStartIndex; the exponential average below starts one index later.
            Index.AverageTrueRange(AverageTrueRangeInputSeries,
                                                    CalculationPeriod,
                                                    CalculationStartIndex,
                                                    CalculationLimit,
                                                    AverageTrueRangeSeries,
                                                    TrueRangeSeries);
            // Starts at CalculationStartIndex + 1, one past the true-range start.
            MovingAverage.ExponentialMovingAverage(ExponentialInputSeries,
                                                          CalculationPeriod,
                                                          CalculationStartIndex+1,
                                                          CalculationLimit,
                                                          ExponentialSeries);
            // Index i is read from both ExponentialSeries and AverageTrueRangeSeries, so the code
            // relies on entry i in each referring to the same bar, and AverageTrueRangeSeries must
            // be at least as long as ExponentialSeries. Starting at UpperSeries.Count appends only
            // points not yet written.
            for (int i = UpperSeries.Count; i < ExponentialSeries.Count; i++)
            {
                MiddleData = ExponentialSeries[i].Value;
                // The channel half-width is fixed at twice the average true range: an exponential
                // average of 100 with a range of 1.5 gives 103 above and 97 below.
                UpperData = MiddleData + (2 * AverageTrueRangeSeries[i].Value);
                LowerData = MiddleData - (2 * AverageTrueRangeSeries[i].Value);
                // Points are stamped with the time of the exponential average entry.
                DateTime idt = ExponentialSeries[i].Time;

                UpperSeries.Add(idt, UpperData);
                LowerSeries.Add(idt, LowerData);
                MiddleSeries.Add(idt, MiddleData);
            }
        }

        /// <summary>
        /// Calculate HighLowBands by high low bands information
        /// </summary>
        /// <param name="CalculationInfo"></param>
        internal static void HighLowBands(HighLowBandsInfo CalculationInfo)
        {
            // No CopyIndicatorSeries step here; the bands come from the raw high, close and low
            // prices of MainSeries.
            HighLowBands(CalculationInfo.MainSeries,
                            CalculationInfo.CalculationPeriod,
                            CalculationInfo.CalcualtionRecordStartIndex,
                            CalculationInfo.CalculationLimitCount,
                            CalculationInfo.R2Scale,

                            CalculationInfo.TopSeries,
                            CalculationInfo.MiddleSeries,
                            CalculationInfo.BottomSeries,

                            CalculationInfo.TopSquaredSeries,
                            CalculationInfo.MiddleSquaredSeries,
                            CalculationInfo.BottomSquaredSeries,

                            CalculationInfo.HighSeries,
                            CalculationInfo.CloseSeries,
                            CalculationInfo.LowSeries);
        }

        /// <summary>
        /// Calcualte High Low Bands
        /// </summary>
        public static void HighLowBands(IChartDataSeries InputSeries,
                                                    int    CalculationPeriod,
                                                    int    CalculationStartIndex,
                                                    int    CalculationLimit,
                                                    double R2Scale,

                                                    IIndicatorDataSeries TopSeries,
                                                    IIndicatorDataSeries MiddleSeries,
                                                    IIndicatorDataSeries BottomSeries,

                                                    IIndicatorDataSeries TopRSquaredSeries,
                                                    IIndicatorDataSeries MiddleRSquaredSeries,
                                                    IIndicatorDataSeries BottomSquaredSeries,

                                                    IIndicatorDataSeries highSeries,
                                                    IIndicatorDataSeries closeSeries,
                                                    IIndicatorDataSeries lowSeries)
        {
            // Each of the three copy loops starts at its own series' Count, so repeated calls add
            // only bars that arrived since the last call, and a series that already matches
            // InputSeries in length gets nothing.
            for (int i = highSeries.Count; i < InputSeries.Count; i++)
            { 
                // Stored with the bar's TradeTime so the price series keep the bar times.
                highSeries.Add(InputSeries[i].TradeTime,  InputSeries[i].HighPrice);
            }

            for (int i = closeSeries.Count; i < InputSeries.Count; i++)
            {
                closeSeries.Add(InputSeries[i].TradeTime, InputSeries[i].ClosePrice);
            }

            for (int i = lowSeries.Count; i < InputSeries.Count; i++)
            {
                lowSeries.Add(InputSeries[i].TradeTime, InputSeries[i].LowPrice);
            }

            // The top band is a VIDYA of the highs over the full period, started at the caller's
            // CalculationStartIndex, with TopRSquaredSeries passed as a second series. The high
            // series is turned into an input list through ToIndicatorInputDataList on every call.
            MovingAverage.VIDYA(MelnoNor.Trading.Indicators.IndicatorExtensions.ToIndicatorInputDataList(highSeries),
                                                            CalculationPeriod,
                                                            CalculationStartIndex,
                                                            CalculationLimit,
                                                            R2Scale,

                                                            TopSeries,
                                                            TopRSquaredSeries);

            // The middle band uses half the period by integer division: a period of 15 gives 7 and
            // a start of MiddleSeries.Count + 7, and a period of 1 gives 0.
            MovingAverage.VIDYA(MelnoNor.Trading.Indicators.IndicatorExtensions.ToIndicatorInputDataList(closeSeries),
                                                            CalculationPeriod/2,
                                                            MiddleSeries.Count + (CalculationPeriod/2),
                                                            CalculationLimit,
                                                            R2Scale,

                                                            MiddleSeries,
                                                            MiddleRSquaredSeries);


            // The bottom band repeats the top one over the lows with the full period, but its
            // start is BottomSeries.Count + CalculationPeriod rather than CalculationStartIndex.
            MovingAverage.VIDYA(MelnoNor.Trading.Indicators.IndicatorExtensions.ToIndicatorInputDataList(lowSeries),
                                                            CalculationPeriod,
                                                            BottomSeries.Count + CalculationPeriod,
                                                            CalculationLimit,
                                                            R2Scale,

                                                            BottomSeries,
                                                            BottomSquaredSeries);

            
        }

        /// <summary>
        /// Calculate High Minus Low by high minus low information
        /// </summary>
        /// <param name="CalculationInfo"></param>
        internal static void HighMinusLow(HighMinusLowInfo CalculationInfo)
        {
            // The values come entirely from CustomFunction; after this copy the overload below
            // only moves HighMinusLowInputSeries into HMLSeries.
            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.HighMinusLowInputSeries, CalculationInfo.CustomFunction);

            HighMinusLow(CalculationInfo.HighMinusLowInputSeries,
                            CalculationInfo.CalcualtionRecordStartIndex,
                            CalculationInfo.CalculationLimitCount,
                            CalculationInfo.HMLSeries);
        }

        /// <summary>
        /// Calcualte High Minus Low
        /// </summary>
        /// <param name="InputSeries"></param>
        public static void HighMinusLow(IndicatorInputSeries InputSeries,
                                            int CalculationIndex,
                                            int CalculationLimit,
                                            IIndicatorDataSeries OutputSeries)
        {
            try
            {
                // Copies each input in the half-open range from CalculationIndex to
                // CalculationLimit unchanged, keeping its trade time, and no subtraction happens
                // here. The range comes only from the arguments, so the caller decides which bars
                // get appended.
                for (int i = CalculationIndex; i < CalculationLimit; i++)
                {
                    double value      = InputSeries[i].Value;
                    DateTime tradeTime = InputSeries[i].TradeTime;
                    OutputSeries.Add(tradeTime, value);
                }
            }
            catch (Exception)
            {
                // Rethrows the caught exception with its original stack trace, so the caller sees
                // it as if there were no handler.
                throw;
            }
        }

        /// <summary>
        /// Calculate PrimeNumber by PrimeNumberbands information
        /// </summary>
        /// <param name="CalculationInfo"></param>
        internal static void PrimeNumberbands(PrimeNumberBandsInfo CalculationInfo)
        {
            // Works on the raw bars of MainSeries, with no CopyIndicatorSeries step.
            PrimeNumberbands(CalculationInfo.MainSeries,
                                        CalculationInfo.CalcualtionRecordStartIndex,
                                        CalculationInfo.CalculationLimitCount,
                                        CalculationInfo.UpperSeries,
                                        CalculationInfo.LowerSeries);
        }

        /// <summary>
        /// Calcualte PrimeNumber bands
        /// </summary>
        /// <param name="InputSeries"></param>
        public static void PrimeNumberbands(IChartDataSeries InputSeries,
                                            int CalculationIndex,
                                            int CalculationLimit,
                                            IIndicatorDataSeries UpperSeries,
                                            IIndicatorDataSeries LowerSeries)
        {
            DateTime TradeTime   = DateTime.MinValue;
            double   PriceValue  = 0;
            // upperPrime and lowerPrime live outside the loop, so when a bar's search finds
            // nothing the previous bar's prime is written again, or 0 on the first bar.
            long     upperPrime  = 0;
            long     lowerPrime  = 0;
            try
            {
                // Processes the half-open range from CalculationIndex to CalculationLimit and adds
                // one lower and one upper point per bar, both stamped with that bar's TradeTime.
                for (int i = CalculationIndex; i < CalculationLimit; i++)
                {
                    /// Calculate lower prime
                    TradeTime  = InputSeries[i].TradeTime;
                    PriceValue = InputSeries[i].LowPrice;
                    // The cast to long truncates toward zero, so a low of 17.9 gives 17, which is
                    // prime and becomes the lower band.
                    long    pv = (long)InputSeries[i].LowPrice;
                    // Values below 10 are scaled up by ten: a low of 7.4 becomes 70, and the
                    // downward search then stops at 67. A low below 1 truncates to 0 and stays 0.
                    if (pv < 10)
                    {
                        pv *= 10;
                    }
                    // Counts down from pv to 2 and keeps the first value GeneralFunction.IsPrime
                    // accepts; for pv of 0 or 1 the loop never runs and lowerPrime keeps its
                    // earlier value.
                    for (long  j = pv; j > 1 ; j--)
                    {
                        if (GeneralFunction.IsPrime(j))
                        {
                            lowerPrime = j;
                            break;
                        }
                    }
                    LowerSeries.Add(TradeTime, lowerPrime);


                    /// Calcualte upper prime
                    PriceValue = InputSeries[i].HighPrice;
                    // The high is truncated the same way, so 24.3 becomes 24.
                    pv = (long)InputSeries[i].HighPrice;
                    if (pv < 10)
                    {
                        pv *= 10;
                    }
                    // Counts up from pv itself while j differs from 2 * pv: a high of 24.3 stops
                    // at 29, and a high of 8.2 becomes 80 and stops at 83. For pv above 1 a prime
                    // always lies between pv and 2 * pv, so a correct IsPrime ends the search in
                    // range. For pv of 0 the bound equals the start and nothing is searched.
                    for (long j = pv; j != (pv * 2); ++j)
                    {
                        if (GeneralFunction.IsPrime(j))
                        {
                            upperPrime = j;
                            break;
                        }
                    }
                    // The upper point shares the bar time of the lower point added above, so the
                    // two band series stay in step.
                    UpperSeries.Add(TradeTime, upperPrime);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Same prime search as the chart-series overload, but it reads a BarUpdate list and
        /// appends new BarUpdate entries whose Name is Alias followed by Lower or Upper.
        /// </summary>
        public static void PrimeNumberbands(List<BarUpdate> InputSeries,
                                        int CalculationIndex,
                                        int CalculationLimit,
                                        List<BarUpdate> UpperSeries,
                                        List<BarUpdate> LowerSeries,
                                        string Alias)
        {
            DateTime TradeTime = DateTime.MinValue;
            double PriceValue = 0;
            long upperPrime = 0;
            // As in the other overload, these carry over between bars when a search finds no
            // prime.
            long lowerPrime = 0;

            try
            {
                for (int i = CalculationIndex; i < CalculationLimit; i++)
                {
                    /// Calculate lower prime
                    TradeTime = InputSeries[i].TradeTime;
                    PriceValue = InputSeries[i].LowPrice;
                    long pv = (long)InputSeries[i].LowPrice;
                    // Scaling below 10 matches the other overload, so both give the same band
                    // values for the same prices.
                    if (pv < 10)
                    { pv *= 10; }
                    for (long j = pv; j > 1; j--)
                    {
                        if (GeneralFunction.IsPrime(j))
                        {
                            lowerPrime = j;
                            break;
                        }
                    }
                    // Value holds the long prime converted to the BarUpdate value, and the name
                    // tells the lower entries apart from the upper ones in a shared consumer.
                    LowerSeries.Add(new BarUpdate()
                    {
                        TradeTime = TradeTime,
                        Value = lowerPrime,
                        Name = Alias + "Lower"
                    });


                    /// Calcualte upper prime
                    PriceValue = InputSeries[i].HighPrice;
                    pv = (long)InputSeries[i].HighPrice;
                    if (pv < 10)
                    { pv *= 10; }
                    // Same upward search and bound as the chart-series overload.
                    for (long j = pv; j != (pv * 2); ++j)
                    {
                        if (GeneralFunction.IsPrime(j))
                        {
                            upperPrime = j;
                            break;
                        }
                    }

                    UpperSeries.Add(new BarUpdate()
                    {
                        TradeTime = TradeTime,
                        Value = upperPrime,
                        Name = Alias + "Upper"
                    });
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, keeping the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Calculate MovingAverageEnvelope by information
        /// </summary>
        /// <param name="CalculationInfo"></param>
        internal static void MovingAverageEnvelope(MovingAverageEnvelopeInfo CalculationInfo)
        {

            // EnvelopeInputSeries has to be filled first because the averages and the fallback
            // values in the envelope loop both read it.
            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.EnvelopeInputSeries, CalculationInfo.CustomFunction);

            // Shift is passed by reference, but the method divides a copy of it by 100, so the
            // value stored in CalculationInfo.Shift stays the same from call to call.
            MovingAverageEnvelope(CalculationInfo.MAType,
                                    CalculationInfo.EnvelopeInputSeries,
                                    CalculationInfo.CalculationPeriod,
                                    CalculationInfo.CalcualtionRecordStartIndex,
                                    CalculationInfo.CalculationLimitCount,
                                    ref CalculationInfo.Shift,
                                    CalculationInfo.R2Scale,
                                    CalculationInfo.UpperOutputSeries,
                                    CalculationInfo.LowerOutputSeries,
                                    CalculationInfo.MASeries,
                                    CalculationInfo.CalculationSeries);
        }

        /// <summary>
        /// Calcualte MovingAverageEnvelope
        /// </summary>
        /// <param name="InputSeries"></param>
        public static void MovingAverageEnvelope(MovingAverageType MAType, 
                                                IndicatorInputSeries InputSeries,
                                                int CalculationPeriod,
                                                int CalculationStartIndex,
                                                int CalculationLimit,
                                                ref double Shift,
                                                double R2Scale,
                                                IIndicatorDataSeries UPOutputSeries,
                                                IIndicatorDataSeries DownOutputSeries,
                                                IIndicatorDataSeries MASeries,
                                                IIndicatorDataSeries CalculationSeries)
        {
            // With a period of 1 or less no average is computed, so MASeries may stay empty and
            // the loop below then uses the raw input values.
            if (CalculationPeriod > 1)
            {
                // Same average choice and start rule as in BollingerBands, including the
                // triangular case taking CalculationSeries before MASeries.
                switch (MAType)
                {
                    case MovingAverageType.Simpe:
                        MovingAverage.SimpleMovingAverage(InputSeries,
                                                            CalculationPeriod,
                                                            MASeries.Count + CalculationPeriod,
                                                            CalculationLimit,
                                                            MASeries);
                        break;
                    case MovingAverageType.Exponential:
                        MovingAverage.ExponentialMovingAverage(InputSeries,
                                                                CalculationPeriod,
                                                                MASeries.Count + CalculationPeriod,
                                                                CalculationLimit,
                                                                MASeries);
                        break;
                    case MovingAverageType.TimeSeries:
                        MovingAverage.TimeSeriesMovingAverage(InputSeries,
                                                                CalculationPeriod,
                                                                MASeries.Count + CalculationPeriod,
                                                                CalculationLimit,
                                                                MASeries,
                                                                CalculationSeries);
                        break;
                    case MovingAverageType.Tirangular:
                        MovingAverage.TriangularMovingAverage(InputSeries,
                                                                CalculationPeriod,
                                                                MASeries.Count + CalculationPeriod,
                                                                CalculationLimit,
                                                                CalculationSeries,
                                                                MASeries);
                        break;
                    case MovingAverageType.Variable:
                        MovingAverage.VariableMovingAverage(InputSeries,
                                                            CalculationPeriod,
                                                            MASeries.Count + CalculationPeriod,
                                                            CalculationLimit,
                                                            MASeries,
                                                            CalculationSeries);
                        break;
                    case MovingAverageType.VIDYA:
                        MovingAverage.VIDYA(InputSeries,
                                            CalculationPeriod,
                                            MASeries.Count + CalculationPeriod,
                                            CalculationLimit,
                                            R2Scale,
                                            MASeries,
                                            CalculationSeries);
                        break;
                    case MovingAverageType.WWS:
                        MovingAverage.WellesWilderSmoothingMovingAverage(InputSeries,
                                                                            CalculationPeriod,
                                                                            MASeries.Count + CalculationPeriod,
                                                                            CalculationLimit,
                                                                            MASeries);
                        break;
                    case MovingAverageType.Weighted:
                        MovingAverage.WeightedMovingAverage(InputSeries,
                                                            CalculationPeriod,
                                                            MASeries.Count + CalculationPeriod,
                                                            CalculationLimit,
                                                            MASeries);
                        break;

                }
            }

            /// Band Shift, in percent; the stored Shift is left as it is for the next call
            double bandShift = (Shift / 100);

                /// Calcualte the Up (BandUper) and Down (BandLower)
            for (int i = CalculationStartIndex; i < CalculationLimit; i++)
            {
                /// Get the Time
                DateTime idt = InputSeries[i].TradeTime;

                /// Get the value: the average at bar i (MASeries ends at the last bar), or the input where there is none
                int m = MASeries.Count - CalculationLimit + i;
                // m counts back from the end of MASeries: with 91 averages and a limit of 100, bar
                // 99 reads average 90 and bar 9 reads average 0, while bar 8 gets m = -1 and falls
                // back to its own input. A Shift of 2.5 gives a bandShift of 0.025, so a value of
                // 200 makes 205 above and 195 below. The loop range comes from the arguments, not
                // from the output counts.
                double value = m >= 0 ? MASeries[m].Value : InputSeries[i].Value;

                /// Apply the Shift
                value += (value * bandShift);

                /// Add the Up (BandUper)
                UPOutputSeries.Add(idt, value);

                /// Get the value
                value = m >= 0 ? MASeries[m].Value : InputSeries[i].Value;

                /// Apply the Shift
                value -= (value * bandShift);

                /// Add the Down (BandLower)
                DownOutputSeries.Add(idt, value);
            }
        }

      
    }
}
