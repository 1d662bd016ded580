/*
 * Computes volatility, channel, regression and fractal indicators over price bars and appends the
 * results to output series that the caller supplies. Each internal overload takes a
 * calculation-info object and first prepares the input, through CopyIndicatorSeries or
 * RefreshIndicator. It then forwards that object's fields to the public overload of the same name,
 * and the fractal methods then publish their first result lists through
 * TASDK.PopulateOutputResult. Several methods resume from an output or work series' current Count,
 * so a repeated call adds only the points that series lacks. The work series passed in are read as
 * already holding earlier results: ExponentialSeries, the intermediate and deviation series, and
 * the lagged fractal lists. Chaikin and historical volatility smooth or spread their input through
 * MovingAverage and Index before transforming it, and the regression methods delegate to
 * LinearRegression.Regression.
 */
namespace MelnoNor.Trading.FinancialCalculators
{
    #region usings
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using MelnoNor.Algo.API;
    using MelnoNor.Algo.API.Collections;
    using MelnoNor.Algo.API.Data;
    using MelnoNor.Algo.API.Indicators;
    using MelnoNor.Trading.Indicators;

    #endregion

    /// <summary>
    /// All members are static; each one reads input series and appends to, or rewrites entries of,
    /// series objects owned by the caller.
    /// </summary>
    public class Volatality : IndicatorDataInfo
    {
        internal static void TrueRange(TrueRangeInfo CalculationInfo)
        {
            // Passes on the info object's main series, start index, limit count and true-range
            // output series.
            TrueRange(CalculationInfo.MainSeries, CalculationInfo.CalcualtionRecordStartIndex,
                CalculationInfo.CalculationLimitCount, CalculationInfo.TrueRangeOutputSeries);
        }

        /// <summary>
        /// Calculates the true range: the largest of high - low, high - previous close and low - previous close.
        /// </summary>
        /// <param name="InputSeries"></param>
        /// <param name="CalculationStartIndex"></param>
        /// <param name="CalculationLimit"></param>
        /// <param name="OutputSeries"></param>
        public static void TrueRange(IChartDataSeries InputSeries, int CalculationStartIndex, int CalculationLimit,
                                     IIndicatorDataSeries OutputSeries)
        {
            double calculatedVal1; // high - low
            double calculatedVal2; // high - previous close
            double calculatedVal3; // low - previous close
            double previousTR = 0;

            // Runs to InputSeries.Count, so one point is appended for each bar from
            // CalculationStartIndex through the last bar, each stamped with that bar's trade time.
            for (var i = CalculationStartIndex; i < InputSeries.Count; i++)
            {
                var tradeTime = InputSeries[i].TradeTime;
                var high = InputSeries[i].HighPrice;
                var low = InputSeries[i].LowPrice;

                // Absolute values keep every term non-negative, so the largest one measures the
                // widest move whichever side the previous close lies on.
                calculatedVal1 = Math.Abs(high - low);

                // Only bar 0, which has no previous close, takes high - low alone; every later bar
                // also reads the close of bar i - 1.
                if (i == 0)
                {
                    previousTR = calculatedVal1; // First element in the series
                    OutputSeries.Add(tradeTime, previousTR);
                }
                else
                {
                    // Example: high 12, low 10 and previous close 9 give the terms 2, 3 and 1, so
                    // the true range is 3; the gap from the previous close outweighs the bar's own
                    // span.
                    var prevClosePrice = InputSeries[i - 1].ClosePrice;
                    calculatedVal2 = Math.Abs(high - prevClosePrice);
                    calculatedVal3 = Math.Abs(low - prevClosePrice);
                    // Of the three calculations, select largest & push to output
                    previousTR = Math.Max(calculatedVal1, Math.Max(calculatedVal2, calculatedVal3));
                    OutputSeries.Add(tradeTime, previousTR);
                }
            }
        }

        /// <summary>
        /// Hands the main series, ChaikinInputSeries and CustomFunction to CopyIndicatorSeries
        /// first; the calculation then reads only ChaikinInputSeries.
        /// </summary>
        internal static void ChaikinVolatalityInidcator(ChaikinVolatalityInidcatorInfo CalculationInfo)
        {
            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.ChaikinInputSeries,
                               CalculationInfo.CustomFunction);
            ChaikinVolatalityInidcator(CalculationInfo.ChaikinInputSeries,
                                       CalculationInfo.CalculationPeriod,
                                       CalculationInfo.CalcualtionRecordStartIndex,
                                       CalculationInfo.CalculationLimitCount,
                                       CalculationInfo.ROC, CalculationInfo.MAType,
                                       CalculationInfo.R2Scale, CalculationInfo.OutputSeries,
                                       CalculationInfo.ExponentialSeries,
                                       CalculationInfo.CalculationSeries);
        }

