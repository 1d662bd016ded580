using System;
using System.Linq;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.Indicators;

namespace MelnoNor.Trading.FinancialCalculators
{
    /// <summary>
    /// Implementation of the index indicators -
    /// Relative Strength, Standard Deviation, Average True Range, Commodity Channel, Stochastic Momentum, Comparative Relative Strength,
    /// Directional Movement, Swing, Performance, Mass, KAIRI, True Strength, RAVI, Accumulative Swing, Average Directional,
    /// Adaptive Relative Strength, Force and Market Facilitation.
    /// Each one appends a value per bar from the start index on, so a later pass that starts at the output's count adds only
    /// the new bars. Those built from several averages are worked out over all bars and append the ones not yet in the output.
    /// </summary>
    public class Index : IndicatorDataInfo
    {
        #region Relative Strength Index

        internal static void RelativeStrengthIndex(RelativeStrengthIndexInfo CalculationInfo)
        {
            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.RelativeStrengthIndexInputSeries, CalculationInfo.CustomFunction);
            RelativeStrengthIndex(CalculationInfo.RelativeStrengthIndexInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex,
                CalculationInfo.CalculationLimitCount, CalculationInfo.AverageGain, CalculationInfo.AverageLoss, CalculationInfo.OutputSeries);
        }

        /// <summary>
        /// Wilder's RSI = 100 - 100 / (1 + average gain / average loss). The first averages are the plain means of the first
        /// CalculationPeriod changes, so the first value belongs to index CalculationPeriod; later averages are smoothed as
        /// (previous * (period - 1) + change) / period. Values are appended from CalculationStartIndex on.
        /// The averages are rebuilt from the first input on every call (AverageGain and AverageLoss are passed by value and
        /// not read), so a resumed pass gives the same values as a single full pass.
        /// </summary>
        public static void RelativeStrengthIndex(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit,
            double AverageGain, double AverageLoss, IIndicatorDataSeries OutputSeries)
        {
            double gain = 0, loss = 0;
            for (int i = 1; i < CalculationLimit; i++)
            {
                double change = InputSeries[i].Value - InputSeries[i - 1].Value;
                double up = change > 0 ? change : 0, down = change < 0 ? -change : 0;
                if (i <= CalculationPeriod)
                {
                    gain += up / CalculationPeriod;
                    loss += down / CalculationPeriod;
                }
                else
                {
                    gain = (gain * (CalculationPeriod - 1) + up) / CalculationPeriod;
                    loss = (loss * (CalculationPeriod - 1) + down) / CalculationPeriod;
                }
                if (i >= CalculationPeriod && i >= CalculationStartIndex)
                {
                    OutputSeries.Add(InputSeries[i].TradeTime, loss == 0 ? 100 : 100 - 100 / (1 + gain / loss));
                }
            }
        }

        #endregion

        #region Standard Deviation

