using System;
using System.Collections.Generic;
using System.Linq;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Trading.Indicators;

namespace MelnoNor.Trading.FinancialCalculators
{
    /// <summary>
    /// Implementation of the standard moving averages -
    /// Simple, Exponential, Triangular, Weighted, Welles Wilders Smoothing, Welles Wilders, Double Exponential, Modified, Smoothed and QStick
    /// Also includes few other indicators which uses moving averages for calculations
    /// - Time series moving averages, VIDYA, Variable moving average, Alligator, Kaufman Moving average (KAMA), Pivot Point moving average (PP MA)
    /// </summary>
    public class MovingAverage : IndicatorDataInfo
    {
        #region Simple Moving Average

        internal static void SimpleMovingAverage(SimpleMovingAverageInfo CalculationInfo) {

            // The input series is refilled from the main series through the custom function before
            // averaging, so every wrapper averages the transformed values rather than the raw
            // bars.
            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.SMAInputSeries, CalculationInfo.CustomFunction);

            SimpleMovingAverage(CalculationInfo.SMAInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                CalculationInfo.SMAOutputSeries);
        }

        /// <summary>
        /// Calculates Simple Moving Average for a stream of input values
        /// </summary>
        /// <param name="InputSeries">List containing input values</param>
        /// <param name="CalculationPeriod">Period to use for calculating the Simple Moving Average</param>
        /// <param name="CalculationStartIndex">Start Index from where the input values should be considered</param>
        /// <param name="CalculationLimit">End Index where the input values should be stopped being considered</param>
        /// <param name="OutputSeries">List receiving Simple Moving Average of the input values</param>
        public static void SimpleMovingAverage(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries) {

            // CalculationStartIndex is 1-based here: the first average covers the
            // CalculationPeriod bars ending at index CalculationStartIndex - 1, so it must be at
            // least CalculationPeriod. For example, period 3 and start 3 give a first point at
            // index 2 that averages indexes 0, 1 and 2.
            for (int i = CalculationStartIndex - 1; i < CalculationLimit; i++) {
                double SMA = 0;
                int j = 0;

                // The parameter is reused as a cursor walking back from i over the window. The
                // outer loop depends only on i, so changing it here does not move the outer range.
                for (j = 0, CalculationStartIndex = i; j < CalculationPeriod; j++, CalculationStartIndex--) {

                    double InputValue = InputSeries[CalculationStartIndex].Value;
                    SMA += InputValue;
                }

                SMA = SMA / CalculationPeriod;
                // Each average is stamped with the time of the newest bar in its window. One point
                // is appended per i, so repeated calls must advance the start index or points get
                // duplicated.
                DateTime tradeTime = InputSeries[i].TradeTime;
                OutputSeries.Add(tradeTime, SMA);
            }
        }

        #endregion

        #region Exponential Moving Average

        internal static void ExponentialMovingAverage(ExponentialMovingAverageInfo CalculationInfo) {

            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.EMAInputSeries, CalculationInfo.CustomFunction);