        /// <summary>
        /// Calculates a normalized measure of a financial instruments volatility. It also helps users to identify changes in trend.
        /// </summary>
        /// <param name="InputSeries"></param>
        /// <param name="CalculationPeriod"></param>
        /// <param name="CalculationStartIndex"></param>
        /// <param name="CalculationLimit"></param>
        /// <param name="ROC"></param>
        /// <param name="MAType"></param>
        /// <param name="R2Scale"></param>
        /// <param name="OutputSeries"></param>
        /// <param name="ExponentialSeries"></param>
        /// <param name="CalculationSeries"></param>
        public static void ChaikinVolatalityInidcator(IndicatorInputSeries InputSeries,
                                                      int CalculationPeriod,
                                                      int CalculationStartIndex,
                                                      int CalculationLimit,
                                                      int ROC,
                                                      MovingAverageType MAType,
                                                      double R2Scale,
                                                      IIndicatorDataSeries OutputSeries,
                                                      IIndicatorDataSeries ExponentialSeries,
                                                      IIndicatorDataSeries CalculationSeries)
        {
            // val lives across iterations: when either the current or the lagged average is zero,
            // the previous percentage is appended again, or 0 if no percentage has been computed
            // yet.
            double val = 0;
            // With CalculationPeriod of 1 or less no smoothing runs, and the rate-of-change loop
            // works on whatever ExponentialSeries already holds.
            if (CalculationPeriod > 1)
            {
                // Every branch resumes at ExponentialSeries.Count + CalculationPeriod, so averages
                // already present are not recomputed. An MAType not listed here leaves
                // ExponentialSeries unchanged. CalculationSeries goes to the types that take a
                // second work series.
                switch (MAType)
                {
                    case MovingAverageType.SimpleMovingAverage:
                        MovingAverage.SimpleMovingAverage(InputSeries, CalculationPeriod,
                                                          ExponentialSeries.Count +
                                                          CalculationPeriod,
                                                          CalculationLimit, ExponentialSeries);
                        break;
                    case MovingAverageType.ExponentialMovingAverage:
                        MovingAverage.ExponentialMovingAverage(InputSeries, CalculationPeriod,
                                                               ExponentialSeries.Count +
                                                               CalculationPeriod,
                                                               CalculationLimit,
                                                               ExponentialSeries);
                        break;
                    case MovingAverageType.TimeSeriesMovingAverage:
                        MovingAverage.TimeSeriesMovingAverage(InputSeries, CalculationPeriod,
                                                              ExponentialSeries.Count +
                                                              CalculationPeriod,
                                                              CalculationLimit, ExponentialSeries,
                                                              CalculationSeries);
                        break;
                    case MovingAverageType.TriangularMovingAverage:
                        MovingAverage.TriangularMovingAverage(InputSeries, CalculationPeriod,
                                                              ExponentialSeries.Count +
                                                              CalculationPeriod,
                                                              CalculationLimit,
                                                              CalculationSeries, ExponentialSeries);
                        break;
                    case MovingAverageType.VariableMovingAverage:
                        MovingAverage.VariableMovingAverage(InputSeries, CalculationPeriod,
                                                            ExponentialSeries.Count +
                                                            CalculationPeriod, CalculationLimit,
                                                            ExponentialSeries,
                                                            CalculationSeries);
                        break;
                    case MovingAverageType.VIDYAMovingAverage:
                        // VIDYA is the only branch that receives R2Scale.
                        MovingAverage.VIDYA(InputSeries, CalculationPeriod,
                                            ExponentialSeries.Count + CalculationPeriod,
                                            CalculationLimit, R2Scale, ExponentialSeries,
                                            CalculationSeries);
                        break;
                    case MovingAverageType.WellesWilderMovingAverage:
                        MovingAverage.WellesWilderSmoothingMovingAverage(InputSeries,
                                                                         CalculationPeriod,
                                                                         ExponentialSeries.Count +
                                                                         CalculationPeriod,
                                                                         CalculationLimit,
                                                                         ExponentialSeries);
                        break;
                    case MovingAverageType.WeightedMovingAverage:
                        MovingAverage.WeightedMovingAverage(InputSeries, CalculationPeriod,
                                                            ExponentialSeries.Count +
                                                            CalculationPeriod, CalculationLimit,
                                                            ExponentialSeries);
                        break;
                }
            }
            try
            {
                // Begins ROC points past the start, because each point compares the average with
                // the one ROC points earlier; CalculationStartIndex indexes ExponentialSeries
                // here. Example: an average of 12 now and 10 ROC points back gives (12 - 10) / 10
                // * 100 = 20 percent.
                for (var i = CalculationStartIndex + ROC; i < ExponentialSeries.Count; i++)
                {
                    var time = ExponentialSeries[i].Time;
                    var currentVal = ExponentialSeries[i].Value;
                    var rocVal = ExponentialSeries[i - ROC].Value;
                    if (currentVal != 0 && rocVal != 0)
                    {
                        val = (currentVal - rocVal) / rocVal * 100;
                    }
                    // The time comes from the smoothed series, not from the input bars.
                    OutputSeries.Add(time, val);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal static void DonChainChannelInidcator(DonChainChannelInidcatorInfo CalculationInfo)
        {
            // Passes the main series, the period, the start and limit counts, and the three band
            // series.
            DonChainChannelInidcator(CalculationInfo.MainSeries,
                                     CalculationInfo.CalculationPeriod,
                                     CalculationInfo.CalcualtionRecordStartIndex,
                                     CalculationInfo.CalculationLimitCount,
                                     CalculationInfo.UpperSeries,
                                     CalculationInfo.LowerSeries,
                                     CalculationInfo.MiddleSeries);
        }

        /// <summary>
        /// The Donchian Channel consists of three lines that are plotted as bands above and below the price of the asset.
        /// The purpose of the Donchian Channel is to identify breakouts for new trades and show where short term extremes of price are.
        /// </summary>
        /// <param name="InputSeries"></param>
        /// <param name="CalculationPeriod"></param>
        /// <param name="CalculationStartIndex"></param>
        /// <param name="CalculationLimit"></param>
        /// <param name="UpperSeries"></param>
        /// <param name="LowerSeries"></param>
        /// <param name="MiddleSeries"></param>
        public static void DonChainChannelInidcator(IChartDataSeries InputSeries, int CalculationPeriod,
                                                    int CalculationStartIndex, int CalculationLimit,
                                                    IIndicatorDataSeries UpperSeries,
                                                    IIndicatorDataSeries LowerSeries,
                                                    IIndicatorDataSeries MiddleSeries)
        {
            // The queues are emptied for each bar and refilled with that bar's window, so Max and
            // Min see only the current window.
            Queue<double> minms = new Queue<double>();
            Queue<double> maxms = new Queue<double>();
            try
            {
                // Starts one bar before CalculationStartIndex and stops before CalculationLimit.
                // Each window reaches back to bar i - CalculationPeriod + 1, so the first i must
                // be at least CalculationPeriod - 1.
                for (var i = CalculationStartIndex - 1; i < CalculationLimit; i++)
                {
                    double high = 0, low = 0, maxval = 0, minval = 0, middle = 0;

                    minms.Clear();
                    maxms.Clear();
                    // k walks back from bar i over CalculationPeriod bars. Max and Min are
                    // refreshed after each enqueue, so after the last step they cover the whole
                    // window. With CalculationPeriod 0 the loop does not run and all three lines
                    // get 0.
                    for (int j = 0, k = i; j < CalculationPeriod; j++, k--)
                    {
                        high = InputSeries[k].HighPrice;
                        low = InputSeries[k].LowPrice;

                        maxms.Enqueue(high);
                        minms.Enqueue(low);

                        maxval = maxms.Max();
                        minval = minms.Min();
                    }

                    // Example: highs 5, 7, 6 and lows 3, 4, 2 give an upper line of 7, a lower
                    // line of 2 and a middle of 4.5.
                    middle = (maxval + minval) / 2;

                    var time = InputSeries[i].TradeTime;

                    UpperSeries.Add(time, maxval);
                    LowerSeries.Add(time, minval);
                    MiddleSeries.Add(time, middle);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Historical Volatility

        internal static void HistoricalVolatility(HistoricalVolatilityInfo CalculationInfo)
        {
            // Hands the main series, HistoricalVolatalityInputSeries and CustomFunction to
            // CopyIndicatorSeries; the calculation then reads HistoricalVolatalityInputSeries.
            CopyIndicatorSeries(CalculationInfo.MainSeries,
                                CalculationInfo.HistoricalVolatalityInputSeries,
                                CalculationInfo.CustomFunction);
            HistoricalVolatility(CalculationInfo.HistoricalVolatalityInputSeries,
                                 CalculationInfo.CalculationPeriod,
                                 CalculationInfo.CalcualtionRecordStartIndex,
                                 CalculationInfo.CalculationLimitCount, CalculationInfo.BarHistory,
                                 CalculationInfo.stdDev, CalculationInfo.OutputSeries,
                                 CalculationInfo.InterMediateseries,
                                 CalculationInfo.StdDeviationSeries);
        }

        public static void HistoricalVolatility(IndicatorInputSeries InputSeries,
                                                int CalculationPeriod, int CalculationStartIndex,
                                                int CalculationLimit, int BarHistory, int StdDev,
                                                IIndicatorDataSeries HistoricalVolatalitySeries,
                                                IIndicatorDataSeries InputInterMediateseries,
                                                IIndicatorDataSeries StdDeviationSeries)
        {
            try
            {
                DateTime time;
                // Each pass reads the value before i, so CalculationStartIndex must be at least 1.
                // One log return is appended for each bar in the range, with that bar's time.
                for (var i = CalculationStartIndex; i < CalculationLimit; i++)
                {
                    // Log return of consecutive values. Example: 110 after 100 gives ln(1.1) ≈
                    // 0.0953.
                    var val = Math.Log(InputSeries[i].Value / InputSeries[i - 1].Value);
                    time = InputSeries[i].TradeTime;
                    InputInterMediateseries.Add(time, val);
                }
                // The deviation resumes at StdDeviationSeries.Count + CalculationPeriod and runs
                // up to the number of log returns held, so deviations already computed are not
                // redone.
                Index.StandardDeviation(InputInterMediateseries.ToIndicatorInputDataList(),
                                        CalculationPeriod,
                                        StdDeviationSeries.Count + CalculationPeriod,
                                        InputInterMediateseries.Count, StdDeviationSeries);
                // The output takes the deviation points not yet in it.
                for (var i = HistoricalVolatalitySeries.Count; i < StdDeviationSeries.Count; i++)
                {
                    // Scales each deviation of log returns by the square root of BarHistory.
                    // Example: a deviation of 0.01 with BarHistory 252 gives 0.01 * 15.87 ≈ 0.159.
                    var val = StdDeviationSeries[i].Value*Math.Sqrt(BarHistory);
                    time = StdDeviationSeries[i].Time;
                    HistoricalVolatalitySeries.Add(time, val);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        internal static void LinearRegressionForeCast(LinearRegressionForeCastInfo CalculationInfo)
        {
            // Same preparation as the other info overloads, using
            // LinearRegressionForeCastInputSeries as the target.
            CopyIndicatorSeries(CalculationInfo.MainSeries,
                                CalculationInfo.LinearRegressionForeCastInputSeries,
                                CalculationInfo.CustomFunction);
            LinearRegressionForeCast(CalculationInfo.LinearRegressionForeCastInputSeries,
                                     CalculationInfo.CalculationPeriod,
                                     CalculationInfo.CalcualtionRecordStartIndex,
                                     CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries);
        }

        public static void LinearRegressionForeCast(IndicatorInputSeries InputSeries,
                                                    int CalculationPeriod,
                                                    int CalculationStartIndex,
                                                    int CalculationLimit,
                                                    IIndicatorDataSeries ForecastSeries)
        {
            try
            {
                // ForecastSeries fills the third of the four output slots of Regression, and the
                // other slots get null.
                LinearRegression.Regression(InputSeries, CalculationPeriod, CalculationStartIndex,
                                            CalculationLimit, null, null, ForecastSeries, null);
            }
            catch (Exception)
            {
                throw;
            }
        }

        internal static void LinearRegressionIntercept(LinearRegressionInterceptInfo CalculationInfo)
        {
            // Same preparation as the other info overloads, using
            // LinearRegressionInterceptInputSeries as the target.
            CopyIndicatorSeries(CalculationInfo.MainSeries,
                                CalculationInfo.LinearRegressionInterceptInputSeries,
                                CalculationInfo.CustomFunction);
            LinearRegressionIntercept(CalculationInfo.LinearRegressionInterceptInputSeries,
                                      CalculationInfo.CalculationPeriod,
                                      CalculationInfo.CalcualtionRecordStartIndex,
                                      CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries);
        }

        public static void LinearRegressionIntercept(IndicatorInputSeries InputSeries,
                                                     int CalculationPeriod,
                                                     int CalculationStartIndex, int CalculationLimit,
                                                     IIndicatorDataSeries InterceptSeries)
        {
            try
            {
                // InterceptSeries fills the second of the four output slots of Regression, and the
                // other slots get null.
                LinearRegression.Regression(InputSeries, CalculationPeriod, CalculationStartIndex,
                                            CalculationLimit, null, InterceptSeries, null, null);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Fractal Chaos Bands

        internal static void FractalChaosBands(IndicatorCalculationInfo_2Output_20SeriesRequired CalculationInfo)
        {
            // Calls RefreshIndicator on the main series and MainSeriesInfo, then runs the first
            // public overload. That overload receives ResultSeries1 and 2 as FractalHigh and
            // FractalLow, 3 as fHighFractal, 4 as flowFractal, and the rest in parameter order.
            RefreshIndicator(CalculationInfo.IsCalculatedFully, CalculationInfo.MainSeries, CalculationInfo.MainSeriesInfo,
                CalculationInfo.CustomFunction);
            FractalChaosBands(CalculationInfo.MainSeriesInfo,
                              CalculationInfo.CalculationPeriod,
                              CalculationInfo.CalcualtionRecordStartIndex,
                              CalculationInfo.CalculationLimitCount, CalculationInfo.ResultSeries1,
                              CalculationInfo.ResultSeries2,
                              CalculationInfo.ResultSeries3,
                              CalculationInfo.ResultSeries4,
                              CalculationInfo.ResultSeries5,
                              CalculationInfo.ResultSeries6,
                              CalculationInfo.ResultSeries7,
                              CalculationInfo.ResultSeries8,
                              CalculationInfo.ResultSeries9,
                              CalculationInfo.ResultSeries10,
                              CalculationInfo.ResultSeries11,
                              CalculationInfo.ResultSeries12,
                              CalculationInfo.ResultSeries13,
                              CalculationInfo.ResultSeries14,
                              CalculationInfo.ResultSeries15);

            // Only the two band lists are published; the other thirteen lists stay as work state
            // for later calls.
            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries1, CalculationInfo.Result1);
            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries2, CalculationInfo.Result2);
        }

        /// <summary>
        /// Works out provisional and then stepped bands in Field buffers for every bar up to
        /// CalculationLimit, and appends only the bars that FractalHigh and FractalLow lack. The
        /// bands depend on fHighFractal, on FHighSMA and, when flowFractal has entries, on FLowSMA.
        /// </summary>
        public static void FractalChaosBands(List<BarUpdate> InputSeries, int Period,
                                             int CalculationStartIndex, int CalculationLimit,
                                             List<BarUpdate> FractalHigh, List<BarUpdate> FractalLow,
                                             List<BarUpdate> fHighFractal,
                                             List<BarUpdate> flowFractal, List<BarUpdate> FH1,
                                             List<BarUpdate> FH2, List<BarUpdate> FH3,
                                             List<BarUpdate> FH4, List<BarUpdate> FL1,
                                             List<BarUpdate> FL2, List<BarUpdate> FL3,
                                             List<BarUpdate> FL4, List<BarUpdate> FFR,
                                             List<BarUpdate> FHighSMA,
                                             List<BarUpdate> FLowSMA)
        {
            DateTime dt;
            // Index i of h1f to h4f and l1f to l4f is given the highs and lows of bars i - 4 to i
            // - 1. fh1f and fl1f take the bands and frf the value of a found fractal.
            var fh1f = new Field(CalculationLimit, "Fractal High");
            var fl1f = new Field(CalculationLimit, "Low High");
            var frf = new Field(CalculationLimit, "FR");
            var h1f = new Field(CalculationLimit, "High 1");
            var h2f = new Field(CalculationLimit, "High 2");
            var h3f = new Field(CalculationLimit, "High 3");
            var h4f = new Field(CalculationLimit, "High 4");
            var l1f = new Field(CalculationLimit, "Low 1");
            var l2f = new Field(CalculationLimit, "Low 2");
            var l3f = new Field(CalculationLimit, "Low 3");
            var l4f = new Field(CalculationLimit, "Low 4");

            var count = CalculationLimit;
            // From bar 5 on, index i is given the four preceding bars' prices, stamped with bar
            // i's time.
            for (var i = 5; i < CalculationLimit; i++)
            {
                dt = InputSeries[i].TradeTime;
                h1f.Value(i, dt, InputSeries[i - 4].HighPrice);
                l1f.Value(i, dt, InputSeries[i - 4].LowPrice);
                h2f.Value(i, dt, InputSeries[i - 3].HighPrice);
                l2f.Value(i, dt, InputSeries[i - 3].LowPrice);
                h3f.Value(i, dt, InputSeries[i - 2].HighPrice);
                l3f.Value(i, dt, InputSeries[i - 2].LowPrice);
                h4f.Value(i, dt, InputSeries[i - 1].HighPrice);
                l4f.Value(i, dt, InputSeries[i - 1].LowPrice);
            }
            // fHighFractal starts at bar 1, so its index k corresponds to bar k + 1; a later call
            // adds only the bars not yet in it.
            for (var i = fHighFractal.Count + 1; i < count; i++)
            {
                dt = InputSeries[i].TradeTime;
                // Example: high 12 and low 9 give (12 + 9) / 3 = 7.
                var val = (InputSeries[i].HighPrice + InputSeries[i].LowPrice)/3;
                fHighFractal.Add(new BarUpdate {TradeTime = dt, Value = val});
            }
            // Extends FHighSMA with the averages of fHighFractal that are now complete; by the
            // offset described on Average, FHighSMA[i - Period] ends at bar i.
            Average(fHighFractal, Period, FHighSMA);
            double fr1 = 0;
            double fr2 = 0;
            // fr1 and fr2 stay 0 until i reaches Period and then take the average that ends at bar
            // i. fr2 changes only when flowFractal has entries; otherwise the lower band gets no
            // offset.
            for (var i = 5; i < count; i++)
            {
                dt = InputSeries[i].TradeTime;
                if (i >= Period)
                {
                    fr1 = FHighSMA[i - Period].Value;
                    if (flowFractal.Count > 0)
                        fr2 = FLowSMA[i - Period].Value;
                }
                // The provisional upper band sits fr1 above the high of bar i - 2, and the lower
                // band sits fr2 below its low.
                fh1f.Value(i, dt, h3f.ValueEx(i) + fr1);
                fl1f.Value(i, dt, l3f.ValueEx(i) - fr2);
            }
            // A second pass over every bar from 0 turns the provisional bands into stepped bands.
            for (var i = 0; i < count; i++)
            {
                dt = InputSeries[i].TradeTime;
                // High fractal: bar i - 2's high is above the highs of bars i - 4 and i - 3 and at
                // least the highs of bars i - 1 and i. Example: highs 10, 11, 14, 13, 12 pass, and
                // frf takes the provisional upper band.
                if (h3f.ValueEx(i) > h1f.ValueEx(i) && h3f.ValueEx(i) > h2f.ValueEx(i) &&
                    h3f.ValueEx(i) >= h4f.ValueEx(i) && h3f.ValueEx(i) >= InputSeries[i].HighPrice)
                {
                    frf.Value(i, dt, fh1f.ValueEx(i));
                }
                else
                {
                    frf.Value(i, dt, 0);
                }
                // The low test runs only when no high fractal was found, with the inequalities
                // reversed, so frf holds at most one band value per bar.
                if (frf.ValueEx(i) == 0)
                {
                    if (l3f.ValueEx(i) < l1f.ValueEx(i) && l3f.ValueEx(i) < l2f.ValueEx(i) &&
                        l3f.ValueEx(i) <= l4f.ValueEx(i) && l3f.ValueEx(i) <= InputSeries[i].LowPrice)
                    {
                        frf.Value(i, dt, fl1f.ValueEx(i));
                    }
                    else
                    {
                        frf.Value(i, dt, 0);
                    }
                }
                // A bar that passed the high test leaves frf equal to fh1f, so the upper band
                // resets to the high of bar i - 2. Otherwise it repeats the previous bar's band,
                // giving a flat step between fractals. The lower band follows the same rule.
                if (fh1f.ValueEx(i) == frf.ValueEx(i))
                {
                    fh1f.Value(i, dt, h3f.ValueEx(i));
                }
                else
                {
                    fh1f.Value(i, dt, fh1f.ValueEx(i - 1));
                }
                if (fl1f.ValueEx(i) == frf.ValueEx(i))
                {
                    fl1f.Value(i, dt, l3f.ValueEx(i));
                }
                else
                {
                    fl1f.Value(i, dt, fl1f.ValueEx(i - 1));
                }
            }
            // The bands are worked out for every bar, but only the bars not yet in the output are
            // added.
            for (var i = FractalHigh.Count; i < count; i++)
            {
                dt = InputSeries[i].TradeTime;
                FractalHigh.Add(new BarUpdate { TradeTime = dt, Value = fh1f.ValueEx(i) });
                FractalLow.Add(new BarUpdate { TradeTime = dt, Value = fl1f.ValueEx(i) });
            }
        }

        /// <summary>
        /// Rebuilds everything from index 0 and appends to every list. FH1 to FL4, fHighFractal,
        /// FractalHigh and FractalLow must therefore start empty for their index i to stand for bar
        /// i.
        /// </summary>
        public static void FractalChaosBands(List<BarUpdate> InputSeries1, List<BarUpdate> InputSeries, int Period,
                                             int CalculationStartIndex, int CalculationLimit,
                                             List<BarUpdate> fHighFractal,
                                             List<BarUpdate> flowFractal, List<BarUpdate> FH1,
                                             List<BarUpdate> FH2, List<BarUpdate> FH3,
                                             List<BarUpdate> FH4, List<BarUpdate> FL1,
                                             List<BarUpdate> FL2, List<BarUpdate> FL3,
                                             List<BarUpdate> FL4, List<BarUpdate> FFR,
                                             List<BarUpdate> FHighSMA,
                                             List<BarUpdate> FLowSMA,
                                             List<BarUpdate> FractalHigh, List<BarUpdate> FractalLow)
        {
            DateTime dt;
            // Bars 0 to 4 get zero padding in the lagged lists. This loop reads five bars whatever
            // CalculationLimit is, so InputSeries must hold at least five.
            for (var i = 0; i < 5; i++)
            {
                dt = InputSeries[i].TradeTime;
                FH1.Add(new BarUpdate { TradeTime = dt, Value = 0 });
                FL1.Add(new BarUpdate { TradeTime = dt, Value = 0 });
                FH2.Add(new BarUpdate { TradeTime = dt, Value = 0 });
                FL2.Add(new BarUpdate { TradeTime = dt, Value = 0 });
                FH3.Add(new BarUpdate { TradeTime = dt, Value = 0 });
                FL3.Add(new BarUpdate { TradeTime = dt, Value = 0 });
                FH4.Add(new BarUpdate { TradeTime = dt, Value = 0 });
                FL4.Add(new BarUpdate { TradeTime = dt, Value = 0 });
            }
            // Entry i then holds the highs and lows of bars i - 4 to i - 1, the same layout as the
            // Field buffers above.
            for (var i = 5; i < CalculationLimit; i++)
            {
                dt = InputSeries[i].TradeTime;
                FH1.Add(new BarUpdate {TradeTime = dt, Value = InputSeries[i - 4].HighPrice});
                FL1.Add(new BarUpdate {TradeTime = dt, Value = InputSeries[i - 4].LowPrice});
                FH2.Add(new BarUpdate {TradeTime = dt, Value = InputSeries[i - 3].HighPrice});
                FL2.Add(new BarUpdate {TradeTime = dt, Value = InputSeries[i - 3].LowPrice});
                FH3.Add(new BarUpdate {TradeTime = dt, Value = InputSeries[i - 2].HighPrice});
                FL3.Add(new BarUpdate {TradeTime = dt, Value = InputSeries[i - 2].LowPrice});
                FH4.Add(new BarUpdate {TradeTime = dt, Value = InputSeries[i - 1].HighPrice});
                FL4.Add(new BarUpdate {TradeTime = dt, Value = InputSeries[i - 1].LowPrice});
            }
            // fHighFractal starts at bar 1 here too, so Average and the i - Period lookup line up
            // as in the other overload.
            for (var i = 1; i < CalculationLimit; i++)
            {
                dt = InputSeries[i].TradeTime;
                var val = (InputSeries[i].HighPrice + InputSeries[i].LowPrice)/3;
                fHighFractal.Add(new BarUpdate { TradeTime = dt, Value = val });
            }
            Average(fHighFractal, Period, FHighSMA);
            double fr1 = 0;
            double fr2 = 0;
            // Provisional bands for every bar, stamped with FL3's times, which are the input bars'
            // own times.
            for (var i = 0; i < CalculationLimit; i++)
            {
                dt = FL3[i].TradeTime;
                if (i >= Period)
                {
                    fr1 = FHighSMA[i - Period].Value;
                    if (flowFractal.Count > 0)
                        fr2 = FLowSMA[i - Period].Value;
                }

                var fr1Holder = FH3[i].Value + fr1;
                var fr2Holder = FL3[i].Value - fr2;
                FractalHigh.Add(new BarUpdate { TradeTime = dt, Value = fr1Holder });
                FractalLow.Add(new BarUpdate { TradeTime = dt, Value = fr2Holder });
            }
            // Pads FFR with zeros for bars 0 and 1, because the loop below starts at bar 2. FFR[i]
            // matches the entry appended for bar i only when FFR held at most two entries before
            // this.
            for (var count = FFR.Count; count < 2; count++)
            {
                dt = InputSeries[count].TradeTime;
                FFR.Add(new BarUpdate { TradeTime = dt, Value = 0 });
            }
            for (var i = 2; i < CalculationLimit; i++)
            {
                dt = InputSeries[i].TradeTime;
                // For bars 2 to 4 every lagged entry is the zero padding, so neither strict test
                // can pass and FFR stays 0 there.
                if (FH3[i].Value > FH1[i].Value && FH3[i].Value > FH2[i].Value &&
                    FH3[i].Value >= FH4[i].Value && FH3[i].Value >= InputSeries[i].HighPrice)
                {
                    FFR.Add(new BarUpdate { TradeTime = dt, Value = FractalHigh[i].Value });
                }
                else
                {
                    FFR.Add(new BarUpdate { TradeTime = dt, Value = 0 });
                }
                if (FFR[i].Value == 0)
                {
                    if (FL3[i].Value < FL1[i].Value && FL3[i].Value < FL2[i].Value &&
                        FL3[i].Value <= FL4[i].Value && FL3[i].Value <= InputSeries[i].LowPrice)
                    {
                        // BarUpdate is a reference type, so assigning FFR[i].Value rewrites the
                        // stored entry in place instead of appending one.
                        FFR[i].Value = FractalLow[i].Value;
                    }
                    else
                    {
                        FFR[i].Value = 0;
                    }
                }
                // Same reset rule as the Field version. FractalHigh[i - 1] is already stepped for
                // i above 2; at i = 2 it is still the provisional value of bar 1.
                if (FractalHigh[i].Value == FFR[i].Value)
                {
                    FractalHigh[i].Value = FH3[i].Value;
                }
                else
                {
                    FractalHigh[i].Value = FractalHigh[i - 1].Value;
                }
                if (FractalLow[i].Value == FFR[i].Value)
                {
                    FractalLow[i].Value = FL3[i].Value;
                }
                else
                {
                    FractalLow[i].Value = FractalLow[i - 1].Value;
                }
            }
        }

        /// <summary>
        /// Appends to Averages the Period-value averages of Values not yet in it: average k covers
        /// values k to k + Period - 1, so with fHighFractal (value k at bar k + 1) average i - Period
        /// ends at bar i.
        /// </summary>
        private static void Average(List<BarUpdate> Values, int Period, List<BarUpdate> Averages)
        {
            // Example: Period 3 over the values 3, 6, 9, 12 with Averages empty adds 6 and 9,
            // stamped with the times of the third and fourth values. A later call after a fifth
            // value of 15 adds only 12.
            for (var k = Averages.Count; k + Period <= Values.Count; k++)
            {
                double sum = 0;
                for (var j = k; j < k + Period; j++)
                    sum += Values[j].Value;
                Averages.Add(new BarUpdate { TradeTime = Values[k + Period - 1].TradeTime, Value = sum / Period });
            }
        }
        #endregion

        #region Fractal Chaos Oscillators

        /// <summary>
        /// Refreshes the main series, then fills the lagged high and low lists, one list each;
        /// only ResultSeries1 is published.
        /// </summary>
        internal static void FractalChaosOscillators(IndicatorCalculationInfo_9Result
                                                         CalculationInfo)
        {
            RefreshIndicator(CalculationInfo.IsCalculatedFully, CalculationInfo.MainSeries, CalculationInfo.MainSeriesInfo,
                CalculationInfo.CustomFunction);
            // ResultSeries1 receives the oscillator points, and ResultSeries2 to 9 receive FH1 to
            // FH4 and FL1 to FL4 in that order.
            FractalChaosOscillators(CalculationInfo.MainSeriesInfo,
                                    CalculationInfo.CalculationPeriod,
                                    CalculationInfo.CalcualtionRecordStartIndex,
                                    CalculationInfo.CalculationLimitCount, CalculationInfo.ResultSeries1,
                                    CalculationInfo.ResultSeries2,
                                    CalculationInfo.ResultSeries3, CalculationInfo.ResultSeries4,
                                    CalculationInfo.ResultSeries5, CalculationInfo.ResultSeries6,
                                    CalculationInfo.ResultSeries7, CalculationInfo.ResultSeries8,
                                    CalculationInfo.ResultSeries9,
                                    "FractalChaosOscillator");

            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries1, CalculationInfo.Result1);
        }

        /// <summary>
        /// Appends +1 for each newly tested high fractal and -1 for each low fractal, stamped with
        /// the time of the middle bar i - 2. A bar can add both points or neither, so the output
        /// does not hold one point per bar.
        /// </summary>
        public static void FractalChaosOscillators(List<BarUpdate> InputSeries, int Period,
                                                   int CalculationStartIndex, int CalculationLimit,
                                                   List<BarUpdate> FractalOscillatorSeries,
                                                   List<BarUpdate> FH1, List<BarUpdate> FH2,
                                                   List<BarUpdate> FH3, List<BarUpdate> FH4,
                                                   List<BarUpdate> FL1, List<BarUpdate> FL2,
                                                   List<BarUpdate> FL3, List<BarUpdate> FL4,
                                                   string Alias)
        {
            // Read before the lagged lists grow, so the test loop starts at the same bar as the
            // append loop and only new bars are tested.
            var processedBars = FH1.Count;
            // Entry k of each lagged list belongs to bar k + 5: FH1 holds bar k + 1, FH2 bar k +
            // 2, FH3 bar k + 3 and FH4 bar k + 4, each stamped with the time of the bar it came
            // from.
            for (var i = FH1.Count + 5; i < CalculationLimit; i++)
            {
                var t1 = InputSeries[i - 4].TradeTime;
                var t2 = InputSeries[i - 3].TradeTime;
                var t3 = InputSeries[i - 2].TradeTime;
                var t4 = InputSeries[i - 1].TradeTime;
                FH1.Add(new BarUpdate { TradeTime = t1, Value = InputSeries[i - 4].HighPrice });
                FL1.Add(new BarUpdate { TradeTime = t1, Value = InputSeries[i - 4].LowPrice });
                FH2.Add(new BarUpdate { TradeTime = t2, Value = InputSeries[i - 3].HighPrice });
                FL2.Add(new BarUpdate { TradeTime = t2, Value = InputSeries[i - 3].LowPrice });
                FH3.Add(new BarUpdate { TradeTime = t3, Value = InputSeries[i - 2].HighPrice });
                FL3.Add(new BarUpdate { TradeTime = t3, Value = InputSeries[i - 2].LowPrice });
                FH4.Add(new BarUpdate { TradeTime = t4, Value = InputSeries[i - 1].HighPrice });
                FL4.Add(new BarUpdate { TradeTime = t4, Value = InputSeries[i - 1].LowPrice });
            }
            DateTime dt;
            for (var i = processedBars + 5; i < CalculationLimit; i++)
            {
                // index = i - 5 reads the entries appended for bar i, so FH3[index] is the high of
                // bar i - 2, and the last comparison uses bar i's own high.
                var index = i - 5;
                if (FH3[index].Value > FH1[index].Value && FH3[index].Value > FH2[index].Value &&
                    FH3[index].Value >= FH4[index].Value && FH3[index].Value >= InputSeries[i].HighPrice)
                {
                    dt = FH3[index].TradeTime;
                    FractalOscillatorSeries.Add(new BarUpdate { TradeTime = dt, Value = 1 });
                }
                // Example: lows 9, 8, 6, 7, 7 for bars i - 4 to i pass this test, so -1 is added
                // at bar i - 2's time.
                if (FL3[index].Value < FL1[index].Value && FL3[index].Value < FL2[index].Value &&
                    FL3[index].Value <= FL4[index].Value && FL3[index].Value <= InputSeries[i].LowPrice)
                {
                    dt = FL3[index].TradeTime;
                    // Only the -1 entries carry Alias in Name.
                    FractalOscillatorSeries.Add(new BarUpdate { TradeTime = dt, Value = -1, Name = Alias });
                }
            }
        }

        #endregion
    }
}