        internal static void StandardDeviation(StandardDeviationInfo CalculationInfo)
        {
            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.StandardDeviationInputSeries, CalculationInfo.CustomFunction);
            StandardDeviation(CalculationInfo.StandardDeviationInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex,
                CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries);
        }

        /// <summary>
        /// Population standard deviation of the CalculationPeriod values ending at each index, around their simple average.
        /// As for the simple moving average, CalculationStartIndex is 1-based: start 3 gives a first point at index 2.
        /// </summary>
        public static void StandardDeviation(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries)
        {
            for (int i = Math.Max(CalculationStartIndex, CalculationPeriod) - 1; i < CalculationLimit; i++)
            {
                double mean = 0;
                for (int j = i - CalculationPeriod + 1; j <= i; j++) mean += InputSeries[j].Value / CalculationPeriod;
                OutputSeries.Add(InputSeries[i].TradeTime, TASDK.CalculateStandardDeviation(InputSeries, mean, i, CalculationPeriod));
            }
        }

        #endregion

        #region Average True Range

        internal static void AverageTrueRange(AverageTrueRangeInfo CalculationInfo)
        {
            AverageTrueRange(CalculationInfo.MainSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex,
                CalculationInfo.CalculationLimitCount, CalculationInfo.AverageTrueRangeOutputSeries, CalculationInfo.TrueRangeOutputSeries);
        }

        /// <summary>
        /// The true range of a bar is the largest of high - low, |high - previous close| and |low - previous close| (high - low
        /// for the first bar); TrueRangeSeries gets one point per bar. The average true range at CalculationStartIndex, on an
        /// empty output, is the mean of the CalculationPeriod true ranges ending there (bars 1 to 14 for a start of 14); each
        /// later one is Wilder's (previous * (period - 1) + true range) / period.
        /// </summary>
        public static void AverageTrueRange(IChartDataSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit,
            IIndicatorDataSeries AverageTrueRangeSeries, IIndicatorDataSeries TrueRangeSeries)
        {
            Volatality.TrueRange(InputSeries, TrueRangeSeries.Count, CalculationLimit, TrueRangeSeries);
            for (int i = CalculationStartIndex; i < CalculationLimit; i++)
            {
                double atr = 0;
                if (AverageTrueRangeSeries.Count == 0)
                {
                    for (int j = i - CalculationPeriod + 1; j <= i; j++) atr += TrueRangeSeries[j].Value / CalculationPeriod;
                }
                else
                {
                    atr = (AverageTrueRangeSeries[AverageTrueRangeSeries.Count - 1].Value * (CalculationPeriod - 1) + TrueRangeSeries[i].Value) / CalculationPeriod;
                }
                AverageTrueRangeSeries.Add(InputSeries[i].TradeTime, atr);
            }
        }

        #endregion

        #region Commodity Channel Index

        /// <summary>
        /// CCI = (typical price - its simple average) / (0.015 * mean absolute deviation), over the CalculationPeriod bars ending
        /// at each bar; the typical price is (high + low + close) / 3. The start index is 1-based, as for the simple average.
        /// </summary>
        internal static void CommodityChannelIndex(CommodityChannelIndexInfo CalculationInfo)
        {
            IChartDataSeries bars = CalculationInfo.MainSeries;
            int period = CalculationInfo.CalculationPeriod;
            Func<int, double> typical = j => (bars[j].HighPrice + bars[j].LowPrice + bars[j].ClosePrice) / 3;
            for (int i = Math.Max(CalculationInfo.CalcualtionRecordStartIndex, period) - 1; i < CalculationInfo.CalculationLimitCount; i++)
            {
                double mean = 0, deviation = 0;
                for (int j = i - period + 1; j <= i; j++) mean += typical(j) / period;
                for (int j = i - period + 1; j <= i; j++) deviation += Math.Abs(typical(j) - mean) / period;
                CalculationInfo.OutputSeries.Add(bars[i].TradeTime, deviation == 0 ? 0 : (typical(i) - mean) / (CalculationInfo.Multiplyconstant * deviation));
            }
        }

        #endregion

        #region Stochastic Momentum Index

        /// <summary>
        /// Blau's SMI = 100 * MA(MA(close - (highest high + lowest low) / 2)) / (0.5 * MA(MA(highest high - lowest low))), the
        /// range taken over KPeriod bars and the two averages of type MAType over KSmooth then KDoubleSmooth. DINSeries gets the
        /// SMI and DOutSeries its DMAType average over DPeriod, each from its first defined bar.
        /// </summary>
        internal static void StochasticMomentumIndex(StochasticMomentumIndexInfo CalculationInfo)
        {
            IChartDataSeries bars = CalculationInfo.MainSeries;
            int count = CalculationInfo.CalculationLimitCount, period = CalculationInfo.CalculationPeriod;
            double[] distance = new double[count], range = new double[count];
            for (int i = period - 1; i < count; i++)
            {
                double high = Highest(bars, i, period), low = Lowest(bars, i, period);
                distance[i] = bars[i].ClosePrice - (high + low) / 2;
                range[i] = high - low;
            }
            int first, unused;
            double[] d = Average(Average(distance, period - 1, CalculationInfo.CalcualtionPeriod2, CalculationInfo.MAType, out first), first, CalculationInfo.CalcualtionPeriod3, CalculationInfo.MAType, out unused);
            double[] r = Average(Average(range, period - 1, CalculationInfo.CalcualtionPeriod2, CalculationInfo.MAType, out first), first, CalculationInfo.CalcualtionPeriod3, CalculationInfo.MAType, out first);
            double[] smi = new double[count];
            for (int i = first; i < count; i++) smi[i] = r[i] == 0 ? 0 : 100 * d[i] / (0.5 * r[i]);
            Append(bars, smi, first, CalculationInfo.DINSeries);
            double[] signal = Average(smi, first, CalculationInfo.CalcualtionPeriod4, CalculationInfo.DMAType, out first);
            Append(bars, signal, first, CalculationInfo.DOutSeries);
        }

        #endregion

        #region Comparative Relative Strength

        /// <summary>
        /// Compares each close with the close CalculationPeriod bars before it: close / close[i - period]. With no second
        /// instrument to compare against, the series is measured against its own past.
        /// </summary>
        internal static void ComparativeRelativeStrength(ComparativeRelativeStrengthInfo CalculationInfo)
        {
            IChartDataSeries bars = CalculationInfo.MainSeries;
            for (int i = Math.Max(CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationPeriod); i < CalculationInfo.CalculationLimitCount; i++)
            {
                double before = bars[i - CalculationInfo.CalculationPeriod].ClosePrice;
                CalculationInfo.OutputSeries.Add(bars[i].TradeTime, before == 0 ? 0 : bars[i].ClosePrice / before);
            }
        }

        #endregion

        #region Directional Movement and Average Directional Index

        /// <summary>
        /// Wilder's directional movement: +DM = high - previous high and -DM = previous low - low, each kept only when it is
        /// positive and the larger of the two. Over CalculationPeriod, the first sums of true range, +DM and -DM cover bars 1 to
        /// period, later ones are sum - sum / period + new value. +DI and -DI are 100 * DM sum / true range sum, and
        /// DX = 100 * |+DI - -DI| / (+DI + -DI); all three start at bar CalculationPeriod.
        /// </summary>
        static void DirectionalMovement(IChartDataSeries Bars, int CalculationPeriod, int CalculationLimit, double[] PlusDI, double[] MinusDI, double[] DX)
        {
            IIndicatorDataSeries ranges = IndicatorDataHelper.CreateIndicatorDataSeries();
            Volatality.TrueRange(Bars, 0, CalculationLimit, ranges);
            double tr = 0, plus = 0, minus = 0;
            for (int i = 1; i < CalculationLimit; i++)
            {
                double up = Bars[i].HighPrice - Bars[i - 1].HighPrice, down = Bars[i - 1].LowPrice - Bars[i].LowPrice;
                double plusDM = up > down && up > 0 ? up : 0, minusDM = down > up && down > 0 ? down : 0;
                bool seeding = i <= CalculationPeriod;
                tr = (seeding ? tr : tr - tr / CalculationPeriod) + ranges[i].Value;
                plus = (seeding ? plus : plus - plus / CalculationPeriod) + plusDM;
                minus = (seeding ? minus : minus - minus / CalculationPeriod) + minusDM;
                if (i < CalculationPeriod) continue;
                PlusDI[i] = tr == 0 ? 0 : 100 * plus / tr;
                MinusDI[i] = tr == 0 ? 0 : 100 * minus / tr;
                DX[i] = PlusDI[i] + MinusDI[i] == 0 ? 0 : 100 * Math.Abs(PlusDI[i] - MinusDI[i]) / (PlusDI[i] + MinusDI[i]);
            }
        }

        internal static void DirectionalMovementIndex(DirectionalMovementIndexInfo CalculationInfo)
        {
            int count = CalculationInfo.CalculationLimitCount, period = CalculationInfo.CalculationPeriod;
            double[] plus = new double[count], minus = new double[count], dx = new double[count];
            DirectionalMovement(CalculationInfo.MainSeries, period, count, plus, minus, dx);
            Append(CalculationInfo.MainSeries, minus, period, CalculationInfo.DINSeries);
            Append(CalculationInfo.MainSeries, plus, period, CalculationInfo.DIPSeries);
            Append(CalculationInfo.MainSeries, dx, period, CalculationInfo.DMISeries);
        }

        /// <summary>
        /// ADX is Wilder's average of DX over CalculationPeriod (first the mean of the first period values, at bar 2 * period - 1);
        /// ADXR = (ADX + ADX CalculationPeriod bars before) / 2.
        /// </summary>
        internal static void AverageDirectionalIndex(AverageDirectionalIndexInfo CalculationInfo)
        {
            int count = CalculationInfo.CalculationLimitCount, period = CalculationInfo.CalculationPeriod, first;
            double[] plus = new double[count], minus = new double[count], dx = new double[count];
            DirectionalMovement(CalculationInfo.MainSeries, period, count, plus, minus, dx);
            double[] adx = Average(dx, period, period, MovingAverageType.WellesWilderSmoothing, out first);
            Append(CalculationInfo.MainSeries, adx, first, CalculationInfo.ADXSeries);
            double[] adxr = new double[count];
            for (int i = first + period; i < count; i++) adxr[i] = (adx[i] + adx[i - period]) / 2;
            Append(CalculationInfo.MainSeries, adxr, first + period, CalculationInfo.ADXRSeries);
        }

        #endregion

        #region Swing Index and Accumulative Swing Index

        /// <summary>
        /// Wilder's swing index: 50 * (C - Cp + 0.5 * (C - O) + 0.25 * (Cp - Op)) / R * K / T, where K is the larger of
        /// |H - Cp| and |L - Cp|, T the limit move value, and R depends on which of |H - Cp|, |L - Cp| and H - L is largest
        /// (|H - Cp| - 0.5 * |L - Cp|, |L - Cp| - 0.5 * |H - Cp| or H - L, each plus 0.25 * |Cp - Op|).
        /// </summary>
        static double Swing(IChartDataSeries Bars, int i, double LimitMove)
        {
            var bar = Bars[i];
            var previous = Bars[i - 1];
            double toHigh = Math.Abs(bar.HighPrice - previous.ClosePrice), toLow = Math.Abs(bar.LowPrice - previous.ClosePrice);
            double range = bar.HighPrice - bar.LowPrice, body = Math.Abs(previous.ClosePrice - previous.OpenPrice);
            double r = toHigh >= toLow && toHigh >= range ? toHigh - 0.5 * toLow + 0.25 * body
                : toLow >= toHigh && toLow >= range ? toLow - 0.5 * toHigh + 0.25 * body
                : range + 0.25 * body;
            if (r == 0 || LimitMove == 0) return 0;
            return 50 * (bar.ClosePrice - previous.ClosePrice + 0.5 * (bar.ClosePrice - bar.OpenPrice) + 0.25 * (previous.ClosePrice - previous.OpenPrice)) / r
                * Math.Max(toHigh, toLow) / LimitMove;
        }

        internal static void SwingIndex(SwingIndexInfo CalculationInfo)
        {
            for (int i = Math.Max(CalculationInfo.CalcualtionRecordStartIndex, 1); i < CalculationInfo.CalculationLimitCount; i++)
            {
                CalculationInfo.OutputSeries.Add(CalculationInfo.MainSeries[i].TradeTime, Swing(CalculationInfo.MainSeries, i, CalculationInfo.CalculationPeriod));
            }
        }

        /// <summary>
        /// Running total of the swing index from bar 1 on; a later pass continues from the last value in the output.
        /// </summary>
        internal static void AccumulativeSwingIndex(AccumulativeSwingIndexInfo CalculationInfo)
        {
            IIndicatorDataSeries output = CalculationInfo.OutputSeries;
            int start = Math.Max(CalculationInfo.CalcualtionRecordStartIndex, 1);
            double total = output.Count > 0 ? output[output.Count - 1].Value : 0;
            for (int i = 1; output.Count == 0 && i < start && i < CalculationInfo.CalculationLimitCount; i++) total += Swing(CalculationInfo.MainSeries, i, CalculationInfo.CalculationPeriod);
            for (int i = start; i < CalculationInfo.CalculationLimitCount; i++)
            {
                total += Swing(CalculationInfo.MainSeries, i, CalculationInfo.CalculationPeriod);
                output.Add(CalculationInfo.MainSeries[i].TradeTime, total);
            }
        }

        #endregion

        #region Performance Index

        /// <summary>
        /// The source value as a percentage of the first bar's: 100 * value / first value.
        /// </summary>
        internal static void PerformanceIndex(PerformanceIndexInfo CalculationInfo)
        {
            IndicatorInputSeries input = CalculationInfo.PerformanceIndexnputSeries;
            CopyIndicatorSeries(CalculationInfo.MainSeries, input, CalculationInfo.CustomFunction);
            for (int i = CalculationInfo.CalcualtionRecordStartIndex; i < CalculationInfo.CalculationLimitCount; i++)
            {
                CalculationInfo.OutputSeries.Add(input[i].TradeTime, input[0].Value == 0 ? 0 : 100 * input[i].Value / input[0].Value);
            }
        }

        #endregion

        #region Mass Index

        /// <summary>
        /// Dorsey's mass index: the sum over the last 25 bars of EMA(high - low) / EMA(EMA(high - low)), both averages over
        /// CalculationPeriod. The work series keep the range, the two averages and their ratio.
        /// </summary>
        internal static void MassIndex(MassIndexInfo CalculationInfo)
        {
            const int SumPeriod = 25;
            IChartDataSeries bars = CalculationInfo.MainSeries;
            CopyIndicatorSeries(bars, CalculationInfo.MassIndexnputSeries, CalculationInfo.CustomFunction);
            double[] range = CalculationInfo.MassIndexnputSeries.Take(CalculationInfo.CalculationLimitCount).Select(x => x.Value).ToArray();
            int first1, first2;
            double[] ema1 = Average(range, 0, CalculationInfo.CalculationPeriod, MovingAverageType.Exponential, out first1);
            double[] ema2 = Average(ema1, first1, CalculationInfo.CalculationPeriod, MovingAverageType.Exponential, out first2);
            double[] ratio = new double[range.Length], mass = new double[range.Length];
            for (int i = first2; i < range.Length; i++) ratio[i] = ema2[i] == 0 ? 0 : ema1[i] / ema2[i];
            for (int i = first2 + SumPeriod - 1; i < range.Length; i++) for (int j = i - SumPeriod + 1; j <= i; j++) mass[i] += ratio[j];
            Append(bars, range, 0, CalculationInfo.HighMinusLowSeries);
            Append(bars, ema1, first1, CalculationInfo.EMA1Series);
            Append(bars, ema2, first2, CalculationInfo.EMA2Series);
            Append(bars, ratio, first2, CalculationInfo.RatioOfEMAsSeries);
            Append(bars, mass, first2 + SumPeriod - 1, CalculationInfo.OutputSeries);
        }

        #endregion

        #region KAIRI

        /// <summary>
        /// KAIRI = 100 * (close - SMA) / SMA over the CalculationPeriod bars ending at each bar; the start index is 1-based.
        /// </summary>
        internal static void KAIRI(KAIRIInfo CalculationInfo)
        {
            IndicatorInputSeries input = CalculationInfo.KAIRIInputSeries;
            CopyIndicatorSeries(CalculationInfo.MainSeries, input, CalculationInfo.CustomFunction);
            int period = CalculationInfo.CalculationPeriod;
            for (int i = Math.Max(CalculationInfo.CalcualtionRecordStartIndex, period) - 1; i < CalculationInfo.CalculationLimitCount; i++)
            {
                double sma = 0;
                for (int j = i - period + 1; j <= i; j++) sma += input[j].Value / period;
                CalculationInfo.RAVISeries.Add(input[i].TradeTime, sma == 0 ? 0 : 100 * (input[i].Value - sma) / sma);
            }
        }

        #endregion

        #region True Strength Index

        /// <summary>
        /// Blau's TSI = 100 * EMA13(EMA25(momentum)) / EMA13(EMA25(|momentum|)), the momentum being close - close
        /// CalculationPeriod bars before; the 25 and 13 smoothing periods are the standard ones the work series are named
        /// after.
        /// </summary>
        internal static void TrueStrengthIndex(TrueStrengthIndexInfo CalculationInfo)
        {
            IndicatorInputSeries input = CalculationInfo.TrueStrengthIndexInputSeries;
            CopyIndicatorSeries(CalculationInfo.MainSeries, input, CalculationInfo.CustomFunction);
            int count = CalculationInfo.CalculationLimitCount, period = CalculationInfo.CalculationPeriod, first, unused;
            double[] change = new double[count], size = new double[count];
            for (int i = period; i < count; i++)
            {
                change[i] = input[i].Value - input[i - period].Value;
                size[i] = Math.Abs(change[i]);
            }
            double[] smoothed = Average(change, period, 25, MovingAverageType.Exponential, out first);
            double[] smoothedSize = Average(size, period, 25, MovingAverageType.Exponential, out first);
            Append(CalculationInfo.MainSeries, change, period, CalculationInfo.PriceChangeSeries);
            Append(CalculationInfo.MainSeries, size, period, CalculationInfo.AbsolutePriceChangeSeries);
            Append(CalculationInfo.MainSeries, smoothed, first, CalculationInfo._25EMASeries);
            Append(CalculationInfo.MainSeries, smoothedSize, first, CalculationInfo._25EMAAbsoluteSeries);
            double[] twice = Average(smoothed, first, 13, MovingAverageType.Exponential, out unused);
            double[] twiceSize = Average(smoothedSize, first, 13, MovingAverageType.Exponential, out first);
            Append(CalculationInfo.MainSeries, twice, first, CalculationInfo._13EMASeries);
            Append(CalculationInfo.MainSeries, twiceSize, first, CalculationInfo._13EMAAbsoluteSeries);
            double[] tsi = new double[count];
            for (int i = first; i < count; i++) tsi[i] = twiceSize[i] == 0 ? 0 : 100 * twice[i] / twiceSize[i];
            Append(CalculationInfo.MainSeries, tsi, first, CalculationInfo.OutputSeries);
        }

        #endregion

        #region RAVI

        /// <summary>
        /// Chande's range action verification index: 100 * |SMA(short) - SMA(long)| / SMA(long), from the bar where the long
        /// average first has a full window.
        /// </summary>
        internal static void RAVI(RAVIInfo CalculationInfo)
        {
            IndicatorInputSeries input = CalculationInfo.RAVIInputSeries;
            CopyIndicatorSeries(CalculationInfo.MainSeries, input, CalculationInfo.CustomFunction);
            double[] values = input.Take(CalculationInfo.CalculationLimitCount).Select(x => x.Value).ToArray();
            int firstShort, first;
            double[] shortAverage = Average(values, 0, CalculationInfo.CalculationPeriod, MovingAverageType.Simple, out firstShort);
            double[] longAverage = Average(values, 0, CalculationInfo.CalculationLongPeriod, MovingAverageType.Simple, out first);
            first = Math.Max(first, firstShort);
            double[] ravi = new double[values.Length];
            for (int i = first; i < values.Length; i++) ravi[i] = longAverage[i] == 0 ? 0 : 100 * Math.Abs(shortAverage[i] - longAverage[i]) / longAverage[i];
            Append(CalculationInfo.MainSeries, shortAverage, firstShort, CalculationInfo.ShortSeries);
            Append(CalculationInfo.MainSeries, longAverage, first, CalculationInfo.LongSeries);
            Append(CalculationInfo.MainSeries, ravi, first, CalculationInfo.RAVISeries);
        }

        #endregion

        #region Adaptive Relative Strength Index

        /// <summary>
        /// An adaptive average driven by the RSI: ARSI = previous + a * (close - previous), with a = 2 * |RSI / 100 - 0.5|, from
        /// bar CalculationPeriod (the first RSI) on; the close before that bar seeds it. RSISeries holds the RSI.
        /// </summary>
        internal static void AdaptiveRelativeStrengthIndex(AdaptiveRelativeStrengthIndexInfo CalculationInfo)
        {
            IndicatorInputSeries input = CalculationInfo.AdaptiveRelativeStrengthIndexnputSeries;
            CopyIndicatorSeries(CalculationInfo.MainSeries, input, CalculationInfo.CustomFunction);
            int period = CalculationInfo.CalculationPeriod;
            RelativeStrengthIndex(input, period, CalculationInfo.RSISeries.Count + period, CalculationInfo.CalculationLimitCount,
                CalculationInfo.AverageGain, CalculationInfo.AverageLoss, CalculationInfo.RSISeries);
            IIndicatorDataSeries output = CalculationInfo.OutputSeries;
            for (int k = output.Count; k < CalculationInfo.RSISeries.Count; k++)
            {
                double previous = k == 0 ? input[period - 1].Value : output[k - 1].Value;
                double factor = 2 * Math.Abs(CalculationInfo.RSISeries[k].Value / 100 - 0.5);
                output.Add(input[k + period].TradeTime, previous + factor * (input[k + period].Value - previous));
            }
        }

        #endregion

        #region Force Index and Market Facilitation Index

        /// <summary>
        /// Elder's force index: (close - previous close) * volume, smoothed by an exponential average over CalculationPeriod
        /// that starts from the first raw value (bar 1).
        /// </summary>
        internal static void ForceIndex(IndicatorCalculationInfo CalculationInfo)
        {
            IChartDataSeries bars = CalculationInfo.MainSeries;
            IIndicatorDataSeries output = CalculationInfo.Result1;
            double k = 2.0 / (CalculationInfo.CalculationPeriod + 1);
            for (int i = Math.Max(CalculationInfo.CalcualtionRecordStartIndex, 1); i < CalculationInfo.CalculationLimitCount; i++)
            {
                double force = (bars[i].ClosePrice - bars[i - 1].ClosePrice) * bars[i].TickVolume;
                output.Add(bars[i].TradeTime, output.Count == 0 ? force : output[output.Count - 1].Value + k * (force - output[output.Count - 1].Value));
            }
        }

        /// <summary>
        /// Bill Williams' market facilitation index: (high - low) / volume, 0 for a bar without volume.
        /// </summary>
        internal static void MarketFacilitationIndex(IndicatorCalculationInfo CalculationInfo)
        {
            IChartDataSeries bars = CalculationInfo.MainSeries;
            for (int i = CalculationInfo.CalcualtionRecordStartIndex; i < CalculationInfo.CalculationLimitCount; i++)
            {
                CalculationInfo.Result1.Add(bars[i].TradeTime, bars[i].TickVolume == 0 ? 0 : (bars[i].HighPrice - bars[i].LowPrice) / bars[i].TickVolume);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Appends Values[i] for the bars from First + the output's count on, so a later pass adds only the bars not yet there.
        /// </summary>
        static void Append(IChartDataSeries Bars, double[] Values, int First, IIndicatorDataSeries OutputSeries)
        {
            for (int i = First + OutputSeries.Count; i < Values.Length; i++) OutputSeries.Add(Bars[i].TradeTime, Values[i]);
        }

        static double Highest(IChartDataSeries Bars, int i, int Period)
        {
            double high = double.MinValue;
            for (int j = i - Period + 1; j <= i; j++) high = Math.Max(high, Bars[j].HighPrice);
            return high;
        }

        static double Lowest(IChartDataSeries Bars, int i, int Period)
        {
            double low = double.MaxValue;
            for (int j = i - Period + 1; j <= i; j++) low = Math.Min(low, Bars[j].LowPrice);
            return low;
        }

        /// <summary>
        /// Moving average of the values from index From on over Period; First is the first index it has a value for
        /// (From + Period - 1, and From + 2 * Period - 2 for the triangular one). Exponential (factor 2 / (period + 1)) and
        /// Welles Wilder (factor 1 / period) averages start from the simple average of the first window.
        /// </summary>
        static double[] Average(double[] Values, int From, int Period, MovingAverageType MAType, out int First)
        {
            double[] result = new double[Values.Length];
            First = From + Period - 1;
            switch (MAType)
            {
                case MovingAverageType.Simple:
                    for (int i = First; i < Values.Length; i++) for (int j = i - Period + 1; j <= i; j++) result[i] += Values[j] / Period;
                    break;
                case MovingAverageType.Exponential:
                case MovingAverageType.WellesWilderSmoothing:
                    double factor = MAType == MovingAverageType.Exponential ? 2.0 / (Period + 1) : 1.0 / Period;
                    for (int i = First; i < Values.Length; i++)
                    {
                        if (i == First) for (int j = From; j <= i; j++) result[i] += Values[j] / Period;
                        else result[i] = result[i - 1] + factor * (Values[i] - result[i - 1]);
                    }
                    break;
                case MovingAverageType.Weighted:
                    for (int i = First; i < Values.Length; i++) for (int j = 0; j < Period; j++) result[i] += Values[i - j] * (Period - j) / (Period * (Period + 1) / 2.0);
                    break;
                case MovingAverageType.Triangular:
                    int first;
                    result = Average(Average(Values, From, Period, MovingAverageType.Simple, out first), first, Period, MovingAverageType.Simple, out First);
                    break;
                default:
                    throw new NotSupportedException("MAType " + MAType + " is not supported here");
            }
            return result;
        }

        #endregion
    }
}