            ExponentialMovingAverage(CalculationInfo.EMAInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                CalculationInfo.EMAOutputSeries);
        }

        /// <summary>
        /// Calculates Exponential Moving Average for a stream of input values
        /// </summary>
        /// <param name="InputSeries">List containing input values</param>
        /// <param name="CalcualtionPeriod">Period to use for calculating the Exponential Moving Average</param>
        /// <param name="CalculationIndex">Start Index from where the input values should be considered</param>
        /// <param name="CalculationLimit">End Index where the input values should be stopped being considered</param>
        /// <param name="OutputSeries">List receiving Exponential Moving Average of the input values</param>
        public static void ExponentialMovingAverage(IndicatorInputSeries InputSeries, int CalcualtionPeriod, int CalculationIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries) {

            try {
                double EMA = 0d;
                // This is the smoothing factor 2 / (period + 1). For example, period 9 gives K =
                // 0.2, so each new value moves 20% of the way toward the input.
                double K = 2D / (CalcualtionPeriod + 1);
                // The loop runs to the end of the input, not to CalculationLimit.
                for (int i = CalculationIndex - 1; i < InputSeries.Count; i++) {
                    // On an empty output the series is seeded with a single SMA at index
                    // CalculationIndex - 1. Every later step reads its previous value back from
                    // the output, which is what lets a later call resume from where the last one
                    // stopped.
                    if (OutputSeries.Count == 0) {

                        SimpleMovingAverage(InputSeries, CalcualtionPeriod, CalculationIndex, CalculationIndex, OutputSeries);
                        EMA = OutputSeries[0].Value;
                    }
                    else {
                        EMA = OutputSeries[OutputSeries.Count - 1].Value;
                        double mmaValue = InputSeries[i].Value;
                        // EMA(t) = EMA(t-1) + K * (price - EMA(t-1)).
                        EMA = EMA + ((mmaValue - EMA) * K);
                        DateTime tradeTime = InputSeries[i].TradeTime;
                        OutputSeries.Add(tradeTime, EMA);
                    }
                }
            }
            catch (Exception) {
                throw;
            }
        }

        #endregion

        #region Triangular Moving Average

        internal static void TriangularMovingAverage(TriangularMovingAverageInfo CalculationInfo) {

            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.TMAInputSeries, CalculationInfo.CustomFunction);

            TriangularMovingAverage(CalculationInfo.TMAInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                CalculationInfo.SMAoutputSeries, CalculationInfo.TMAOutputSeries);
        }

        /// <summary>
        /// Calculates Triangular Moving Average for a stream of input values
        /// </summary>
        /// <param name="InputSeries">List containing input values</param>
        /// <param name="CalculationPeriod">Period to use for calculating the Triangular Moving Average</param>
        /// <param name="CalculationStartIndex">Start Index from where the input values should be considered</param>
        /// <param name="CalculationLimit">End Index where the input values should be stopped being considered</param>
        /// <param name="SMASeries">List containing Simple Moving Average values of input prices (this will be evaluated within this method)</param>
        /// <param name="TMASeries">List receiving Triangular Moving Average of the input values</param>
        public static void TriangularMovingAverage(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit,
            IIndicatorDataSeries SMASeries, IIndicatorDataSeries TMASeries) {
            // The passed start index is replaced with one derived from what is already in
            // SMASeries, so repeated calls only append new SMA points. For example, period 5 with
            // an empty SMASeries gives start 5, and the first SMA lands at input index 4.
            CalculationStartIndex = SMASeries.Count + CalculationPeriod;
            SimpleMovingAverage(InputSeries, CalculationPeriod, CalculationStartIndex, CalculationLimit, SMASeries);

            // The TMA is an SMA of the SMA series with the same period. Its first point therefore
            // needs CalculationPeriod SMA values, and it resumes from TMASeries.Count in the same
            // way.
            SimpleMovingAverage(SMASeries.ToIndicatorInputDataList(), CalculationPeriod, TMASeries.Count + CalculationPeriod, SMASeries.Count, TMASeries);
        }


        #endregion

        #region Weighted Moving Average

        internal static void WeightedMovingAverage(WeightedMovingAverageInfo CalculationInfo) {

            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.WMAInputSeries, CalculationInfo.CustomFunction);

            WeightedMovingAverage(CalculationInfo.WMAInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                CalculationInfo.WMAOutputSeries);
        }

        /// <summary>
        /// Calculates Weighted Moving Average for a stream of input values
        /// </summary>
        /// <param name="InputSeries">List containing input values</param>
        /// <param name="CalculationPeriod">Period to use for calculating the Weighted Moving Average</param>
        /// <param name="CalculationIndex">Start Index from where the input values should be considered</param>
        /// <param name="CalculationLimit">End Index where the input values should be stopped being considered</param>
        /// <param name="OutputSeries">List receiving Weighted Moving Average of the input values</param>
        public static void WeightedMovingAverage(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries) {

            double WMA = 0d;
            int i = 0;

            //Calculating denominator
            for (i = 1; i < CalculationPeriod + 1; i++) {
                // The denominator is 1 + 2 + ... + CalculationPeriod. For example, period 4 gives
                // 10.
                WMA += i;
            }

            for (i = CalculationIndex - 1; i < CalculationLimit; i++) {

                double num = 0d;
                int j = 0;

                //Counter
                for (j = CalculationPeriod, CalculationIndex = i; j > 0; j--, CalculationIndex--) {

                    double InputValue = InputSeries[CalculationIndex].Value;

                    num += InputValue * j;
                }

                num /= WMA;
                DateTime tradeTime = InputSeries[i].TradeTime;
                OutputSeries.Add(tradeTime, num);
            }
        }

        #endregion

        #region Gaussian Moving Average

        /// <summary>
        /// Calculates a Gaussian-weighted moving average: the CalculationPeriod values ending at each index, weighted by
        /// exp(-(k - c)^2 / (2 * s^2)) for the k-th value of the window, with c the window's centre ((period - 1) / 2) and
        /// s = period / 6, so the window spans three deviations either side. The start index is 1-based, as for the
        /// simple moving average.
        /// </summary>
        public static void GaussianMovingAverage(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries) {
            double sigma = CalculationPeriod / 6.0, centre = (CalculationPeriod - 1) / 2.0;
            double[] weights = Enumerable.Range(0, CalculationPeriod).Select(k => Math.Exp(-(k - centre) * (k - centre) / (2 * sigma * sigma))).ToArray();
            double total = weights.Sum();
            for (int i = CalculationStartIndex - 1; i < CalculationLimit; i++) {
                double sum = 0;
                for (int k = 0; k < CalculationPeriod; k++) {
                    sum += InputSeries[i - CalculationPeriod + 1 + k].Value * weights[k];
                }
                OutputSeries.Add(InputSeries[i].TradeTime, sum / total);
            }
        }

        #endregion

        #region Welles Wilder Smoothing Moving Average
        internal static void WellesWilderSmoothingMovingAverage(WellesWilderSmoothingAverageInfo CalculationInfo) {

            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.WWSMMAInputSeries, CalculationInfo.CustomFunction);

            WellesWilderSmoothingMovingAverage(CalculationInfo.WWSMMAInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                CalculationInfo.WWSMMAOutputSeries);
        }

        /// <summary>
        /// Calculates Welles Wilder Smoothing Moving Average for a stream of input values
        /// </summary>
        /// <param name="InputSeries">List containing input values</param>
        /// <param name="CalculationPeriod">Period to use for calculating the Welles Wilders Smoothing Moving Average</param>
        /// <param name="CalculationStartIndex">Start Index from where the input values should be considered</param>
        /// <param name="CalculationLimit">End Index where the input values should be stopped being considered</param>
        /// <param name="OutputSeries">List receiving Welles Wilder Smoothing Moving Average of the input values</param>
        public static void WellesWilderSmoothingMovingAverage(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries) {

            double WWSMMA = 0d;

            for (int i = CalculationStartIndex - 1; i < CalculationLimit; i++) {
                if (OutputSeries.Count == 0) {
                    // The seed SMA is placed at index CalculationStartIndex - 1, the first bar
                    // this loop visits, so each later bar gets its own point.
                    SimpleMovingAverage(InputSeries, CalculationPeriod, CalculationStartIndex, CalculationStartIndex, OutputSeries);
                }
                else {
                    WWSMMA = OutputSeries[OutputSeries.Count - 1].Value;
                    double mmaValue = InputSeries[i].Value;
                    double prevMma = 0;
                    int j = 0;
                    int z = 0;
                    // After this loop, prevMma holds the sum of the last CalculationPeriod inputs,
                    // and mmaValue is left holding the oldest input in the window (index i -
                    // CalculationPeriod + 1), not input i.
                    for (j = 0, z = i; j < CalculationPeriod; j++, z--) {

                        mmaValue = InputSeries[z].Value;
                        prevMma += mmaValue;
                    }

                    // The new value is (window sum - previous output + oldest window input) /
                    // period, using the previous point read back from the output series.
                    WWSMMA = ((prevMma - WWSMMA) + mmaValue) / CalculationPeriod;

                    DateTime tradeTime = InputSeries[i].TradeTime;
                    OutputSeries.Add(tradeTime, WWSMMA);

                }
            }
        }

        #endregion

        #region Welles Wilders Moving Avarage

        internal static void WellesWildersMovingAverage(WellesWilderMovingAverageInfo CalculationInfo) {

            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.WWMAInputSeries, CalculationInfo.CustomFunction);

            WellesWildersMovingAverage(CalculationInfo.WWMAInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                CalculationInfo.WWMAOutputSeries);
        }

        /// <summary>
        /// Calculates Welles Wilders Moving Average for a stream of input values
        /// </summary>
        /// <param name="InputSeries">List containing input values</param>
        /// <param name="CalculationPeriod">Period to use for calculating the Welles Wilders Moving Average</param>
        /// <param name="CalculationStartIndex">Start Index from where the input values should be considered</param>
        /// <param name="CalculationLimit">End Index where the input values should be stopped being considered</param>
        /// <param name="OutputSeries">List receiving Welles Wilders Moving Average of the input values</param>
        public static void WellesWildersMovingAverage(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries) {

            double WWMA = 0d;
            // The Wilder factor is 1 / period. For example, period 14 gives about 0.0714, which is
            // slower than an EMA of the same period (2/15 ≈ 0.133).
            double k = (1D / CalculationPeriod);

            // Like the EMA, this loop runs to the end of the input rather than to
            // CalculationLimit.
            for (int i = CalculationStartIndex - 1; i < InputSeries.Count; i++) {
                if (OutputSeries.Count == 0) {
                    // The seed is the SMA ending at index CalculationStartIndex - 1. Later steps
                    // continue from the last output value, so a call with a non-empty output
                    // resumes the smoothing.
                    SimpleMovingAverage(InputSeries, CalculationPeriod, CalculationStartIndex, CalculationStartIndex, OutputSeries);
                    WWMA = OutputSeries[0].Value;
                }
                else {
                    WWMA = OutputSeries[OutputSeries.Count - 1].Value;
                    double mmaValue = InputSeries[i].Value;
                    WWMA += ((mmaValue - WWMA) * k);
                    DateTime tradeTime = InputSeries[i].TradeTime;
                    OutputSeries.Add(tradeTime, WWMA);
                }
            }
        }
        #endregion

        #region Double Exponential Moving Average

        internal static void DoubleExponentialMovingAverage(DoubleExponentialMovingAverageInfo CalculationInfo) {

            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.DEMAInputSeries, CalculationInfo.CustomFunction);

            // EMA and EMAofEMA are passed by reference so their state survives between calls. They
            // must stay in step with DEMAOutputSeries, because the output holds DEMA values, not
            // the EMA itself.
            DoubleExponentialMovingAverage(CalculationInfo.DEMAInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                ref CalculationInfo.EMA, ref CalculationInfo.EMAofEMA, CalculationInfo.DEMAOutputSeries);
        }

        /// <summary>
        /// Calculates Double Exponential Moving Average for a stream of input values
        /// </summary>
        /// <param name="InputSeries">List containing input values</param>
        /// <param name="CalculationPeriod">Period to use for calculating the Double Exponential Moving Average</param>
        /// <param name="CalculationStartIndex">Start Index from where the input values should be considered</param>
        /// <param name="CalculationLimit">End Index where the input values should be stopped being considered</param>
        /// <param name="OutputSeries">List receiving Double Exponential Moving Average of the input values</param>
        public static void DoubleExponentialMovingAverage(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, ref double EMA, ref double EMAofEMA, IIndicatorDataSeries OutputSeries) {

            double K = (2D / (CalculationPeriod + 1));

            for (int i = CalculationStartIndex - 1; i < CalculationLimit; i++) {
                if (OutputSeries.Count == 0) {
                    SimpleMovingAverage(InputSeries, CalculationPeriod, CalculationStartIndex, CalculationStartIndex, OutputSeries);
                    // Both EMAs start at the same SMA, so the first DEMA computed after the seed
                    // starts from 2 * SMA - SMA.
                    EMA = OutputSeries[0].Value;
                    EMAofEMA = EMA;
                }
                else {
                    double mmaValue = InputSeries[i].Value;

                    EMA = EMA + ((mmaValue - EMA) * K);
                    // The second EMA smooths the first EMA, not the price. This has to follow the
                    // update of EMA on the line above.
                    EMAofEMA = EMAofEMA + ((EMA - EMAofEMA) * K);

                    //To get DEMA, do EMA(x) + {EMA(x) - EMAofEMA(x)}
                    double DEMA = (2 * EMA) - EMAofEMA;

                    DateTime tradeTime = InputSeries[i].TradeTime;
                    OutputSeries.Add(tradeTime, DEMA);
                }
            }
        }
        #endregion

        #region Modified Moving Average

        internal static void ModifiedMovingAverage(ModifiedMovingAverageInfo CalculationInfo) {

            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.MMAInputSeries, CalculationInfo.CustomFunction);

            ModifiedMovingAverage(CalculationInfo.MMAInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                CalculationInfo.MMAOutputSeries);
        }

        /// <summary>
        /// Calculates Modified Moving Average for a stream of input values
        /// </summary>
        /// <param name="InputSeries">List containing input values</param>
        /// <param name="CalculationPeriod">Period to use for calculating the Modified Moving Average</param>
        /// <param name="CalculationStartIndex">Start Index from where the input values should be considered</param>
        /// <param name="CalculationLimit">End Index where the input values should be stopped being considered</param>
        /// <param name="OutputSeries">List receiving Modified Moving Average of the input values</param>
        public static void ModifiedMovingAverage(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries) {

            // This is null at the start of each call, so the first non-seed step takes its
            // previous value from the last output. That lets an incremental call continue the
            // series.
            double? MMA = null;
            for (int i = CalculationStartIndex - 1; i < CalculationLimit; i++) {
                if (OutputSeries.Count == 0) {
                    SimpleMovingAverage(InputSeries, CalculationPeriod, CalculationStartIndex, CalculationStartIndex, OutputSeries);
                    MMA = OutputSeries[0].Value;
                }
                else {
                    if (MMA == null) {
                        MMA = OutputSeries[OutputSeries.Count - 1].Value;
                    }
                    var mmaValue = InputSeries[i].Value;
                    // The cast is needed because arithmetic on double? yields double?. MMA always
                    // has a value by this point. For example, period 10, previous 100 and price
                    // 110 give 101.
                    double val = (double)(MMA + ((mmaValue - MMA) / CalculationPeriod));

                    MMA = val;
                    DateTime tradeTime = InputSeries[i].TradeTime;
                    OutputSeries.Add(tradeTime, val);
                }
            }
        }

        #endregion

        #region Smoothed Moving Average
        internal static void SmoothedMovingAverage(SmoothedMovingAverageInfo CalculationInfo) {

            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.SMMAInputSeries, CalculationInfo.CustomFunction);

            // CalculationInfo.SMA carries the previous smoothed value across calls. It has to be
            // kept together with SMMAOutputSeries.
            SmoothedMovingAverage(CalculationInfo.SMMAInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                ref CalculationInfo.SMA, CalculationInfo.SMMAOutputSeries);
        }

        /// <summary>
        /// Calculates Smoothed Moving Average for a stream of input values
        /// </summary>
        /// <param name="InputSeries">List containing input values</param>
        /// <param name="CalculationPeriod">Period to use for calculating the Smoothed Moving Average</param>
        /// <param name="CalculationStartIndex">Start Index from where the input values should be considered</param>
        /// <param name="CalculationLimit">End Index where the input values should be stopped being considered</param>
        /// <param name="OutputSeries">List receiving Smoothed Moving Average of the input values</param>
        public static void SmoothedMovingAverage(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, ref double SMA, IIndicatorDataSeries OutputSeries) {

            // As for the simple average the start index is 1-based: the seed SMA sits at index
            // CalculationStartIndex - 1 and the smoothing goes on from the next index.
            for (int i = CalculationStartIndex - 1; i < CalculationLimit; i++) {
                if (OutputSeries.Count == 0) {
                    SimpleMovingAverage(InputSeries, CalculationPeriod, CalculationStartIndex, CalculationStartIndex, OutputSeries);
                    SMA = OutputSeries[0].Value;
                }
                else {
                    // SMMA = (previous SMMA * (period - 1) + input) / period; SMA carries the
                    // previous value across calls.
                    double val = ((SMA * CalculationPeriod) - SMA + InputSeries[i].Value) / CalculationPeriod;
                    SMA = val;

                    DateTime tradeTime = InputSeries[i].TradeTime;
                    OutputSeries.Add(tradeTime, val);
                }
            }
        }

        #endregion

        #region QStick SMA

        internal static void QStick(QStickIndicatorInfo CalculationInfo) {

            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.QStickInputSeries, CalculationInfo.CustomFunction);

            QStick(CalculationInfo.QStickInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                CalculationInfo.QStickOutputSeries);
        }

        /// <summary>
        /// Calculates QStick Moving Average for a stream of input values
        /// </summary>
        /// <param name="InputSeries">List containing input values</param>
        /// <param name="CalculationPeriod">Period to use for calculating the QStick Moving Average</param>
        /// <param name="CalculationStartIndex">Start Index from where the input values should be considered</param>
        /// <param name="CalculationLimit">End Index where the input values should be stopped being considered</param>
        /// <param name="OutputSeries">List receiving QStick Moving Average of the input values</param>
        public static void QStick(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries) {
            //QStick is simply calculated as the SMA of the ratio's of change between the open and close over a given period.
            SimpleMovingAverage(InputSeries, CalculationPeriod, CalculationStartIndex, CalculationLimit, OutputSeries);
        }
        #endregion

        #region Few other indicators which use Moving averages

        //Time Series Moving Average

        /// <summary>
        /// Calculates the moving average as an extrapolated value based on a linear regression using the last CalculationPeriod of elements
        /// </summary>
        /// <param name="CalculationInfo">CalculationInfo Object</param>
        public static void TimeSeriesMovingAverage(TimeSeriesMovingAverageInfo CalculationInfo) {

            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.TSMAInputSeries, CalculationInfo.CustomFunction);

            TimeSeriesMovingAverage(CalculationInfo.TSMAInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                CalculationInfo.TSMAOutputSeries, CalculationInfo.Forcastseries);
        }

        /// <summary>
        /// Calculates the moving average as an extrapolated value based on a linear regression using the last CalculationPeriod of elements
        /// </summary>
        /// <param name="InputSeries">List containing input values</param>
        /// <param name="Period">Calculation Period to use</param>
        /// <param name="OutputSeries">List receiving Time Series Moving Average</param>
        /// <param name="Forcastseries">List receiving the regression forecast values</param>
        public static void TimeSeriesMovingAverage(IndicatorInputSeries InputSeries, int Period, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries, IIndicatorDataSeries Forcastseries) {

            //assume TradeTime Ascending order

            LinearRegression.Regression(InputSeries, Period, CalculationStartIndex, CalculationLimit, null, null, Forcastseries, null);

            // This copies the forecast points not yet in the output, keeping each point's own time.
            for (int i = OutputSeries.Count; i < Forcastseries.Count; i++) {
                double forecastVal = Forcastseries[i].Value;
                DateTime dateTime = Forcastseries[i].Time;
                OutputSeries.Add(dateTime, forecastVal);
            }
        }

        //Vidya
        /// <summary>
        /// Variable Index Dynamic Average
        /// </summary>
        /// <param name="CalculationInfo">CalculationInfo Object</param>
        public static void VIDYA(VIDYAInfo CalculationInfo) {

            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.VIDYAInputSeries, CalculationInfo.CustomFunction);

            VIDYA(CalculationInfo.VIDYAInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                CalculationInfo.R2Scale, CalculationInfo.VIDYAOutputSeries, CalculationInfo.RsquaredSeries);
        }

        /// <summary>
        /// Variable Index Dynamic Average
        /// </summary>
        /// <param name="InputSeries">List containing input values</param>
        /// <param name="CalculationPeriod">Calculation Period to use</param>
        /// <param name="OutputSeries">List receiving VIDYA</param>
        public static void VIDYA(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, double R2Scale, IIndicatorDataSeries OutputSeries, IIndicatorDataSeries RsquaredSeries) {
            LinearRegression.Regression(InputSeries, CalculationPeriod, CalculationStartIndex, CalculationLimit, null, null, null, RsquaredSeries);

            // The loop resumes at OutputSeries.Count, so each R-squared point yields exactly one
            // VIDYA point.
            for (int i = OutputSeries.Count; i < RsquaredSeries.Count; i++) {

                // R-squared point i belongs to the window whose last bar is input i +
                // CalculationPeriod - 1. The blend is between that bar and the bar just before it,
                // not the previous VIDYA output.
                double previousDatapoint = InputSeries[i + (CalculationPeriod - 2)].Value;
                // For example, an R-squared of 0.5 with R2Scale 1 gives K = 0.5, so the result is
                // half the current bar and half the previous bar.
                double K = RsquaredSeries[i].Value * R2Scale;
                double vidyaValue = ((K) * InputSeries[i + (CalculationPeriod - 1)].Value) + ((1 - K) * (previousDatapoint));
                DateTime tradeTime = RsquaredSeries[i].Time;
                OutputSeries.Add(tradeTime, vidyaValue);
            }
        }

        //Variable Moving Average
        /// <summary>
        /// Variable Moving Average
        /// </summary>
        /// <param name="CalculationInfo">CalculationInfo Object</param>
        public static void VariableMovingAverage(VariableMovingAverageInfo CalculationInfo) {

            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.VMAInputSeries, CalculationInfo.CustomFunction);

            VariableMovingAverage(CalculationInfo.VMAInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                CalculationInfo.VMAOutputSeries, CalculationInfo.CMOSeries);
        }

        /// <summary>
        /// Variable Moving Average
        /// </summary>
        /// <param name="InputSeries">List containing input values</param>
        /// <param name="CalculationPeriod">Calculation Period to use</param>
        /// <param name="OutputSeries">List receiving Variable Moving Average</param>
        public static void VariableMovingAverage(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries, IIndicatorDataSeries CMOSeries) {

            // CMO resumes at CMOSeries.Count + CalculationPeriod so that only new oscillator
            // points are appended.
            Oscillators.ChandeMomentumOscillator(InputSeries, CalculationPeriod, CMOSeries.Count + CalculationPeriod, CalculationLimit, CMOSeries);
            // The passed start index is replaced, so the output resumes after its existing points.
            CalculationStartIndex = OutputSeries.Count + CalculationPeriod;

            for (int i = CalculationStartIndex - 1; i < InputSeries.Count; i++) {

                double VMA;
                DateTime time = InputSeries[i].TradeTime;
                if (OutputSeries.Count == 0) {
                    // The first VMA point is the raw input at that bar; no average is taken.
                    VMA = InputSeries[i].Value;
                    OutputSeries.Add(time, VMA);
                }
                else {

                    // Bars with no CMO value yet are skipped without adding a point. CMO point i -
                    // CalculationPeriod lines up with input bar i.
                    if ((i - CalculationPeriod) < CMOSeries.Count) {

                        double PVAL = OutputSeries[OutputSeries.Count - 1].Value;
                        // The CMO is scaled from a percentage to a fraction. Its absolute value
                        // becomes the weight, so a CMO of -40 weights the price by 0.4, the same
                        // as +40.
                        double CMO = CMOSeries[i - CalculationPeriod].Value / 100;
                        double val = InputSeries[i].Value;

                        if (CMO < 0) {
                            CMO *= -1;
                        }
                        VMA = ((CMO * val) + ((1 - CMO) * PVAL));
                        OutputSeries.Add(time, VMA);
                    }
                }
            }
        }

        //Alligator

        /// <summary>
        /// Indicator for indication of Trend direction
        /// Uses 3 SMA and an offset for the current bar, each with a different calculation period, to form a "mouth" with which to gauge trend
        /// </summary>
        /// <param name="CalculationInfo">CalculationInfo Object</param>
        /// <param name="Alligator">List containing values of Alligator Indicator</param>
        /// <param name="MAPeriod">Period for Calculating SMAs</param>
        /// <param name="MAShift">Offset from which bar to calculate</param>
        public static void Alligator(AlligatorInfo CalculationInfo, IIndicatorDataSeries Alligator, int MAPeriod, int MAShift, IIndicatorDataSeries outputSeries, string name) {

            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.AlligatorInputSeries, CalculationInfo.CustomFunction);

            CalculationInfo.CalculationPeriod = MAPeriod;
            // With existing results, the start index resumes after the Alligator points already
            // present. Otherwise the first SMA window ends at bar MAPeriod - 1.
            CalculationInfo.CalcualtionRecordStartIndex =
                CalculationInfo.IsResultHavingValue ? Alligator.Count + CalculationInfo.CalculationPeriod : MAPeriod;
            CalculationInfo.AlligatorSeries = Alligator;
            SimpleMovingAverage(CalculationInfo.AlligatorInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                outputSeries);

            //technically this SMA for all outputs isnt offset'ed, it's just they offset their input data by x bars.
            for (int i = CalculationInfo.CalcualtionRecordStartIndex - CalculationInfo.CalculationPeriod; i < Alligator.Count && (i + MAShift) < Alligator.Count; i++) {
                // The shift is applied by retiming points to the main series bar MAShift ahead;
                // the values themselves are not recalculated.
                Alligator[i].Time = CalculationInfo.MainSeries[i + MAShift].TradeTime;
            }
        }

        //Kaufman Adaptive Moving Average (KAMA)
        internal static void KaufManAdaptiveMovingAverage(KaufmanMovingAverageInfo CalculationInfo) {

            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.KAMAInputSeries, CalculationInfo.CustomFunction);

            KaufManAdaptiveMovingAverage(CalculationInfo.KAMAInputSeries,
                CalculationInfo.MainSeries,
                CalculationInfo.CalculationPeriod,
                CalculationInfo.CalcualtionRecordStartIndex,
                CalculationInfo.CalculationLimitCount,
                CalculationInfo.KAMAOutputSeries);
        }

        public static void KaufManAdaptiveMovingAverage(IndicatorInputSeries InputSeries, IChartDataSeries MainSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries) {
            double kamaLast = 0, prevBarValue = 0, price = 0, smER = 0, SCSq = 0;
            DateTime _currentTime;
            for (int index = CalculationStartIndex - 1; index < CalculationLimit; index++) {
                if (OutputSeries.Count == 0) {
                    // KAMA starts from the close at bar CalculationPeriod - 1, not from an
                    // average.
                    kamaLast = MainSeries[CalculationPeriod - 1].ClosePrice;
                    _currentTime = MainSeries[CalculationPeriod - 1].TradeTime;
                    OutputSeries.Add(_currentTime, kamaLast);
                } else {
                    kamaLast = OutputSeries[OutputSeries.Count - 1].Value;
                    prevBarValue = 0;
                    // Despite its name, this holds the close CalculationPeriod bars back.
                    // Efficiency is measured from that bar to the current one.
                    double prevBarKAMAValue = MainSeries[index - CalculationPeriod].ClosePrice;
                    price = MainSeries[index].ClosePrice;

                    int j = 0;
                    int z = 0;

                    // The volatility is the sum of the absolute bar-to-bar changes over the
                    // period. For example, with period 3 and inputs 5, 7, 6, 9 it is 2 + 1 + 3 = 6.
                    for (j = 0, z = index; j < CalculationPeriod; j++, z--) {

                        double inputValue = InputSeries[z].Value;
                        prevBarValue += Math.Abs(inputValue - InputSeries[z - 1].Value);
                    }

                    // The efficiency ratio: the net change over the period divided by that
                    // volatility, from 0 for noise to 1 for a straight move.
                    smER = Math.Abs(price - prevBarKAMAValue) / Math.Abs(prevBarValue);

                    // The smoothing constant runs from the slow one, 2 / (30 + 1), at smER 0 to the
                    // fast one, 2 / (2 + 1), at smER 1, and is squared. A larger smER gives faster
                    // tracking of the price.
                    SCSq = Math.Pow(smER * (0.6667 - 0.0645) + 0.0645, 2);

                    // KAMA(t) = KAMA(t-1) + SC² * (close - KAMA(t-1)).
                    kamaLast = kamaLast + (price - kamaLast) * SCSq;

                    _currentTime = InputSeries[index].TradeTime;
                    OutputSeries.Add(_currentTime, kamaLast);
                }
            }

        }
        #endregion

        #region Pivot Point MA
        internal static void PivotPointMovingAverage(PivotPointMovingAverageInfo CalculationInfo) {

            PivotPointMovingAverage(CalculationInfo.MainSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                CalculationInfo.PPMAOutputSeries, CalculationInfo.TypicalPriceSeries);
        }
        public static void PivotPointMovingAverage(IChartDataSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries, IIndicatorDataSeries TypicalPriceSeries) {

            // Typical prices are appended starting from TypicalPriceSeries.Count, so each call
            // only computes the new bars.
            Others.TypialPrice(InputSeries, TypicalPriceSeries.Count, CalculationLimit, TypicalPriceSeries);
            // The SMA runs over the typical-price series up to its current count, so its limit
            // follows the typical prices computed rather than CalculationLimit.
            SimpleMovingAverage(TypicalPriceSeries.ToIndicatorInputDataList(), CalculationPeriod, CalculationStartIndex, TypicalPriceSeries.Count, OutputSeries);
        }
        #endregion
    }
}
