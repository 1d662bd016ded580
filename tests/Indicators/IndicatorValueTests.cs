/*
 * Recomputes indicator values from 90 shared bars with small reference formulas, and compares them
 * with what the library's indicators and static calculators produce. A test either runs an
 * indicator through Harness.Create and Calculate, or calls a calculator such as Oscillators,
 * Volume, Volatality or LinearRegression directly with fresh output series. The reference helpers
 * take a per-bar function and a bar index, so they compose: one smoothed series becomes a lambda
 * passed into another Smooth. Check links both sides by asserting the point count, which fixes the
 * first bar, and each value within a relative tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;
using MelnoNor.Trading.Indicators;
using Xunit;

namespace MelbeLor.Tests
{
    /// <summary>
    /// Values of each calculator family against their definitions, worked out here bar by bar. Each output point is matched
    /// to its bar by time, and the first bar with a value is checked through the point count.
    /// </summary>
    public class IndicatorValueTests
    {
        /// <summary>
        /// Check expects N - first points, so a series starting at bar 13 must hold 77.
        /// </summary>
        const int N = 90;
        /// <summary>
        /// Built once for the class, so every indicator and every reference formula sees the same
        /// bars.
        /// </summary>
        static readonly Bars B = Bars.Make(N);
        static double O(int i) => B[i].OpenPrice;
        static double H(int i) => B[i].HighPrice;
        static double L(int i) => B[i].LowPrice;
        static double C(int i) => B[i].ClosePrice;
        /// <summary>
        /// Returns a new series of closes keyed by bar time, one entry per bar in order, for
        /// calculators that take an input series.
        /// </summary>
        static IndicatorInputSeries Closes()
        {
            var closes = new IndicatorInputSeries();
            foreach (var bar in B) closes.Add(bar.TradeTime, bar.ClosePrice);
            return closes;
        }
        static double Typical(int i) => (H(i) + L(i) + C(i)) / 3;
        static double Ohlc4(int i) => (O(i) + H(i) + L(i) + C(i)) / 4;

        /// <summary>
        /// Mean of f over the p bars ending at i, so i must be at least p - 1; for p = 14 and i =
        /// 13 that is bars 0 to 13.
        /// </summary>
        static double Sma(Func<int, double> f, int p, int i) => Enumerable.Range(i - p + 1, p).Average(f);
        /// <summary>
        /// Population deviation, dividing by p through Average, around the mean of the same window.
        /// </summary>
        static double Std(Func<int, double> f, int p, int i) => Math.Sqrt(Enumerable.Range(i - p + 1, p).Average(j => Math.Pow(f(j) - Sma(f, p, i), 2)));
        /// <summary>Exponential (factor 2 / (p + 1)) or smoothed (factor 1 / p) average at bar i, seeded with the SMA at bar p - 1.</summary>
        static double Smooth(Func<int, double> f, int p, int i, double k, int seedBar = -1)
        {
            // The default seed is the first bar with a full window; ATR, Keltner and the nested
            // smoothings pass a later seed where their input first exists.
            seedBar = seedBar < 0 ? p - 1 : seedBar;
            double e = Sma(f, p, seedBar);
            // Each step moves the value by k of the gap: with p = 14 an EMA uses k = 2/15 ≈ 0.133
            // and a smoothed average uses 1/14 ≈ 0.071.
            for (int j = seedBar + 1; j <= i; j++) e += k * (f(j) - e);
            return e;
        }
        static double Ema(Func<int, double> f, int p, int i) => Smooth(f, p, i, 2.0 / (p + 1));
        static double Smma(Func<int, double> f, int p, int i) => Smooth(f, p, i, 1.0 / p);
        /// <summary>
        /// Weights run from p on bar i down to 1 on bar i - p + 1, divided by their sum; for p = 14
        /// that sum is 105.
        /// </summary>
        static double Wma(Func<int, double> f, int p, int i) => Enumerable.Range(0, p).Sum(j => f(i - j) * (p - j)) / (p * (p + 1) / 2.0);
        static double Highest(int p, int i) => Enumerable.Range(i - p + 1, p).Max(H);
        static double Lowest(int p, int i) => Enumerable.Range(i - p + 1, p).Min(L);
        /// <summary>
        /// Bar 0 has no previous close, so its range alone is used; later bars take the largest of
        /// the range and both gaps from the previous close.
        /// </summary>
        static double TrueRange(int i) => i == 0 ? H(0) - L(0) : Math.Max(H(i) - L(i), Math.Max(Math.Abs(H(i) - C(i - 1)), Math.Abs(L(i) - C(i - 1))));
        /// <summary>
        /// Seeded at bar p, so for p = 14 the first value is the mean true range of bars 1 to 14,
        /// leaving bar 0 out.
        /// </summary>
        static double Atr(int p, int i) => Smooth(TrueRange, p, i, 1.0 / p, p);

        /// <summary>Checks every point against the expected value of its bar, and that the first one is at bar first.</summary>
        static void Check(IIndicatorDataSeries series, int first, Func<int, double> expected)
        {
            // The count is what fixes the first bar: N - first points, one per bar, means they
            // start at bar first.
            Assert.Equal(N - first, series.Count);
            foreach (var point in series)
            {
                // Points are located by time, so a point's list position need not equal its bar
                // index.
                int i = B.ToList().FindIndex(b => b.TradeTime == point.Time);
                // The tolerance grows with the value: about 1e-9 near zero and about 1e-7 at 100.
                Assert.True(Math.Abs(expected(i) - point.Value) < 1e-9 * (1 + Math.Abs(point.Value)), $"{series.Name} at bar {i}: {point.Value}, expected {expected(i)}");
            }
        }

        /// <summary>
        /// The optional setter goes to Harness.Create with the bars so inputs such as Source or
        /// Period can be changed, and Calculate is called once before any output is read.
        /// </summary>
        static T Run<T>(Action<T> set = null) where T : AlgoIndicator
        {
            var indicator = Harness.Create(B, set);
            indicator.Calculate();
            return indicator;
        }

        [Fact]
        public void MovingAveragesFollowTheirDefinitionsFromTheDefaultSource()
        {
            // Without a setter these averages are checked against the four-price mean of each bar,
            // and the EMA against closes.
            Check(Run<SimpleMovingAverage>().SMA, 13, i => Sma(Ohlc4, 14, i));
            Check(Run<WeightedMovingAverage>().WMA, 13, i => Wma(Ohlc4, 14, i));
            Check(Run<SmoothedMovingAverage>().SMMA, 13, i => Smma(Ohlc4, 14, i));
            // A 14-bar average of 14-bar SMAs, so the first value needs the SMAs of bars 13 to 26.
            Check(Run<TriangularMovingAverage>().TMA, 26, i => Enumerable.Range(i - 13, 14).Average(j => Sma(Ohlc4, 14, j)));
            Check(Run<ExponentialMovingAverage>().EMA, 13, i => Ema(C, 14, i));
            Check(Run<ExponentialMovingAverage>(x => x.Source = CalculationSource.Median).EMA, 13, i => Ema(j => (H(j) + L(j)) / 2, 14, i));
            // Wilder's smoothing has a point on every bar from the seed on.
            Assert.Equal(B.Skip(13).Select(b => b.TradeTime), Run<WellesWilderSmoothingMovingAverage>().WWSMA.Select(p => p.Time));
            // KAMA: the efficiency ratio is the net change over the summed bar-to-bar changes, and
            // the squared constant runs from the 30-bar to the 2-bar EMA factor (0.0645 to 0.6667).
            var kama = new double[N];
            // Seeded with the close, so from bar 14 on only the step factor decides how far KAMA
            // moves toward each new close.
            kama[13] = C(13);
            for (int i = 14; i < N; i++)
            {
                // For bar 20, this is the net change from bar 6 to bar 20 over the fourteen
                // single-bar changes of bars 7 to 20. It is 1 for a straight run and near 0 for
                // chop.
                double er = Math.Abs(C(i) - C(i - 14)) / Enumerable.Range(i - 13, 14).Sum(j => Math.Abs(C(j) - C(j - 1)));
                // The squared factor runs from 0.0645² ≈ 0.0042 at ratio 0 to 0.6667² ≈ 0.444 at
                // ratio 1.
                kama[i] = kama[i - 1] + Math.Pow(er * (0.6667 - 0.0645) + 0.0645, 2) * (C(i) - kama[i - 1]);
            }
            Check(Run<KaufmanAdaptiveMovingAverage>().KAMA, 13, i => kama[i]);
        }

        [Fact]
        public void BandsSitAroundTheirAverage()
        {
            var bollinger = Run<BollingerBands>();
            Check(bollinger.BBMiddle, 13, i => Ema(Typical, 14, i));
            // The deviation is taken around the middle band, as many times as the input says.
            Func<int, double> deviation = i => Math.Sqrt(Enumerable.Range(i - 13, 14).Average(j => Math.Pow(Typical(j) - Ema(Typical, 14, i), 2)));
            Check(bollinger.BBUpper, 13, i => Ema(Typical, 14, i) + 2 * deviation(i));
            // A separate run with StandardDeviation set to 3 checks that the multiplier reaches
            // the lower band.
            Check(Run<BollingerBands>(x => x.StandardDeviation = 3).BBLower, 13, i => Ema(Typical, 14, i) - 3 * deviation(i));
            var keltner = Run<KeltnerChannels>();
            // Keltner's average starts at bar 14, with the average true range.
            Check(keltner.KeltnerBase, 14, i => Smooth(Typical, 14, i, 2.0 / 15, 14));
            Check(keltner.keltnerUpper, 14, i => Smooth(Typical, 14, i, 2.0 / 15, 14) + 2 * Atr(14, i));
            var envelope = Run<MovingAverageEnvelope>();
            // The 14-bar EMA of the typical price, shifted 0.1 percent each way, with its first
            // point at bar 14 rather than 13.
            Check(envelope.MAEnvelopeUpper, 14, i => Ema(Typical, 14, i) * 1.001);
            Check(envelope.MAEnvelopeLower, 14, i => Ema(Typical, 14, i) * 0.999);
        }

        /// <summary>Wilder's RSI over 14 bars, from bar 14 on.</summary>
        static double[] Rsi()
        {
            double gain = 0, loss = 0;
            var rsi = new double[N];
            for (int i = 1; i < N; i++)
            {
                double up = Math.Max(C(i) - C(i - 1), 0), down = Math.Max(C(i - 1) - C(i), 0);
                // Up to bar 14 the gains are added in fourteenths, so bar 14 holds the plain mean
                // of fourteen gains. After that each bar keeps 13/14 of the average and adds 1/14
                // of the new gain.
                gain = i <= 14 ? gain + up / 14 : (gain * 13 + up) / 14;
                loss = i <= 14 ? loss + down / 14 : (loss * 13 + down) / 14;
                // Values before bar 14 rest on partial sums, and every comparison starts at bar
                // 14.
                rsi[i] = 100 - 100 / (1 + gain / loss);
            }
            return rsi;
        }

        static double Swing(int i)
        {
            // The gaps from the previous close to this high and low, this bar's range and the
            // previous body feed the divisor r.
            double toHigh = Math.Abs(H(i) - C(i - 1)), toLow = Math.Abs(L(i) - C(i - 1)), range = H(i) - L(i), body = Math.Abs(C(i - 1) - O(i - 1));
            // r follows the largest of the three: when the high is farthest, r is that gap less
            // half the low gap plus a quarter of the previous body.
            double r = toHigh >= Math.Max(toLow, range) ? toHigh - toLow / 2 + body / 4 : toLow >= Math.Max(toHigh, range) ? toLow - toHigh / 2 + body / 4 : range + body / 4;
            // The close-to-close change counts fully, this bar's body by half and the previous
            // body by a quarter, then the result is scaled by the larger gap over 12.
            return 50 * (C(i) - C(i - 1) + (C(i) - O(i)) / 2 + (C(i - 1) - O(i - 1)) / 4) / r * Math.Max(toHigh, toLow) / 12;
        }

        [Fact]
        public void IndexIndicatorsBuiltOnAveragesFollowTheirDefinitions()
        {
            var rsi = Rsi();
            double arsi = C(13);
            var expected = new double[N];
            // The factor is twice the RSI's distance from 50, so an RSI of 70 gives 0.4 and an RSI
            // of 50 holds the value. The compound assignment carries the running value forward.
            for (int i = 14; i < N; i++) expected[i] = arsi += 2 * Math.Abs(rsi[i] / 100 - 0.5) * (C(i) - arsi);
            Check(Run<AdaptiveRelativeStrengthIndex>().ARSI, 14, i => expected[i]);
            Check(Run<SwingIndex>().SI, 2, Swing);
            // The accumulated index at bar i sums the swings of bars 1 to i, including bar 1,
            // though the swing series itself starts at bar 2.
            Check(Run<AccumulativeSwingIndex>().ASI, 2, i => Enumerable.Range(1, i).Sum(Swing));
            Func<int, double> range = j => H(j) - L(j);
            // 0.2 is 2/(9 + 1), and the seed at bar 8 is the mean range of bars 0 to 8.
            Func<int, double> once = j => Smooth(range, 9, j, 0.2);
            // The EMA of the EMA is seeded at bar 16, its first full window; summing 25 ratios
            // puts the first point at bar 40.
            Check(Run<MassIndex>().MassIndexData, 40, i => Enumerable.Range(i - 24, 25).Sum(j => once(j) / Smooth(once, 9, j, 0.2, 16)));
            Func<int, double> change = j => C(j) - C(j - 8);
            Func<int, double> size = j => Math.Abs(change(j));
            // The 25-bar EMA (2/26) is seeded at bar 32, the first full window of changes that
            // begin at bar 8; the 13-bar EMA over it is seeded twelve bars later at bar 44.
            Func<Func<int, double>, int, double> tsi = (f, i) => Smooth(j => Smooth(f, 25, j, 2 / 26.0, 32), 13, i, 2 / 14.0, 44);
            Check(Run<TrueStrengthIndex>().TSI, 44, i => 100 * tsi(change, i) / tsi(size, i));
            // Distance of the close from the midpoint of the 9-bar high-low range, defined from
            // bar 8.
            Func<int, double> distance = j => C(j) - (Highest(9, j) + Lowest(9, j)) / 2;
            Func<int, double> width = j => Highest(9, j) - Lowest(9, j);
            // A 3-bar EMA (0.5) seeded at bar 10, then a 9-bar EMA (0.2) over it seeded at bar 18.
            Func<Func<int, double>, int, double> twice = (f, i) => Smooth(j => Smooth(f, 3, j, 0.5, 10), 9, i, 0.2, 18);
            // Halving the width maps a close at the top of the range to 100 and at the bottom to
            // -100.
            Func<int, double> smi = i => 100 * twice(distance, i) / (0.5 * twice(width, i));
            var momentum = Run<StochasticMomentumIndex>();
            Check(momentum.StochasticMomentumIndexDataUpper, 18, smi);
            // The 9-bar SMA of the upper line starts eight bars later, at bar 26.
            Check(momentum.StochasticMomentumIndexDataLower, 26, i => Sma(smi, 9, i));
        }

        [Fact]
        public void IndexIndicatorsFollowTheirDefinitions()
        {
            var rsi = Rsi();
            Check(Run<RelativeStrengthIndex>().RSI, 14, i => rsi[i]);
            Check(Run<AverageTrueRangeData>().AVTR, 14, i => Atr(14, i));
            Check(Run<StandardDeviation>().StdDevdata, 13, i => Std(C, 14, i));
            // The mean absolute deviation is taken around the SMA at bar i for all 20 bars, and it
            // is scaled by 0.015.
            Check(Run<CommodityChannelIndex>().CCI, 19, i => (Typical(i) - Sma(Typical, 20, i)) / (0.015 * Enumerable.Range(i - 19, 20).Average(j => Math.Abs(Typical(j) - Sma(Typical, 20, i)))));
            Check(Run<KairiRelativeIndex>().KAIRI, 13, i => 100 * (C(i) - Sma(C, 14, i)) / Sma(C, 14, i));
            Check(Run<ComparativeRelativeStrengthIndex>().ComparativeRSI, 8, i => C(i) / C(i - 8));
            Check(Run<PerformanceIndex>().PerformanceIndexData, 2, i => 100 * C(i) / C(0));
            // The gap between the 8-bar and 14-bar SMAs, as a percent of the slower one, is
            // checked from the slower window's first bar.
            Check(Run<RAVI>().RAVIData, 13, i => 100 * Math.Abs(Sma(C, 8, i) - Sma(C, 14, i)) / Sma(C, 14, i));
        }

        [Fact]
        public void DirectionalMovementFollowsWilder()
        {
            double tr = 0, plus = 0, minus = 0;
            var dx = new double[N];
            var dip = new double[N];
            for (int i = 1; i < N; i++)
            {
                double up = H(i) - H(i - 1), down = L(i - 1) - L(i);
                // Plain sums over bars 1 to 14, then 13/14 of the sum plus the new value. These
                // are sums, not averages, and the scale cancels in the ratios.
                tr = (i <= 14 ? tr : tr * 13 / 14) + TrueRange(i);
                // A bar adds to plus only when its up move beats its down move and is positive,
                // and to minus by the mirror rule, so it never adds to both.
                plus = (i <= 14 ? plus : plus * 13 / 14) + (up > down && up > 0 ? up : 0);
                minus = (i <= 14 ? minus : minus * 13 / 14) + (down > up && down > 0 ? down : 0);
                dip[i] = 100 * plus / tr;
                // The true-range sum cancels out of DX, so the raw directional sums are used
                // directly.
                dx[i] = 100 * Math.Abs(plus - minus) / (plus + minus);
            }
            var dmi = Run<DirectionalMovementIndex>();
            Check(dmi.DIP, 14, i => dip[i]);
            Check(dmi.DMI, 14, i => dx[i]);
            var average = Run<AverageDirectionalIndex>(x => x.Period = 14);
            // Seeded at bar 27 with the mean DX of bars 14 to 27, then smoothed by 1/14.
            Func<int, double> adx14 = i => Smooth(j => dx[j], 14, i, 1.0 / 14, 27);
            Check(average.ADX, 27, adx14);
            // ADX is averaged with its value fourteen bars earlier, so the first point is at 27 +
            // 14 = 41.
            Check(average.ADXR, 41, i => (adx14(i) + adx14(i - 14)) / 2);
        }

        [Fact]
        public void OscillatorsFollowTheirDefinitions()
        {
            var macd = Run<MACD>();
            Check(macd.MACDSeries, 26, i => Ema(C, 12, i) - Ema(C, 26, i));
            // The result is 0 with the close at the 14-bar high and -100 with it at the 14-bar
            // low.
            Check(Run<WilliamsPercentageRange>().WilliamsPctR, 13, i => -100 * (Highest(14, i) - C(i)) / (Highest(14, i) - Lowest(14, i)));
            Check(Run<PriceROC>().PriceROCData, 8, i => (C(i) - C(i - 8)) / C(i - 8) * 100);
            var gator = Run<GatorOscillator>();
            Func<int, double> median = j => (H(j) + L(j)) / 2;
            // Uses the 13-bar smoothed median shifted 8 bars and the 8-bar one shifted 5; the
            // shifted 13-bar average first exists at bar 20.
            Check(gator.Gator, 20, i => Math.Abs(Smma(median, 13, i - 8) - Smma(median, 8, i - 5)));

            Func<int, double> deMax = j => Math.Max(H(j) - H(j - 1), 0), deMin = j => Math.Max(L(j - 1) - L(j), 0);
            Func<string, IIndicatorDataSeries> series = IndicatorDataHelper.CreateIndicatorDataSeries;
            var demarker = series("DeMarker");
            Oscillators.DemarkerOscillator(B, 8, 8, N, demarker, series("DeMax"), series("DeMin"), series("DeMaxAverage"), series("DeMinAverage"));
            // The average rise over both averages lies between 0 and 1.
            Check(demarker, 15, i => Sma(deMax, 8, i) / (Sma(deMax, 8, i) + Sma(deMin, 8, i)));

            // The vigor index weighs four bars 1, 2, 2, 1 over four bars; its first point is one bar's
            // ratio, and the signal weighs the index the same way.
            Func<Func<int, double>, int, double> weigh = (f, j) => f(j) + 2 * f(j - 1) + 2 * f(j - 2) + f(j - 3);
            // Adds the weighted values of the four bars ending at i, so each total reaches back
            // six bars.
            Func<Func<int, double>, int, double> four = (f, i) => Enumerable.Range(i - 3, 4).Sum(j => weigh(f, j));
            Func<int, double> body = j => C(j) - O(j), range = j => H(j) - L(j);
            // Bars before 9 count as zero, so the signal at bar 10 draws on zeros for bars 7 and
            // 8.
            Func<int, double> rvi = i => i < 9 ? 0 : i == 9 ? body(9) / range(9) : four(body, i) / four(range, i);
            var vigor = Run<RelativeVigorIndex>();
            Check(vigor.RVI, 9, rvi);
            Check(vigor.Signal, 10, i => weigh(rvi, i) / 6);

            // The forecast oscillator's regression runs over the average of each bar in its window;
            // without an average, over the closes, each value stamped with the window's last bar.
            Func<Func<int, double>, int, double> forecast = (f, i) =>
            {
                var x = Enumerable.Range(i - 13, 14).ToArray();
                var y = x.Select(f).ToArray();
                // Least-squares slope, (14 Σxy − Σx Σy) / (14 Σx² − (Σx)²).
                double b = (14 * x.Zip(y, (u, v) => u * v).Sum() - x.Sum() * y.Sum()) / (14 * x.Sum(u => (double)u * u) - Math.Pow(x.Sum(), 2));
                // The intercept is (Σy − b Σx) / 14 and the line is taken at x = i, so the result
                // is the close's distance above the forecast as a percent of the close.
                return (C(i) - (b * i + (y.Sum() - b * x.Sum()) / 14)) * 100 / C(i);
            };
            // The 3-bar average first exists at bar 2, so the first full 14-bar window ends at bar
            // 15.
            Check(Run<ChandeForecastOscillator>(x => { x.MAPeriod = 3; x.MAType = MovingAverageType.Simple; }).CFO, 15, i => forecast(j => Sma(C, 3, j), i));
            var cfo = series("CFO");
            Oscillators.ChandeForecastOscillator(Closes(), 14, 14, N, cfo, series("Forecast"));
            Check(cfo, 13, i => forecast(C, i));

            // %K, the vertical horizontal filter and span A take their range over the bars they name.
            Func<int, double> k = i => 100 * (C(i) - Lowest(9, i)) / (Highest(9, i) - Lowest(9, i));
            // %K over 9 bars, smoothed by a 3-bar SMA, is checked from bar 13.
            Check(Run<StochasticOscillator>().StochasticOscillatorData2, 13, i => Sma(k, 3, i));
            // The nine bars before i: for bar 20, bars 11 to 19.
            Func<int, IEnumerable<int>> window = i => Enumerable.Range(i - 9, 9);
            Check(Run<VerticalHorizontalFilter>().VerticalHorizontalFilterData, 10, i =>
                (window(i).Max(C) - window(i).Min(C)) / window(i).Skip(1).Sum(j => Math.Abs(C(j) - C(j - 1))));
            // Each midpoint spans p + 1 bars, so the inputs 9 and 26 use 10 and 27 bars.
            Func<int, int, double> middle = (p, i) => (Highest(p + 1, i) + Lowest(p + 1, i)) / 2;
            // Uses the midpoints of bar i − 26; the 27-bar one first exists at bar 26, so the span
            // starts at bar 52.
            Check(Run<IchimokuKinkoHyo>().ICH3, 52, i => (middle(9, i - 26) + middle(26, i - 26)) / 2);

            var rainbow = series("Rainbow");
            Oscillators.RainbowOscillator(MovingAverageType.Simple, Closes(), 9, 9, N, 0.65, rainbow, series("MA"), series("Work"));
            // The close's distance from its 9-bar SMA, divided by 9.
            Check(rainbow, 8, i => (C(i) - Sma(C, 9, i)) / 9);
        }

        [Fact]
        public void VolatilityIndicatorsFollowTheirDefinitions()
        {
            Check(Run<TrueRange>().TR, 1, TrueRange);
            var donchian = Run<DonChainChannelInidcator>();
            Check(donchian.UpperDonChain, 19, i => Highest(20, i));
            Check(donchian.MiddleDonChain, 19, i => (Highest(20, i) + Lowest(20, i)) / 2);
            Func<int, double> logReturn = j => Math.Log(C(j) / C(j - 1));
            // Population deviation of eight log returns, scaled by √300 ≈ 17.32, starting at bar
            // 9.
            Check(Run<HistoricalVolatality>().HistoricalVolatalityData, 9, i => Std(logReturn, 8, i) * Math.Sqrt(300));
            // Least squares over x = 1 to 9 with bar i at x = 9: Σx = 45 and Σx² = 285, so the
            // denominator is 285 − 45²/9 = 60.
            Func<int, double> slope = i => (Enumerable.Range(1, 9).Sum(x => x * C(i - 9 + x)) - 45 * Enumerable.Range(1, 9).Sum(x => C(i - 9 + x)) / 9) / (285 - 45 * 45 / 9.0);
            // The mean close less the slope times the mean x, which is 5.
            Check(Run<LinearRegressionIntercept>().RegressionIntercept, 8, i => Sma(C, 9, i) - 5 * slope(i));
            // A regression asked for from the first bar starts at the first full window.
            var fromFirstBar = IndicatorDataHelper.CreateIndicatorDataSeries("Slope");
            // Only the slope output is requested, and the other outputs are passed as null.
            LinearRegression.Regression(Closes(), 9, 1, N, fromFirstBar, null, null, null);
            Check(fromFirstBar, 8, slope);

            // Fractal chaos bands: a band on every bar, and a later call adds only the new bars.
            Func<int[], List<BarUpdate>> bands = counts =>
            {
                // Fifteen output lists; only the first, the band values, is compared.
                var lists = Enumerable.Range(0, 15).Select(_ => new List<BarUpdate>()).ToArray();
                var input = B.Select(b => new BarUpdate { TradeTime = b.TradeTime, HighPrice = b.HighPrice, LowPrice = b.LowPrice }).ToList();
                // Every count is a call on the same lists, so a later call extends what the
                // earlier one left.
                foreach (int count in counts)
                    Volatality.FractalChaosBands(input, 14, 14, count, lists[0], lists[1], lists[2], lists[3], lists[4], lists[5], lists[6], lists[7],
                        lists[8], lists[9], lists[10], lists[11], lists[12], lists[13], lists[14]);
                return lists[0];
            };
            // A run to N − 10 followed by a run to N must give one point per bar and the same
            // values as one run to N.
            var stepped = bands(new[] { N - 10, N });
            Assert.Equal(B.Select(b => b.TradeTime), stepped.Select(p => p.TradeTime));
            Assert.Equal(bands(new[] { N }).Select(p => p.Value), stepped.Select(p => p.Value));
        }

        [Fact]
        public void VolumeIndexesCarryTheirValueAndMoveWithTheCloseOnTheirVolume()
        {
            var input = B.Select(b => new BarUpdate { TradeTime = b.TradeTime, Value = b.ClosePrice, Volume = b.TickVolume }).ToList();
            Action<List<BarUpdate>, Func<int, bool>> check = (output, moves) =>
            {
                Assert.Equal(N - 2, output.Count);
                double expected = 1000;
                // The index is multiplied by the close ratio only when the volume condition holds
                // and otherwise carries. output[i − 2] is bar i, matched to 9 decimal places.
                for (int i = 2; i < N; i++) Assert.Equal(expected *= moves(i) ? C(i) / C(i - 1) : 1, output[i - 2].Value, 9);
            };
            var negative = new List<BarUpdate>();
            Volume.NegativeVolumeIndex(input, 8, 2, N, negative, "NVI");
            check(negative, i => B[i].TickVolume < B[i - 1].TickVolume);
            var positive = new List<BarUpdate>();
            Volume.PositiveVolumeIndex(input, 8, 2, N, positive, "PVI");
            // Equal volume moves neither index.
            check(positive, i => B[i].TickVolume > B[i - 1].TickVolume);
        }

        [Fact]
        public void PricesOfEachBar()
        {
            Check(Run<TypicalPrice>().TypicalPriceData, 1, Typical);
            Check(Run<WeightedClose>().WeightedCloseData, 1, i => (H(i) + L(i) + 2 * C(i)) / 4);
            // The median starts at bar 0, while the other two start at bar 1.
            Check(Run<Median>().MedianData, 0, i => (H(i) + L(i)) / 2);
        }
    }
}
