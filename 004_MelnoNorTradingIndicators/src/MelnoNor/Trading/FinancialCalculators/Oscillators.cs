/*
 * Computes oscillator-style indicators from price bars and appends the results, point by point, to
 * series owned by the caller. Most indicators have a wrapper that takes an info object and
 * forwards its fields to a public overload that does the arithmetic. Most wrappers first pass the
 * main series, the indicator's input series and a custom function to CopyIndicatorSeries. The
 * overloads read bars by index and call MovingAverage, LinearRegression or Others to fill
 * intermediate series. They then combine those series through index offsets that pair each
 * intermediate point with its bar. Many loops start at the current Count of an output or
 * intermediate series, so a later call with a larger limit resumes after the points already held;
 * the series, plus the ref average given to GatorOscillator, carry the state between calls.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.Indicators;
using System;
using System.Collections.Generic;

namespace MelnoNor.Trading.FinancialCalculators
{
	/// <summary>
	/// Holds only static methods. CopyIndicatorSeries is called unqualified, so it comes from the
	/// IndicatorDataInfo base; each wrapper that calls it does so before the overload reads that
	/// input series.
	/// </summary>
	public class Oscillators : IndicatorDataInfo
	{
		public static void PriceROC(PriceROCInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.PriceROCnputSeries, CalculationInfo.CustomFunction);
			PriceROC(CalculationInfo.PriceROCnputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries);
		}

		/// <summary>
		/// Appends the percent change from bar i - CalculationPeriod to bar i for each i in
		/// [CalculationIndex, calculationLimit), so CalculationIndex must be at least
		/// CalculationPeriod. With period 10, a price of 110 at bar i and 100 ten bars earlier give
		/// (110 - 100) / 100 * 100 = 10. The loop keeps no state, so the caller chooses where to
		/// resume. A zero earlier price gives a non-finite double rather than an exception.
		/// </summary>
		public static void PriceROC(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationIndex, int calculationLimit, IIndicatorDataSeries OutPutSeries)
		{
			for (int i = CalculationIndex; i < calculationLimit; i++)
			{
				var startPriceValue = InputSeries[i - CalculationPeriod].Value;

				var valuePriceROC = (InputSeries[i].Value - startPriceValue) / startPriceValue * 100.0;

				var tradeTime = InputSeries[i].TradeTime;
				OutPutSeries.Add(tradeTime, valuePriceROC);
			}
		}

		public static void ChandeMomentumOscillator(ChandeMomentumOscillatorInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.CMOInputSeries, CalculationInfo.CustomFunction);
			ChandeMomentumOscillator(CalculationInfo.CMOInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.CMOOutputSeries);
		}

		/// <summary>
		/// Sums the rises and falls between neighbouring bars over the CalculationPeriod steps
		/// ending at bar i and reports their balance on a scale from -100 to 100. With period 3 and
		/// prices 10, 11, 10, 12, the rises are 1 + 2 = 3 and the fall is 1, giving 100 * (3 - 1) /
		/// 4 = 50. The oldest read is bar i - CalculationPeriod, so CalculationIndex must be at
		/// least CalculationPeriod.
		/// </summary>
		public static void ChandeMomentumOscillator(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationIndex, int calculationLimit, IIndicatorDataSeries OutPutSeries)
		{
			for (int i = CalculationIndex; i < calculationLimit; i++)
			{
				// The sums are reset for every bar, so each value depends only on its own window.
				double upPrice = 0.0;
				double downPrice = 0.0;
				double valueCMO = 0.0;
				int index1 = 0;
				int index = 0;

				index1 = 0;
				index = i;

				// Walks backward from bar i: each pass compares bar index with bar index - 1, so
				// the window spans bars i - CalculationPeriod through i. Unchanged prices add to
				// neither sum.
				while (index1 < CalculationPeriod)
				{
					double oldPrice = InputSeries[index - 1].Value;
					double newPrice = InputSeries[index].Value;

					if (newPrice > oldPrice)
					{
						upPrice = upPrice + (newPrice - oldPrice);
					}
					else if (newPrice < oldPrice)
					{
						downPrice = downPrice + (oldPrice - newPrice);
					}

					index1++;
					index--;
				}

				// A window with no movement leaves both sums at 0; it is reported as 0 instead of
				// dividing by zero.
				if (upPrice + downPrice != 0.0)
				{
					valueCMO = 100.0 * (upPrice - downPrice) / (upPrice + downPrice);
				}
				else
				{
					valueCMO = 0.0;
				}

				var tradeTime = InputSeries[i].TradeTime;
				OutPutSeries.Add(tradeTime, valueCMO);
			}
		}

		public static void DetrendedPriceOscillator(DetrendedPriceOscillatorInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.DetrendedPriceOscillatornputSeries, CalculationInfo.CustomFunction);
			// MAType and R2Scale choose the average, and only the VIDYA case reads R2Scale.
			// MASeries receives the average and CalculationSeries is passed as the extra series
			// some average types take.
			DetrendedPriceOscillator(CalculationInfo.MAType, CalculationInfo.DetrendedPriceOscillatornputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.R2Scale, CalculationInfo.OutputSeries, CalculationInfo.MASeries, CalculationInfo.CalculationSeries);
		}

		/// <summary>
		/// Brings MASeries up to CalculationLimit with the chosen average, then, for each bar from
		/// CalculationstartIndex, subtracts an average from a price about half a period earlier.
		/// The average call resumes from MASeries.Count, but the output loop does not look at
		/// OutputSeries.Count, so the caller's start index alone decides which bars are appended.
		/// </summary>
		public static void DetrendedPriceOscillator(MovingAverageType MAType, IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, double R2Scale, IIndicatorDataSeries OutputSeries, IIndicatorDataSeries MASeries, IIndicatorDataSeries CalculationSeries)
		{
			double MA = 0.0;

			switch (MAType)
			{
				case MovingAverageType.SimpleMovingAverage:
					// Each average starts at MASeries.Count + CalculationPeriod, so the
					// first window is complete.
					MovingAverage.SimpleMovingAverage(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, MASeries);
					break;
				case MovingAverageType.ExponentialMovingAverage:
					MovingAverage.ExponentialMovingAverage(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, MASeries);
					break;
				case MovingAverageType.TimeSeriesMovingAverage:
					MovingAverage.TimeSeriesMovingAverage(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, MASeries, CalculationSeries);
					break;
				// The Triangular case passes CalculationSeries before MASeries, while the
				// TimeSeries, Variable and VIDYA cases pass it after; every average switch in this
				// class keeps that same argument order.
				case MovingAverageType.TriangularMovingAverage:
					MovingAverage.TriangularMovingAverage(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, CalculationSeries, MASeries);
					break;
				case MovingAverageType.VariableMovingAverage:
					MovingAverage.VariableMovingAverage(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, MASeries, CalculationSeries);
					break;
				case MovingAverageType.VIDYAMovingAverage:
					MovingAverage.VIDYA(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, R2Scale, MASeries, CalculationSeries);
					break;
				case MovingAverageType.WellesWilderSmoothingMovingAverage:
					MovingAverage.WellesWilderSmoothingMovingAverage(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, MASeries);
					break;
				case MovingAverageType.WeightedMovingAverage:
					MovingAverage.WeightedMovingAverage(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, MASeries);
					break;
				// An unlisted MAType computes nothing, so MASeries keeps what it held; with an
				// empty MASeries the output is the raw price, because MA stays 0.
				default:
					break;
			}

			for (int i = CalculationstartIndex; i < CalculationLimit; i++)
			{
				// DPO is the price CalculationPeriod / 2 + 1 bars back minus the average at bar i.
				// With CalculationPeriod 20, bar 30 gives price[19] - MASeries[11].
				int j = i - CalculationPeriod + 1;

				// When j falls outside MASeries, MA keeps its value from the previous bar. Before
				// any hit it is 0.
				if (j >= 0 && j < MASeries.Count)
				{
					MA = MASeries[j].Value;
				}

				// Integer division: with CalculationPeriod 21 the price is taken 21 / 2 + 1 = 11
				// bars back. CalculationstartIndex must be at least CalculationPeriod / 2 + 1 for
				// this read to stay in range.
				double valueSeries = InputSeries[i - CalculationPeriod / 2 - 1].Value - MA;

				// The point carries the time of bar i, not the time of the earlier bar whose price
				// was used.
				var tradeTime = InputSeries[i].TradeTime;
				OutputSeries.Add(tradeTime, valueSeries);
			}
		}

        internal static void LinearRegressionRSquared(LinearRegressionRSquaredInfo CalculationInfo)
        {
            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.LinearRegressionRSquarednputSeries, CalculationInfo.CustomFunction);
            LinearRegressionRSquared(CalculationInfo.LinearRegressionRSquarednputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries);
        }

        /// <summary>
        /// Asks LinearRegression.Regression for R-squared alone: the three other result arguments
        /// are null and RsquaredSeries takes the last slot. The same call shape gives the slope in
        /// the first slot (LinearRegressionSlope) and the time-series forecast in the third
        /// (ChandeForecastOscillator).
        /// </summary>
        public static void LinearRegressionRSquared(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries RsquaredSeries)
        {
            LinearRegression.Regression(InputSeries, CalculationPeriod, CalculationStartIndex, CalculationLimit, null, null, null, RsquaredSeries);
        }

        internal static void LinearRegressionSlope(LinearRegressionSlopeInfo CalculationInfo)
        {
            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.LinearRegressionSlopenputSeries, CalculationInfo.CustomFunction);
            LinearRegressionSlope(CalculationInfo.LinearRegressionSlopenputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries);
        }

        public static void LinearRegressionSlope(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries SlopeSeries)
        {
            LinearRegression.Regression(InputSeries, CalculationPeriod, CalculationStartIndex, CalculationLimit, SlopeSeries, null, null, null);
        }

		/// <summary>
		/// Runs the full Aroon calculation but passes null for the up and down series, so only the
		/// oscillator is appended.
		/// </summary>
		internal static void AroonOscillator(AroonOscillatorInfo CalculationInfo)
		{
			Aroon(CalculationInfo.MainSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, null, null, CalculationInfo.OutputSeries);
		}

		/// <summary>
		/// Same calculation as AroonOscillator, keeping the up and down lines and passing null for
		/// the oscillator.
		/// </summary>
		internal static void Aroon(AroonInfo CalculationInfo)
		{
			Aroon(CalculationInfo.MainSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.AroonUpSeries, CalculationInfo.AroonDownSeries, null);
		}

		/// <summary>
		/// For each bar from CalculationStartIndex - 1, finds how many bars ago the highest high
		/// and the lowest low of the last CalculationPeriod bars occurred and scales that. Aroon up
		/// is (CalculationPeriod - barsSinceHigh) / CalculationPeriod * 100. With period 14, a high
		/// three bars back gives 11 / 14 * 100 = 78.57, a high on bar i gives 100, and one on bar i
		/// - 13 gives about 7.14. The oscillator is up minus down, so it stays within plus or minus
		/// (100 - 100 / CalculationPeriod).
		/// </summary>
		public static void Aroon(IChartDataSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries AroonUpSeries, IIndicatorDataSeries AroonDownSeries, IIndicatorDataSeries AroonOscillatorSeries)
		{
			// Starting one bar before CalculationStartIndex puts the first window's oldest bar at
			// CalculationStartIndex - CalculationPeriod, so that index must not be negative.
			for (int i = CalculationStartIndex - 1; i < CalculationLimit; i++)
			{
				// Bar i seeds both extremes and the inner loop covers the CalculationPeriod - 1
				// earlier bars, giving a window of exactly CalculationPeriod bars.
				double highestHigh = InputSeries[i].HighPrice;
				double lowestLow = InputSeries[i].LowPrice;
				int highestIndex = i;
				int lowestIndex = i;

				for (int j = i - (CalculationPeriod - 1); j < i; j++)
				{
					// Strict comparison with bar i as the seed: when bar i ties an earlier high,
					// bar i counts. Among earlier bars that tie each other, the oldest wins,
					// because a later equal high never replaces it.
					if (InputSeries[j].HighPrice > highestHigh)
					{
						highestHigh = InputSeries[j].HighPrice;
						highestIndex = j;
					}

					// The continue acts as the strict comparison for lows: an earlier low equal to
					// the current best does not replace it, so ties resolve the same way as for
					// highs.
					if (InputSeries[j].LowPrice >= lowestLow)
						continue;

					lowestLow = InputSeries[j].LowPrice;
					lowestIndex = j;
				}

				double upPeriods = ((double)CalculationPeriod - (i - highestIndex)) / CalculationPeriod * 100.0;
				double downPeriods = ((double)CalculationPeriod - (i - lowestIndex)) / CalculationPeriod * 100.0;
				double aroonOscillator = upPeriods - downPeriods;

				var tradeTime = InputSeries[i].TradeTime;

				// Each result series is optional and a null one is skipped; this is how the two
				// wrappers above choose their outputs.
				if (AroonUpSeries != null)
					AroonUpSeries.Add(tradeTime, upPeriods);

				if (AroonDownSeries != null)
					AroonDownSeries.Add(tradeTime, downPeriods);

				if (AroonOscillatorSeries != null)
					AroonOscillatorSeries.Add(tradeTime, aroonOscillator);
			}
		}

		internal static void ChandeForecastOscillator(ChandeForecastOscillatorInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.ChandeForecastOscillatornputSeries, CalculationInfo.CustomFunction);
			// This selects the overload that smooths the input before the regression, using the
			// info's MAType and RegressionPeriod, with R2Scale fixed at 0.65 instead of read from
			// the info. That overload has no start-index parameter and resumes from the Counts of
			// OutputSeries and MASeries instead.
			ChandeForecastOscillator(CalculationInfo.MAType, CalculationInfo.MainSeries, CalculationInfo.ChandeForecastOscillatornputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.RegressionPeriod, CalculationInfo.CalculationLimitCount, 0.65, CalculationInfo.OutputSeries, CalculationInfo.MASeries, CalculationInfo.TimeForecastSeries);
		}

		/// <summary>
		/// Compares each price with the regression's time-series forecast for the same bar, as a
		/// percentage of the price. Forecast point k belongs to bar k + Period - 1, the last bar of
		/// its window; with Period 14, forecast 0 pairs with bar 13. A price of 102 against a
		/// forecast of 100 gives (102 - 100) / 102 * 100 = 1.96. The loop resumes from
		/// OutputSeries.Count, so each output index equals its forecast index.
		/// </summary>
		public static void ChandeForecastOscillator(IndicatorInputSeries InputSeries, int Period, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries, IIndicatorDataSeries TimeForecastSeries)
		{
			LinearRegression.Regression(InputSeries, Period, CalculationStartIndex, CalculationLimit, null, null, TimeForecastSeries, null);

			for (int i = OutputSeries.Count; i < TimeForecastSeries.Count; i++)
			{
				double valueCOS = ((InputSeries[i + Period - 1].Value - TimeForecastSeries[i].Value) / InputSeries[i + Period - 1].Value) * 100.0;

				var tradeTime = InputSeries[i + Period - 1].TradeTime;

				if (OutputSeries != null)
					OutputSeries.Add(tradeTime, valueCOS);
			}
		}

		/// <summary>
		/// Smooths the input with the chosen average, fits a straight line by least squares to the
		/// last RegressionPeriod averages (x is the bar index, y the average), and reports how far
		/// the close of bar i lies from the fitted line at x = i, as a percentage of that close.
		/// Nothing is computed when CalculationPeriod is not positive.
		/// </summary>
		public static void ChandeForecastOscillator(MovingAverageType MAType, IChartDataSeries MarketSeries, IndicatorInputSeries InputSeries, int CalculationPeriod, int RegressionPeriod, int CalculationLimit, double R2Scale, IIndicatorDataSeries OutputSeries, IIndicatorDataSeries MASeries, IIndicatorDataSeries CalculationSeries)
		{
			if (CalculationPeriod > 0)
			{
				switch (MAType)
				{
					case MovingAverageType.SimpleMovingAverage:
						MovingAverage.SimpleMovingAverage(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, MASeries);
						break;
					case MovingAverageType.ExponentialMovingAverage:
						MovingAverage.ExponentialMovingAverage(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, MASeries);
						break;
					case MovingAverageType.TimeSeriesMovingAverage:
						MovingAverage.TimeSeriesMovingAverage(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, MASeries, CalculationSeries);
						break;
					case MovingAverageType.TriangularMovingAverage:
						MovingAverage.TriangularMovingAverage(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, CalculationSeries, MASeries);
						break;
					case MovingAverageType.VariableMovingAverage:
						MovingAverage.VariableMovingAverage(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, MASeries, CalculationSeries);
						break;
					case MovingAverageType.VIDYAMovingAverage:
						MovingAverage.VIDYA(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, R2Scale, MASeries, CalculationSeries);
						break;
					case MovingAverageType.WellesWilderSmoothingMovingAverage:
						MovingAverage.WellesWilderSmoothingMovingAverage(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, MASeries);
						break;
					case MovingAverageType.WeightedMovingAverage:
						MovingAverage.WeightedMovingAverage(InputSeries, CalculationPeriod, MASeries.Count + CalculationPeriod, CalculationLimit, MASeries);
						break;
					default:
						break;
				}

				// The average ends at the last bar but starts later than the input, so bar b's
				// average is MASeries[b - skip]; the first output is at the first bar whose
				// regression window holds averages only.
				int skip = CalculationLimit - MASeries.Count;
				// With CalculationLimit 100 and 81 averages, skip is 19, so bar 30 reads
				// MASeries[11]. With RegressionPeriod 5 and an empty output, the first bar is 19 +
				// 4 = 23, whose window of bars 19 to 23 starts at MASeries[0].
				for (int i = OutputSeries.Count + skip + RegressionPeriod - 1; i < CalculationLimit; i++)
				{
					// Over the window, sum1 is the sum of x * y, sum2 the sum of x, sum3 the sum
					// of x squared and sum4 the sum of y, with the raw bar index as x.
					double sum1 = 0.0;
					double sum2 = 0.0;
					double sum3 = 0.0;
					double sum4 = 0.0;
					int index2 = 0;
					int j = 0;

					if (i >= RegressionPeriod - 1)
					{
						j = 0;
						index2 = i - (RegressionPeriod - 1);

						while (j < RegressionPeriod)
						{
							sum1 = sum1 + (MASeries[index2 - skip].Value * index2);
							var closePrice = MarketSeries[index2].ClosePrice;
							sum2 = sum2 + index2;
							sum3 = sum3 + (index2 * index2);
							sum4 = sum4 + MASeries[index2 - skip].Value;

							j++;
							index2++;
						}

						// Slope B = (n*Sxy - Sx*Sy) / (n*Sxx - Sx*Sx) and intercept A = (Sy -
						// B*Sx) / n. For x = 10, 11, 12 and y = 1, 2, 3: B = (204 - 198) / (1095 -
						// 1089) = 1 and A = (6 - 33) / 3 = -9, so the fit at x = 12 is 3, and a
						// close of 4 gives (4 - 3) * 100 / 4 = 25. A RegressionPeriod of 1 makes
						// the denominator 0.
						var valueB = ((RegressionPeriod * sum1) - (sum2 * sum4)) / ((RegressionPeriod * sum3) - (sum2 * sum2));
						var valueA = (sum4 - (valueB * sum2)) / RegressionPeriod;
						var valueY = (valueB * i) + valueA;
						var valueCOS = (MarketSeries[i].ClosePrice - valueY) * 100.0 / MarketSeries[i].ClosePrice;

						var tradeTime = MarketSeries[i].TradeTime;

						if (OutputSeries != null)
							OutputSeries.Add(tradeTime, valueCOS);
					}
				}
			}
		}

		internal static void TRIX(TRIXInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.TRIXInputSeries, CalculationInfo.CustomFunction);
			TRIX(CalculationInfo.TRIXInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries, CalculationInfo.EMA1Series, CalculationInfo.EMA2Series, CalculationInfo.EMA3Series);
		}

		/// <summary>
		/// Chains three exponential averages, each fed the previous stage's points through
		/// ToIndicatorInputDataList, and reports the point-to-point percent change of the third.
		/// The order matters: the second stage is limited to EMA1Series.Count and the third to
		/// EMA2Series.Count, so each stage sees only points the previous stage has produced. Each
		/// stage resumes from its own Count plus Period.
		/// </summary>
		public static void TRIX(IndicatorInputSeries InputSeries, int Period, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries, IIndicatorDataSeries EMA1Series, IIndicatorDataSeries EMA2Series, IIndicatorDataSeries EMA3Series)
		{
			MovingAverage.ExponentialMovingAverage(InputSeries, Period, EMA1Series.Count + Period, CalculationLimit, EMA1Series);
			MovingAverage.ExponentialMovingAverage(EMA1Series.ToIndicatorInputDataList(), Period, EMA2Series.Count + Period, EMA1Series.Count, EMA2Series);
			MovingAverage.ExponentialMovingAverage(EMA2Series.ToIndicatorInputDataList(), Period, EMA3Series.Count + Period, EMA2Series.Count, EMA3Series);

			// Starting one past OutputSeries.Count makes output point k describe the change from
			// EMA3 point k to point k + 1, and a later call continues at the next EMA3 point. EMA3
			// going from 100 to 101 gives 1.
			for (int i = OutputSeries.Count + 1; i < EMA3Series.Count; i++)
			{
				double oldEMA3Price = EMA3Series[i - 1].Value;
				double valueTRIX = (EMA3Series[i].Value - oldEMA3Price) / oldEMA3Price * 100.0;
				var tradeTime = EMA3Series[i].Time;

				if (OutputSeries != null)
					OutputSeries.Add(tradeTime, valueTRIX);
			}
		}

		internal static void MACD(MACDInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.MACDInputSeries, CalculationInfo.CustomFunction);
			MACD(CalculationInfo.MACDInputSeries, CalculationInfo.CalcualtionSignalPeriods, CalculationInfo.CalcualtionLongPeriod, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.MACDSeries, CalculationInfo.SignalSeries, CalculationInfo.MACDHistogramSeries, CalculationInfo.ShortSeries, CalculationInfo.LongSeries);
		}

		/// <summary>
		/// Builds long and short exponential averages of the input, takes short minus long for each
		/// bar, and smooths that difference into SignalSeries. When HistogramSeries is given, it
		/// also fills it with MACD minus signal. The parameter order is SignalPeriod, then
		/// LongPeriod, then ShortPeriod, and the wrapper passes its CalculationPeriod as the short
		/// period.
		/// </summary>
		public static void MACD(IndicatorInputSeries InputSeries, int SignalPeriod, int LongPeriod, int ShortPeriod, int CalculationstartIndex, int CalculationLimit, IIndicatorDataSeries MACDSeries, IIndicatorDataSeries SignalSeries, IIndicatorDataSeries HistogramSeries, IIndicatorDataSeries ShortSeries, IIndicatorDataSeries LongSeries)
		{
			MovingAverage.ExponentialMovingAverage(InputSeries, LongPeriod, LongSeries.Count + LongPeriod, CalculationLimit, LongSeries);
			MovingAverage.ExponentialMovingAverage(InputSeries, ShortPeriod, ShortSeries.Count + ShortPeriod, CalculationLimit, ShortSeries);

			// Declared outside the loop, so a bar with no average in range reuses the previous
			// bar's value, and hasData stays true once any average has been read.
			double valueShort = 0;
			double valueLong = 0;
			bool hasData = false;

			// Point k of a period-p average belongs to bar k + p - 1. With LongPeriod 26 and
			// ShortPeriod 12, bar 40 reads LongSeries[15] and ShortSeries[29]. The loop resumes
			// from MACDSeries.Count + LongPeriod, so MACD point k belongs to bar k + LongPeriod.
			for (int i = MACDSeries.Count + LongPeriod; i < CalculationLimit; i++)
			{
				var tradeTime = InputSeries[i].TradeTime;

				if (i >= LongPeriod - 1 && i - (LongPeriod - 1) < LongSeries.Count)
				{
					valueLong = LongSeries[i - (LongPeriod - 1)].Value;
					hasData = true;
				}

				if (i >= ShortPeriod - 1 && i - (ShortPeriod - 1) < ShortSeries.Count)
				{
					valueShort = ShortSeries[i - (ShortPeriod - 1)].Value;
					hasData = true;
				}

				double valueMACD = valueShort - valueLong;

				if (hasData)
					MACDSeries.Add(tradeTime, valueMACD);
			}

			// The signal is an exponential average of the MACD points, limited to
			// MACDSeries.Count, so it has to run after the loop above.
			MovingAverage.ExponentialMovingAverage(MACDSeries.ToIndicatorInputDataList(), SignalPeriod, SignalSeries.Count + SignalPeriod, MACDSeries.Count, SignalSeries);

			if (HistogramSeries != null)
				CalculateHistogram(SignalPeriod, HistogramSeries, MACDSeries, SignalSeries, ShortSeries, LongSeries);
		}

		internal static void MACDHistogram(MACDHistogramInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.MACDHistogramInputSeries, CalculationInfo.CustomFunction);
			// Computes MACD and signal but passes null for the histogram, so CalculateHistogram
			// does not run from here.
			MACD(CalculationInfo.MACDHistogramInputSeries, CalculationInfo.CalcualtionSignalPeriods, CalculationInfo.CalcualtionLongPeriod, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.MACDSeries, CalculationInfo.SignalSeries, null, CalculationInfo.ShortSeries, CalculationInfo.LongSeries);
		}

		/// <summary>
		/// Appends MACD minus signal for every MACD point not yet in HistogramSeries. Signal point
		/// k belongs to MACD point k + SignalPeriod - 1; with SignalPeriod 9, MACD point 20 uses
		/// SignalSeries[12]. Until a signal exists valueSignal is 0, so the first histogram points
		/// equal MACD; later, a missing signal point repeats the last one read.
		/// </summary>
		public static void CalculateHistogram(int SignalPeriod, IIndicatorDataSeries HistogramSeries, IIndicatorDataSeries MACDSeries, IIndicatorDataSeries SignalSeries, IIndicatorDataSeries ShortSeries, IIndicatorDataSeries LongSeries)
		{
			double valueSignal = 0.0;

			for (int i = HistogramSeries.Count; i < MACDSeries.Count; i++)
			{
				var tradeTime = MACDSeries[i].Time;

				if (i >= SignalPeriod - 1 && i - (SignalPeriod - 1) < SignalSeries.Count)
				{
					valueSignal = SignalSeries[i - (SignalPeriod - 1)].Value;
				}

				var valueHistogram = MACDSeries[i].Value - valueSignal;

				HistogramSeries.Add(tradeTime, valueHistogram);
			}
		}

		internal static void RainbowOscillator(RainbowOscillatorInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.RainbowOscillatorInputSeries, CalculationInfo.CustomFunction);
			RainbowOscillator(CalculationInfo.MAType, CalculationInfo.RainbowOscillatorInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.R2Scale, CalculationInfo.OutputSeries, CalculationInfo.MovingAverageSeries, CalculationInfo.CalculationSeries);
		}

		/// <summary>
		/// Computes one moving average with period Levels. For each average point k, it appends
		/// (price at bar k + Levels - 1 minus that average) / Levels, using the average point's
		/// time. With Levels 10, a price of 105 against an average of 100 gives 0.5. The
		/// CalculationstartIndex argument is overwritten inside the loop, and the output resumes
		/// from OutputSeries.Count.
		/// </summary>
		public static void RainbowOscillator(MovingAverageType MAType, IndicatorInputSeries InputSeries, int Levels, int CalculationstartIndex, int CalculationLimit, double R2Scale, IIndicatorDataSeries OutputSeries, IIndicatorDataSeries MovingAverageSeries, IIndicatorDataSeries CalculationSeries)
		{
			// The loop runs Levels - 2 times (none below three levels), and every pass uses Levels
			// as the period. Each pass resumes after the averages already made, so only the first
			// pass of a call adds any.
			for (int i = 2; i < Levels; i++)
			{
				CalculationstartIndex = MovingAverageSeries.Count + Levels;
				switch (MAType)
				{
					case MovingAverageType.SimpleMovingAverage:
						MovingAverage.SimpleMovingAverage(InputSeries, Levels, CalculationstartIndex, CalculationLimit, MovingAverageSeries);
						break;
					case MovingAverageType.ExponentialMovingAverage:
						MovingAverage.ExponentialMovingAverage(InputSeries, Levels, CalculationstartIndex, CalculationLimit, MovingAverageSeries);
						break;
					case MovingAverageType.TimeSeriesMovingAverage:
						MovingAverage.TimeSeriesMovingAverage(InputSeries, Levels, CalculationstartIndex, CalculationLimit, MovingAverageSeries, CalculationSeries);
						break;
					case MovingAverageType.TriangularMovingAverage:
						MovingAverage.TriangularMovingAverage(InputSeries, Levels, CalculationstartIndex, CalculationLimit, CalculationSeries, MovingAverageSeries);
						break;
					case MovingAverageType.VariableMovingAverage:
						MovingAverage.VariableMovingAverage(InputSeries, Levels, CalculationstartIndex, CalculationLimit, MovingAverageSeries, CalculationSeries);
						break;
					case MovingAverageType.VIDYAMovingAverage:
						MovingAverage.VIDYA(InputSeries, Levels, CalculationstartIndex, CalculationLimit, R2Scale, MovingAverageSeries, CalculationSeries);
						break;
					case MovingAverageType.WellesWilderSmoothingMovingAverage:
						MovingAverage.WellesWilderSmoothingMovingAverage(InputSeries, Levels, CalculationstartIndex, CalculationLimit, MovingAverageSeries);
						break;
					case MovingAverageType.WeightedMovingAverage:
						MovingAverage.WeightedMovingAverage(InputSeries, Levels, CalculationstartIndex, CalculationLimit, MovingAverageSeries);
						break;
					default:
						break;
				}
			}

			for (int i = OutputSeries.Count; i < MovingAverageSeries.Count; i++)
			{
				double valueMA = MovingAverageSeries[i].Value;
				// The price at i + Levels - 1 is the bar this average point is paired with.
				double valueRO = (InputSeries[i + Levels - 1].Value - valueMA) / Levels;

				var tradeTime = MovingAverageSeries[i].Time;
				OutputSeries.Add(tradeTime, valueRO);
			}
		}

		internal static void WilliamsPercentageRange(WilliamsPercentageRangeInfo CalculationInfo)
		{
			WilliamsPercentageRange(2, CalculationInfo.MainSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries);
		}

		/// <summary>
		/// For each bar from CalculationstartIndex - 1, places the close inside the high-low range
		/// of the last CalculationPeriod bars. The scale runs from -100 (close at the lowest low)
		/// to 0 (close at the highest high). With high 110, low 90 and close 95 the value is -100 *
		/// 15 / 20 = -75.
		/// </summary>
		public static void WilliamsPercentageRange(int Levels, IChartDataSeries InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries)
		{
			// Bar i seeds the extremes and is also the first bar the walk reads, so the window is
			// bars i - CalculationPeriod + 1 through i. The first bar therefore needs
			// CalculationstartIndex to be at least CalculationPeriod.
			for (int i = CalculationstartIndex - 1; i < CalculationLimit; i++)
			{
				double theHighestHigh = InputSeries[i].HighPrice;
				double theLowestLow = InputSeries[i].LowPrice;
				int forIndex = 0;
				int index = 0;

				index = 0;
				forIndex = i;

				while (index < CalculationPeriod)
				{
					theHighestHigh = Math.Max(theHighestHigh, InputSeries[forIndex].HighPrice);
					theLowestLow = Math.Min(theLowestLow, InputSeries[forIndex].LowPrice);

					index++;
					forIndex--;
				}

				double valueWPR = 0.0;

				double theDiff = theHighestHigh - InputSeries[i].ClosePrice;
				double theDiff2 = theHighestHigh - theLowestLow;

				// A zero range means the whole window had one price level; the value is set to 0
				// instead of dividing by zero.
				if (theHighestHigh - theLowestLow > 0.0)
				{
					valueWPR = -100.0 * (theHighestHigh - InputSeries[i].ClosePrice) / (theHighestHigh - theLowestLow);
				}
				else
				{
					valueWPR = 0.0;
				}

				var tradeTime = InputSeries[i].TradeTime;
				OutputSeries.Add(tradeTime, valueWPR);
			}
		}

		internal static void BullPower(ElderRayBullPowerInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.ElderRayBullPowerInputSeries, CalculationInfo.CustomFunction);
			// Both Elder-ray wrappers share one calculation and pass null for the series they do
			// not keep. The average is taken over the info's input series, while highs and lows
			// come from MainSeries.
			ElderRayBullBearPower(CalculationInfo.MainSeries, CalculationInfo.ElderRayBullPowerInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries, null, CalculationInfo.EMASeries);
		}

		internal static void BearPower(ElderRayBearPowerInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.ElderRayBearPowerInputSeries, CalculationInfo.CustomFunction);
			ElderRayBullBearPower(CalculationInfo.MainSeries, CalculationInfo.ElderRayBearPowerInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, null, CalculationInfo.OutputSeries, CalculationInfo.EMASeries);
		}

		/// <summary>
		/// Computes an exponential average of EMAInputSeries, then subtracts each average point
		/// from the high (bull power) and the low (bear power) of its bar. Average point k belongs
		/// to bar k + CalculationPeriod - 1; with period 13, point 0 pairs with bar 12. The loop
		/// runs over average points, so CalculationstartIndex is an average index here rather than
		/// a bar index, and the output Counts are not consulted.
		/// </summary>
		public static void ElderRayBullBearPower(IChartDataSeries InputSeries, IndicatorInputSeries EMAInputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, IIndicatorDataSeries BullPowerSeries, IIndicatorDataSeries BearPowerSeries, IIndicatorDataSeries EMASeries)
		{
			MovingAverage.ExponentialMovingAverage(EMAInputSeries, CalculationPeriod, EMASeries.Count + CalculationPeriod, CalculationLimit, EMASeries);

			for (int i = CalculationstartIndex; i < EMASeries.Count; i++)
			{
				var bullPower = InputSeries[i + CalculationPeriod - 1].HighPrice - EMASeries[i].Value;
				var bearPower = InputSeries[i + CalculationPeriod - 1].LowPrice - EMASeries[i].Value;

				var tradeTime = InputSeries[i + CalculationPeriod - 1].TradeTime;

				if (BullPowerSeries != null)
					BullPowerSeries.Add(tradeTime, bullPower);

				if (BearPowerSeries != null)
					BearPowerSeries.Add(tradeTime, bearPower);
			}
		}

		internal static void MomentumOscillator(MomentumOscillatorInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.InputSeries, CalculationInfo.CustomFunction);
			MomentumOscillator(CalculationInfo.InputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.Momentum);
		}

		/// <summary>
		/// Reports the price as a percentage of the price CalculationPeriod bars earlier, centred
		/// on 100: 100 followed by 105 gives 100 + 5 = 105, and no change gives exactly 100.
		/// oldIndex + CalculationPeriod is bar i again, so CalculationStartIndex must be at least
		/// CalculationPeriod.
		/// </summary>
		public static void MomentumOscillator(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries)
		{
			for (int i = CalculationStartIndex; i < CalculationLimit; i++)
			{
				var oldIndex = i - CalculationPeriod;

				var oldPrice = InputSeries[oldIndex].Value;
				var newPrice = InputSeries[oldIndex + CalculationPeriod].Value;

				var valueMO = 100.0 + ((newPrice - oldPrice) / oldPrice * 100.0);

				var tradeTime = InputSeries[oldIndex + CalculationPeriod].TradeTime;
				OutputSeries.Add(tradeTime, valueMO);
			}
		}

		internal static void ParabolicSAR(ParabolicSARInfo CalculationInfo)
		{
			ParabolicSAR(CalculationInfo.MainSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.MinAF, CalculationInfo.MaxAF, CalculationInfo.OutputSeries);
		}

		/// <summary>
		/// Follows a stop-and-reverse level. In an uptrend the level rises toward the highest high
		/// by an acceleration factor; in a downtrend it falls toward the lowest low; it flips sides
		/// when price crosses it. The starting trend comes from bars 1 and 2, so the series needs
		/// at least three bars.
		/// </summary>
		public static void ParabolicSAR(IChartDataSeries InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, double MinAF, double MaxAF, IIndicatorDataSeries OutptSeries)
		{
			#region Calculations
			double sar;
			int pos;
			double high = InputSeries[1].HighPrice;
			double low = InputSeries[1].LowPrice;

			// If the high rose less than the low did from bar 1 to bar 2, the start is a downtrend
			// with the level at bar 1's high; otherwise it is an uptrend with the level at bar 1's
			// low.
			if ((InputSeries[2].HighPrice - InputSeries[1].HighPrice) < (InputSeries[2].LowPrice - InputSeries[1].LowPrice))
			{
				sar = high;
				pos = -1;
			}
			else
			{
				sar = low;
				pos = 1;
			}

			// af is the factor applied on the current bar and af2 the one being built for the
			// next, so a new extreme raises the factor only from the following bar on. hhigh and
			// llow likewise hold the extremes as of the previous bar.
			double af = MinAF;
			double fsar = sar;
			double phigh = high;
			double plow = low;

			double hhigh = phigh;
			double llow = plow;

			double af2 = MinAF;

			// The state is rebuilt from the output's first bar on every call, and only the bars from
			// CalculationstartIndex on are added.
			for (int i = CalculationstartIndex - OutptSeries.Count; i < CalculationLimit; i++)
			{
				if (pos == 1)
				{
					if (InputSeries[i].HighPrice > phigh)
					{
						phigh = InputSeries[i].HighPrice;
						// The limit is checked before adding, so the factor can end one step above
						// MaxAF: with MinAF 0.03 and MaxAF 0.2 it goes 0.18, then 0.21, then
						// stops.
						if (af2 < MaxAF)
							af2 += MinAF;
					}

					// Projects this bar's level from the previous level, factor and extreme.
					fsar = sar + af * (hhigh - sar);

					// Reversal to a downtrend: the level jumps to the previous highest high, the
					// factor resets, and low tracking restarts from this bar's low.
					if (InputSeries[i].LowPrice < fsar)
					{
						pos = -1;
						af2 = MinAF;
						fsar = hhigh;
						phigh = 0;
						plow = InputSeries[i].LowPrice;
					}
				}
				else if (pos == -1)
				{
					if (InputSeries[i].LowPrice < plow)
					{
						plow = InputSeries[i].LowPrice;
						if (af2 < MaxAF)
							af2 += MinAF;
					}

					fsar = sar + af * (llow - sar);

					// Mirror of the uptrend case: a high above the level flips to an uptrend, with
					// the level at the previous lowest low and high tracking restarting from this
					// bar's high.
					if (InputSeries[i].HighPrice > fsar)
					{
						pos = 1;
						af2 = MinAF;
						fsar = llow;
						plow = 0;
						phigh = InputSeries[i].HighPrice;
					}
				}

				// These copies are what the next bar reads, which delays the new factor and
				// extremes by one bar.
				hhigh = phigh;
				llow = plow;
				sar = fsar;
				af = af2;
				#endregion

				var tradeTime = InputSeries[i].TradeTime;
				// Bars before CalculationstartIndex only rebuild the state; their levels are not
				// appended again.
				if (i >= CalculationstartIndex)
					OutptSeries.Add(tradeTime, fsar);
			}
		}

		internal static void RelativeVigorindex(RelativeVigorindexInfo CalculationInfo)
		{
			RelativeVigorindex(CalculationInfo.MainSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.R2Scale, CalculationInfo.RVISeries, CalculationInfo.SignalSeries);
		}

		/// <summary>
		/// Measures close minus open against high minus low. When RVISeries is empty, the first bar
		/// gets a plain single-bar ratio and no signal point, so SignalSeries ends up one point
		/// shorter than RVISeries. Later bars use four overlapping windows, each weighted 1-2-2-1,
		/// for both numerator and denominator. The signal weights the last four RVI points 1-2-2-1.
		/// </summary>
		public static void RelativeVigorindex(IChartDataSeries InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, double R2Scale, IIndicatorDataSeries RVISeries, IIndicatorDataSeries SignalSeries)
		{
			DateTime time;

			// The loop starts one bar before CalculationstartIndex and does not consult the series
			// Counts, so on a repeat call the caller's start index decides which bars are
			// appended.
			for (int i = CalculationstartIndex - 1; i < CalculationLimit; i++)
			{
				double valueClose = 0.0;
				double valueOpen = 0.0;
				double valueRVI = 0.0;
				double valueSignal = 0.0;
				time = InputSeries[i].TradeTime;

				if (RVISeries.Count == 0)
				{
					var valueRatio = (InputSeries[i].ClosePrice - InputSeries[i].OpenPrice) / (InputSeries[i].HighPrice - InputSeries[i].LowPrice);

					RVISeries.Add(time, valueRatio);
				}
				else
				{
					int forIndex = 0;
					int index = i;

					// Four passes reach back to bar i - 6, so i must be at least 6. Each pass weighs
					// its four bars 1, 2, 2, 1. A bar with zero total range in every term gives
					// division by zero below.
					for (forIndex = 0; forIndex < 4; forIndex++, index--)
					{
						valueClose = valueClose + (InputSeries[index].ClosePrice - InputSeries[index].OpenPrice) + (2.0 * (InputSeries[index - 1].ClosePrice - InputSeries[index - 1].OpenPrice)) + (2.0 * (InputSeries[index - 2].ClosePrice - InputSeries[index - 2].OpenPrice)) + (InputSeries[index - 3].ClosePrice - InputSeries[index - 3].OpenPrice);
						valueOpen = valueOpen + (InputSeries[index].HighPrice - InputSeries[index].LowPrice) + (2.0 * (InputSeries[index - 1].HighPrice - InputSeries[index - 1].LowPrice)) + (2.0 * (InputSeries[index - 2].HighPrice - InputSeries[index - 2].LowPrice)) + (InputSeries[index - 3].HighPrice - InputSeries[index - 3].LowPrice);
					}

					valueRVI = valueClose / valueOpen;
					RVISeries.Add(time, valueRVI);

					double rviOneBar = 0.0;
					double rviTwoBar = 0.0;
					double rviThreeBar = 0.0;

					// These reads happen after the Add, so the previous bars' values sit one place
					// further back. The weights are 1 + 2 + 2 + 1 = 6, and the sum is divided by 6.
					if (RVISeries.Count > 1) rviOneBar = RVISeries[RVISeries.Count - 2].Value;
					if (RVISeries.Count > 2) rviTwoBar = RVISeries[RVISeries.Count - 3].Value;
					if (RVISeries.Count > 3) rviThreeBar = RVISeries[RVISeries.Count - 4].Value;

					valueSignal = (valueRVI + (2.0 * rviOneBar) + (2.0 * rviTwoBar) + rviThreeBar) / 6.0;
					SignalSeries.Add(time, valueSignal);
				}
			}
		}

		/// <summary>
		/// For each bar, divides the move from the open of the oldest bar in the window to the
		/// close of bar i by the window's high-low range and appends it to RVISeries. When
		/// CalculationPeriod exceeds 1, it then smooths RVISeries into SignalSeries with the chosen
		/// average.
		/// </summary>
		public static void RelativeVigorindex(MovingAverageType MAType, IChartDataSeries InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, double R2Scale, IIndicatorDataSeries RVISeries, IIndicatorDataSeries SignalSeries, IIndicatorDataSeries CalculationSeries1)
		{
			double valueMaxHigh, valueMinLow, valueClose, valueOpen = 0.0;
            double valueRatio = 0.0;
			DateTime time;

			for (int i = (CalculationstartIndex - 1); i < CalculationLimit; i++)
			{
				valueMaxHigh = InputSeries[i].HighPrice;
				valueMinLow = InputSeries[i].LowPrice;
				valueClose = InputSeries[i].ClosePrice;

				// The loop walks back from bar i, so after its last pass valueOpen holds the open
				// of bar i - CalculationPeriod + 1. With period 4 at bar 20, that is bar 17's
				// open.
				for (int forIndex = 0, index = i; forIndex < CalculationPeriod; forIndex++, index--)
				{
					valueMaxHigh = Math.Max(valueMaxHigh, InputSeries[index].HighPrice);
					valueMinLow = Math.Min(valueMinLow, InputSeries[index].LowPrice);
					valueOpen = InputSeries[index].OpenPrice;
				}

				// A window whose highs and lows are all equal gives a zero denominator and a
				// non-finite ratio.
				valueRatio = (valueClose - valueOpen) / (valueMaxHigh - valueMinLow);
				time = InputSeries[i].TradeTime;
				RVISeries.Add(time, valueRatio);
			}

			// With CalculationPeriod 1 no signal is produced; otherwise the average resumes from
			// SignalSeries.Count and reads every RVI point appended so far.
			if (CalculationPeriod > 1)
			{
				switch (MAType)
				{
					case MovingAverageType.SimpleMovingAverage:
						MovingAverage.SimpleMovingAverage(RVISeries.ToIndicatorInputDataList(), CalculationPeriod, SignalSeries.Count + CalculationPeriod, RVISeries.Count, SignalSeries);
						break;
					case MovingAverageType.ExponentialMovingAverage:
						MovingAverage.ExponentialMovingAverage(RVISeries.ToIndicatorInputDataList(), CalculationPeriod, SignalSeries.Count + CalculationPeriod, RVISeries.Count, SignalSeries);
						break;
					case MovingAverageType.TimeSeriesMovingAverage:
						MovingAverage.TimeSeriesMovingAverage(RVISeries.ToIndicatorInputDataList(), CalculationPeriod, SignalSeries.Count + CalculationPeriod, RVISeries.Count, SignalSeries, CalculationSeries1);
						break;
					case MovingAverageType.TriangularMovingAverage:
						MovingAverage.TriangularMovingAverage(RVISeries.ToIndicatorInputDataList(), CalculationPeriod, SignalSeries.Count + CalculationPeriod, RVISeries.Count, CalculationSeries1, SignalSeries);
						break;
					case MovingAverageType.VariableMovingAverage:
						MovingAverage.VariableMovingAverage(RVISeries.ToIndicatorInputDataList(), CalculationPeriod, SignalSeries.Count + CalculationPeriod, RVISeries.Count, SignalSeries, CalculationSeries1);
						break;
					case MovingAverageType.VIDYAMovingAverage:
						MovingAverage.VIDYA(RVISeries.ToIndicatorInputDataList(), CalculationPeriod, SignalSeries.Count + CalculationPeriod, RVISeries.Count, R2Scale, SignalSeries, CalculationSeries1);
						break;
					case MovingAverageType.WellesWilderSmoothingMovingAverage:
						MovingAverage.WellesWilderSmoothingMovingAverage(RVISeries.ToIndicatorInputDataList(), CalculationPeriod, SignalSeries.Count + CalculationPeriod, RVISeries.Count, SignalSeries);
						break;
					case MovingAverageType.WeightedMovingAverage:
						MovingAverage.WeightedMovingAverage(RVISeries.ToIndicatorInputDataList(), CalculationPeriod, SignalSeries.Count + CalculationPeriod, RVISeries.Count, SignalSeries);
						break;
					default:
						break;
				}
			}
		}

		internal static void DemarkerOscillator(DemarkerOscillatorInfo CalculationInfo)
		{
			DemarkerOscillator(CalculationInfo.MainSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries, CalculationInfo.DeMaxSeries, CalculationInfo.DeMinSeries, CalculationInfo.DeMaxAverageSeries, CalculationInfo.DeMinAverageSeries);
		}

		/// <summary>
		/// Records each bar's rise in high (DeMax) and fall in low (DeMin), takes a simple average
		/// of CalculationPeriod for each, and reports DeMax / (DeMax + DeMin) for each averaged
		/// point. Values therefore run from 0 to 1; averages of 3 and 1 give 0.75.
		/// </summary>
		public static void DemarkerOscillator(IChartDataSeries InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, IIndicatorDataSeries OutptSeries, IIndicatorDataSeries DeMaxSeries, IIndicatorDataSeries DeMinSeries, IIndicatorDataSeries DeMaxAverageSeries, IIndicatorDataSeries DeMinAverageSeries)
		{
			DateTime time;
			double valueDeMax = 0.0;
			double valueDeMin = 0.0;

			// i is declared outside the loop so the output loop below can reuse it. Each bar is
			// compared with bar i - 1, so CalculationstartIndex must be at least 1.
			int i = CalculationstartIndex;
			for (; i < CalculationLimit; i++)
			{
				// DeMax is the rise in high over the previous bar, or 0 when the high did not
				// rise.
				if (InputSeries[i].HighPrice > InputSeries[i - 1].HighPrice)
				{
					valueDeMax = InputSeries[i].HighPrice - InputSeries[i - 1].HighPrice;
				}
				else
				{
					valueDeMax = 0.0;
				}

				// DeMin is the downward low move, or 0 when the low did not fall.
				if (InputSeries[i].LowPrice < InputSeries[i - 1].LowPrice)
				{
					valueDeMin = InputSeries[i - 1].LowPrice - InputSeries[i].LowPrice;
				}

				if (InputSeries[i - 1].LowPrice <= InputSeries[i].LowPrice)
				{
					valueDeMin = 0.0;
				}

				time = InputSeries[i].TradeTime;
				DeMaxSeries.Add(time, valueDeMax);
				DeMinSeries.Add(time, valueDeMin);
			}

			// Both averages resume after the points they already hold and cover every point
			// appended so far.
			MovingAverage.SimpleMovingAverage(DeMaxSeries.ToIndicatorInputDataList(), CalculationPeriod, DeMaxAverageSeries.Count + CalculationPeriod, DeMaxSeries.Count, DeMaxAverageSeries);
			MovingAverage.SimpleMovingAverage(DeMinSeries.ToIndicatorInputDataList(), CalculationPeriod, DeMinAverageSeries.Count + CalculationPeriod, DeMinSeries.Count, DeMinAverageSeries);

			for (i = OutptSeries.Count; i < DeMaxAverageSeries.Count; i++)
			{
				time = DeMaxAverageSeries[i].Time;
				// This ratio uses the averaged DeMax and DeMin values, indexed the same as
				// OutptSeries. A zero denominator yields NaN.
				double valueDM = DeMaxAverageSeries[i].Value / (DeMaxAverageSeries[i].Value + DeMinAverageSeries[i].Value);
				OutptSeries.Add(time, valueDM);
			}
		}

		/// <summary>
		/// Writes a smoothed moving average of the Gator input into outputSeries, then moves the
		/// timestamps in Gator forward by MAShift bars. It overwrites
		/// CalculationInfo.CalculationPeriod and CalcualtionRecordStartIndex, so the info object
		/// holds MAPeriod afterwards. SMA is passed by ref to SmoothedMovingAverage, so the value
		/// left there is visible to the caller and to the next call.
		/// </summary>
		public static void GatorOscillator(GatorOscillatorInfo CalculationInfo, IIndicatorDataSeries Gator, int MAPeriod, int MAShift, ref double SMA, IIndicatorDataSeries outputSeries)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.GatorInputSeries, CalculationInfo.CustomFunction);
			CalculationInfo.CalculationPeriod = MAPeriod;
			// With IsResultHavingValue set, the start resumes after the points Gator already
			// holds; otherwise it starts at MAPeriod.
			CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? (Gator.Count + CalculationInfo.CalculationPeriod) : MAPeriod;

			MovingAverage.SmoothedMovingAverage(CalculationInfo.GatorInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, ref SMA, outputSeries);

			// The first index is the start minus the period: Gator.Count when resuming, otherwise
			// 0. Point i takes the time of bar i + MAShift, so with MAShift 8 point 0 shows at bar
			// 8. The last MAShift points keep their own times, because i + MAShift would reach
			// Gator.Count.
			for (int i = CalculationInfo.CalcualtionRecordStartIndex - CalculationInfo.CalculationPeriod; i < Gator.Count && (i + MAShift) < Gator.Count; i++)
			{
				Gator[i].Time = CalculationInfo.MainSeries[i + MAShift].TradeTime;
			}
		}

		internal static void VerticalHorizontalFilter(VerticalHorizontalFilterInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.VerticalHorizontalFilterInputSeries, CalculationInfo.CustomFunction);
			VerticalHorizontalFilter(CalculationInfo.VerticalHorizontalFilterInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries);
		}

		/// <summary>
		/// For each bar, divides the high-low spread of the preceding values by the sum of their
		/// absolute changes, giving about 1 when price moved one way and near 0 when it churned.
		/// With period 3 and values 10, 12, 11, 14, the spread is 4 and the changes total 2 + 1 + 3
		/// = 6, giving about 0.667. Both loops stop at bar i - 1, so bar i is not part of its own
		/// value.
		/// </summary>
		public static void VerticalHorizontalFilter(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, IIndicatorDataSeries OutptSeries)
		{
			// The loop starts two bars past CalculationstartIndex. The oldest read is bar i -
			// CalculationPeriod - 1, so CalculationstartIndex + 2 must be at least
			// CalculationPeriod + 1.
			for (int i = CalculationstartIndex + 2; i < CalculationLimit; i++)
			{
				int forIndex = 0;
				int index = 0;
				// Both extremes are seeded with bar i - CalculationPeriod - 1, so the range covers the
				// same bars as the changes below. A value that sets a new minimum cannot also be a
				// new maximum, hence the else-if.
				double maxHigh = InputSeries[i - CalculationPeriod - 1].Value;
				double minLow = InputSeries[i - CalculationPeriod - 1].Value;

				for (forIndex = 1, index = i - CalculationPeriod; forIndex < CalculationPeriod + 1; forIndex++, index++)
				{
					if (InputSeries[index].Value < minLow)
					{
						minLow = InputSeries[index].Value;
					}
					else if (InputSeries[index].Value > maxHigh)
					{
						maxHigh = InputSeries[index].Value;
					}
				}

				double sumChange = 0.0;
				double diffChange = 0.0;

				for (forIndex = 1, index = i - CalculationPeriod; forIndex < CalculationPeriod + 1; forIndex++, index++)
				{
					diffChange = InputSeries[index].Value - InputSeries[index - 1].Value;

					if (diffChange < 0.0)
					{
						diffChange = -1.0 * diffChange;
					}

					sumChange = sumChange + diffChange;
				}

				// A window with no changes gives 0 / 0 here.
				diffChange = (maxHigh - minLow) / sumChange;

				if (diffChange < 0.0)
				{
					diffChange = -1.0 * diffChange;
				}

				var tradeTime = InputSeries[i].TradeTime;
				OutptSeries.Add(tradeTime, diffChange);
			}
		}

		internal static void PriceOscillator(PriceOscillatorInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.PriceOscillatorInputSeries, CalculationInfo.CustomFunction);
			// CalcualtionLongPeriod becomes the long period and CalculationPeriod the short one.
			PriceOscillator(CalculationInfo.MAType, CalculationInfo.PriceOscillatorInputSeries, CalculationInfo.CalcualtionLongPeriod, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.R2Scale, CalculationInfo.OutputSeries, CalculationInfo.LongMA, CalculationInfo.ShortMA, CalculationInfo.CalculationSeries);
		}

		/// <summary>
		/// Builds a long and a short moving average of the same type and reports the short one's
		/// percent distance from the long one for each short-average point. Both averages receive
		/// the same CalculationSeries, long first and then short.
		/// </summary>
		public static void PriceOscillator(MovingAverageType MAType, IndicatorInputSeries InputSeries, int CalculationLongPeriod, int CalculationShortPeriod, int CalculationstartIndex, int CalculationLimit, double R2Scale, IIndicatorDataSeries OutputSeries, IIndicatorDataSeries LongMA, IIndicatorDataSeries ShortMA, IIndicatorDataSeries CalculationSeries)
		{
			switch (MAType)
			{
				case MovingAverageType.SimpleMovingAverage:
					MovingAverage.SimpleMovingAverage(InputSeries, CalculationLongPeriod, LongMA.Count + CalculationLongPeriod, CalculationLimit, LongMA);
					MovingAverage.SimpleMovingAverage(InputSeries, CalculationShortPeriod, ShortMA.Count + CalculationShortPeriod, CalculationLimit, ShortMA);
					break;
				case MovingAverageType.ExponentialMovingAverage:
					MovingAverage.ExponentialMovingAverage(InputSeries, CalculationLongPeriod, LongMA.Count + CalculationLongPeriod, CalculationLimit, LongMA);
					MovingAverage.ExponentialMovingAverage(InputSeries, CalculationShortPeriod, ShortMA.Count + CalculationShortPeriod, CalculationLimit, ShortMA);
					break;
				case MovingAverageType.TimeSeriesMovingAverage:
					MovingAverage.TimeSeriesMovingAverage(InputSeries, CalculationLongPeriod, LongMA.Count + CalculationLongPeriod, CalculationLimit, LongMA, CalculationSeries);
					MovingAverage.TimeSeriesMovingAverage(InputSeries, CalculationShortPeriod, ShortMA.Count + CalculationShortPeriod, CalculationLimit, ShortMA, CalculationSeries);
					break;
				case MovingAverageType.TriangularMovingAverage:
					MovingAverage.TriangularMovingAverage(InputSeries, CalculationLongPeriod, LongMA.Count + CalculationLongPeriod, CalculationLimit, CalculationSeries, LongMA);
					MovingAverage.TriangularMovingAverage(InputSeries, CalculationShortPeriod, ShortMA.Count + CalculationShortPeriod, CalculationLimit, CalculationSeries, ShortMA);
					break;
				case MovingAverageType.VariableMovingAverage:
					MovingAverage.VariableMovingAverage(InputSeries, CalculationLongPeriod, LongMA.Count + CalculationLongPeriod, CalculationLimit, LongMA, CalculationSeries);
					MovingAverage.VariableMovingAverage(InputSeries, CalculationShortPeriod, ShortMA.Count + CalculationShortPeriod, CalculationLimit, ShortMA, CalculationSeries);
					break;
				case MovingAverageType.VIDYAMovingAverage:
					MovingAverage.VIDYA(InputSeries, CalculationLongPeriod, LongMA.Count + CalculationLongPeriod, CalculationLimit, R2Scale, LongMA, CalculationSeries);
					MovingAverage.VIDYA(InputSeries, CalculationShortPeriod, ShortMA.Count + CalculationShortPeriod, CalculationLimit, R2Scale, ShortMA, CalculationSeries);
					break;
				case MovingAverageType.WellesWilderSmoothingMovingAverage:
					MovingAverage.WellesWilderSmoothingMovingAverage(InputSeries, CalculationLongPeriod, LongMA.Count + CalculationLongPeriod, CalculationLimit, LongMA);
					MovingAverage.WellesWilderSmoothingMovingAverage(InputSeries, CalculationShortPeriod, ShortMA.Count + CalculationShortPeriod, CalculationLimit, ShortMA);
					break;
				case MovingAverageType.WeightedMovingAverage:
					MovingAverage.WeightedMovingAverage(InputSeries, CalculationLongPeriod, LongMA.Count + CalculationLongPeriod, CalculationLimit, LongMA);
					MovingAverage.WeightedMovingAverage(InputSeries, CalculationShortPeriod, ShortMA.Count + CalculationShortPeriod, CalculationLimit, ShortMA);
					break;
				default:
					break;
			}

			TASDK technicalAnalysisSDK = new TASDK();

			int maxPeriod = technicalAnalysisSDK.max<int>(CalculationLongPeriod, CalculationShortPeriod, 0) + 1;
			bool hasData = false;
			bool hasData2 = false;
			double valueSeries = 0.0;
			double shortMAValue = 0.0;
			double longMAValue = 0.0;

			// Output point i pairs with ShortMA[i]. A period-p average's point k belongs to bar k
			// + p - 1, so the long average for the same bar is LongMA[i + short - long]. With
			// periods 26 and 12, i = 20 reads LongMA[6], and both belong to bar 31. Points before
			// the long average exists are 0.
			for (int i = OutputSeries.Count; i < ShortMA.Count; i++)
			{
				DateTime tradeTime = ShortMA[i].Time;
				shortMAValue = ShortMA[i].Value;
				hasData = true;

				if (i + CalculationShortPeriod >= CalculationLongPeriod)
				{
					longMAValue = LongMA[i + CalculationShortPeriod - CalculationLongPeriod].Value;
					hasData2 = true;
				}

				if (hasData && hasData2)
				{
					// A short average of 102 over a long average of 100 gives 2; a long average of
					// 0 gives a non-finite value.
					valueSeries = ((shortMAValue - longMAValue) / longMAValue) * 100;
				}
				else
				{
					valueSeries = 0.0;
				}

				OutputSeries.Add(tradeTime, valueSeries);
			}
		}

		internal static void StochasticOscillator(StochasticOscillatorInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.StochasticOscillatorInputSeries, CalculationInfo.CustomFunction);
			// CalculationPeriod becomes KPeriods, CalcualtionLongPeriod the slowing period and
			// CalcualtionSignalPeriod DPeriods, with R2Scale fixed at 0.65.
			StochasticOscillator(CalculationInfo.MAType, CalculationInfo.MainSeries, CalculationInfo.StochasticOscillatorInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionLongPeriod, CalculationInfo.CalcualtionSignalPeriod, CalculationInfo.CalculationLimitCount, 0.65, CalculationInfo.KSeries, CalculationInfo.KSlowingSeries, CalculationInfo.DSeries, CalculationInfo.CalculationSeries1, CalculationInfo.CalculationSeries2);
		}

		/// <summary>
		/// Computes raw %K from the high-low range of KPeriods bars, smooths it into kslowingSeries
		/// when KSlowingPeriods exceeds 1, and averages kslowingSeries into DSeries. The D average
		/// reads kslowingSeries whether or not the slowing branch ran. CalculationSeries1 serves
		/// the slowing average and CalculationSeries2 the D average.
		/// </summary>
		public static void StochasticOscillator(MovingAverageType MAType, IChartDataSeries InputSeries1, IndicatorInputSeries InputSeries2, int KPeriods, int KSlowingPeriods, int DPeriods, int CalculationLimit, double R2Scale, IIndicatorDataSeries KSeries, IIndicatorDataSeries kslowingSeries, IIndicatorDataSeries DSeries, IIndicatorDataSeries CalculationSeries1, IIndicatorDataSeries CalculationSeries2)
		{
			// %K resumes from KSeries.Count + KPeriods + 2, so point k belongs to bar k + KPeriods
			// + 2.
			for (int i = KSeries.Count + KPeriods + 2; i < CalculationLimit; i++)
			{
				double valueMaxHigh = InputSeries1[i - KPeriods + 1].HighPrice;
				double valueMinLow = InputSeries1[i - KPeriods + 1].LowPrice;
				int forIndex = 0;
				int index = 0;

				index = 0;
				// The range covers the KPeriods bars that end with bar i, so the close of bar i
				// lies within it.
				forIndex = i - KPeriods + 1;

				while (index < KPeriods)
				{
					if (InputSeries1[forIndex].HighPrice > valueMaxHigh)
					{
						valueMaxHigh = InputSeries1[forIndex].HighPrice;
					}

					if (InputSeries1[forIndex].LowPrice < valueMinLow)
					{
						valueMinLow = InputSeries1[forIndex].LowPrice;
					}

					index++;
					forIndex++;
				}

				// High 110, low 90 and value 105 give (105 - 90) / 20 * 100 = 75. The value comes
				// from the info's input series while the range comes from the bars, and a flat
				// range divides by zero.
				double valueK = ((InputSeries2[i].Value - valueMinLow) / (valueMaxHigh - valueMinLow)) * 100.0;
				DateTime tradeTime = InputSeries2[i].TradeTime;

				KSeries.Add(tradeTime, valueK);
			}

			if (KSlowingPeriods > 1)
			{
				switch (MAType)
				{
					case MovingAverageType.SimpleMovingAverage:
						MovingAverage.SimpleMovingAverage(KSeries.ToIndicatorInputDataList(), KSlowingPeriods, kslowingSeries.Count + KSlowingPeriods, KSeries.Count, kslowingSeries);
						break;
					case MovingAverageType.ExponentialMovingAverage:
						MovingAverage.ExponentialMovingAverage(KSeries.ToIndicatorInputDataList(), KSlowingPeriods, kslowingSeries.Count + KSlowingPeriods, KSeries.Count, kslowingSeries);
						break;
					case MovingAverageType.TimeSeriesMovingAverage:
						MovingAverage.TimeSeriesMovingAverage(KSeries.ToIndicatorInputDataList(), KSlowingPeriods, kslowingSeries.Count + KSlowingPeriods, KSeries.Count, kslowingSeries, CalculationSeries1);
						break;
					case MovingAverageType.TriangularMovingAverage:
						MovingAverage.TriangularMovingAverage(KSeries.ToIndicatorInputDataList(), KSlowingPeriods, kslowingSeries.Count + KSlowingPeriods, KSeries.Count, CalculationSeries1, kslowingSeries);
						break;
					case MovingAverageType.VariableMovingAverage:
						MovingAverage.VariableMovingAverage(KSeries.ToIndicatorInputDataList(), KSlowingPeriods, kslowingSeries.Count + KSlowingPeriods, KSeries.Count, kslowingSeries, CalculationSeries1);
						break;
					case MovingAverageType.VIDYAMovingAverage:
						MovingAverage.VIDYA(KSeries.ToIndicatorInputDataList(), KSlowingPeriods, kslowingSeries.Count + KSlowingPeriods, KSeries.Count, R2Scale, kslowingSeries, CalculationSeries1);
						break;
					case MovingAverageType.WellesWilderSmoothingMovingAverage:
						MovingAverage.WellesWilderSmoothingMovingAverage(KSeries.ToIndicatorInputDataList(), KSlowingPeriods, kslowingSeries.Count + KSlowingPeriods, KSeries.Count, kslowingSeries);
						break;
					case MovingAverageType.WeightedMovingAverage:
						MovingAverage.WeightedMovingAverage(KSeries.ToIndicatorInputDataList(), KSlowingPeriods, kslowingSeries.Count + KSlowingPeriods, KSeries.Count, kslowingSeries);
						break;
					default:
						break;
				}
			}

			switch (MAType)
			{
				case MovingAverageType.SimpleMovingAverage:
					MovingAverage.SimpleMovingAverage(kslowingSeries.ToIndicatorInputDataList(), DPeriods, DSeries.Count + DPeriods, kslowingSeries.Count, DSeries);
					break;
				case MovingAverageType.ExponentialMovingAverage:
					MovingAverage.ExponentialMovingAverage(kslowingSeries.ToIndicatorInputDataList(), DPeriods, DSeries.Count + DPeriods, kslowingSeries.Count, DSeries);
					break;
				case MovingAverageType.TimeSeriesMovingAverage:
					MovingAverage.TimeSeriesMovingAverage(kslowingSeries.ToIndicatorInputDataList(), DPeriods, DSeries.Count + DPeriods, kslowingSeries.Count, DSeries, CalculationSeries2);
					break;
				case MovingAverageType.TriangularMovingAverage:
					MovingAverage.TriangularMovingAverage(kslowingSeries.ToIndicatorInputDataList(), DPeriods, DSeries.Count + DPeriods, kslowingSeries.Count, CalculationSeries2, DSeries);
					break;
				case MovingAverageType.VariableMovingAverage:
					MovingAverage.VariableMovingAverage(kslowingSeries.ToIndicatorInputDataList(), DPeriods, DSeries.Count + DPeriods, kslowingSeries.Count, DSeries, CalculationSeries2);
					break;
				case MovingAverageType.VIDYAMovingAverage:
					MovingAverage.VIDYA(kslowingSeries.ToIndicatorInputDataList(), DPeriods, DSeries.Count + DPeriods, kslowingSeries.Count, R2Scale, DSeries, CalculationSeries2);
					break;
				case MovingAverageType.WellesWilderSmoothingMovingAverage:
					MovingAverage.WellesWilderSmoothingMovingAverage(kslowingSeries.ToIndicatorInputDataList(), DPeriods, DSeries.Count + DPeriods, kslowingSeries.Count, DSeries);
					break;
				case MovingAverageType.WeightedMovingAverage:
					MovingAverage.WeightedMovingAverage(kslowingSeries.ToIndicatorInputDataList(), DPeriods, DSeries.Count + DPeriods, kslowingSeries.Count, DSeries);
					break;
				default:
					break;
			}
		}

		internal static void UltimateOscillator(UltimateOscillatorInfo CalculationInfo)
		{
			UltimateOscillator(CalculationInfo.MainSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionLongPeriod, CalculationInfo.CalcualtionSignalPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries);
		}

		/// <summary>
		/// Blends buying pressure against true range over three lookbacks, weighted 4 for Cycle1, 2
		/// for Cycle2 and 1 for Cycle3, then divides by 7 and scales to 100. Ratios of 0.6, 0.5 and
		/// 0.4 give (2.4 + 1.0 + 0.4) / 7 * 100 = 54.29. The wrapper passes CalculationPeriod,
		/// CalcualtionLongPeriod and CalcualtionSignalPeriod as the three cycles.
		/// </summary>
		public static void UltimateOscillator(IChartDataSeries InputSeries, int Cycle1, int Cycle2, int Cycle3, int CalculationstartIndex, int CalculationLimit, IIndicatorDataSeries OutputSeries)
		{
			int maxCycle = Cycle1;

			if (Cycle2 > maxCycle)
			{
				maxCycle = Cycle2;
			}

			if (Cycle3 > maxCycle)
			{
				maxCycle = Cycle3;
			}

			// The first bar is the longest cycle plus 2, past the points already output; the loops
			// read back as far as bar i - maxCycle - 1.
			maxCycle = OutputSeries.Count + maxCycle + 2;

			for (int i = maxCycle; i < CalculationLimit; i++)
			{
				double sumClose1 = 0.0;
				double sumClose2 = 0.0;
				double sumClose3 = 0.0;
				double upClose = 0.0;
				double downClose = 0.0;
				double valueUL = 0.0;

				int index = 1;
				int forIndex = i - Cycle1;

				// Covers bars i - Cycle1 through i - 1; bar i itself is not included.
				for (; index < Cycle1 + 1; index++, forIndex++)
				{
					// Buying pressure is the close minus the lower of this low and the previous
					// close. True range is the largest of high - low, high - previous close and
					// previous close - low. The same steps repeat for the other two cycles.
					double valueMinPrice = InputSeries[forIndex].LowPrice < InputSeries[forIndex - 1].ClosePrice ? InputSeries[forIndex].LowPrice : InputSeries[forIndex - 1].ClosePrice;
					double valueClose = InputSeries[forIndex].ClosePrice - valueMinPrice;
					double valueMaxPrice = InputSeries[forIndex].HighPrice - InputSeries[forIndex].LowPrice;

					if (valueMaxPrice < (InputSeries[forIndex].HighPrice - InputSeries[forIndex - 1].ClosePrice))
					{
						valueMaxPrice = InputSeries[forIndex].HighPrice - InputSeries[forIndex - 1].ClosePrice;
					}

					if (valueMaxPrice < (InputSeries[forIndex - 1].ClosePrice - InputSeries[forIndex].LowPrice))
					{
						valueMaxPrice = InputSeries[forIndex - 1].ClosePrice - InputSeries[forIndex].LowPrice;
					}

					// upClose, downClose and valueUL all hold true-range sums, for Cycle1, Cycle2
					// and Cycle3 respectively.
					sumClose1 = sumClose1 + valueClose;
					upClose = upClose + valueMaxPrice;
				}

				index = 1;
				forIndex = i - Cycle2;

				for (; index < Cycle2 + 1; index++, forIndex++)
				{
					double valueMinPrice = InputSeries[forIndex].LowPrice < InputSeries[forIndex - 1].ClosePrice ? InputSeries[forIndex].LowPrice : InputSeries[forIndex - 1].ClosePrice;
					double valueClose = InputSeries[forIndex].ClosePrice - valueMinPrice;
					double valueMaxPrice = InputSeries[forIndex].HighPrice - InputSeries[forIndex].LowPrice;

					if (valueMaxPrice < (InputSeries[forIndex].HighPrice - InputSeries[forIndex - 1].ClosePrice))
					{
						valueMaxPrice = InputSeries[forIndex].HighPrice - InputSeries[forIndex - 1].ClosePrice;
					}

					if (valueMaxPrice < (InputSeries[forIndex - 1].ClosePrice - InputSeries[forIndex].LowPrice))
					{
						valueMaxPrice = InputSeries[forIndex - 1].ClosePrice - InputSeries[forIndex].LowPrice;
					}

					sumClose2 = sumClose2 + valueClose;
					downClose = downClose + valueMaxPrice;
				}

				index = 1;
				forIndex = i - Cycle3;

				for (; index < Cycle3 + 1; index++, forIndex++)
				{
					double valueMinPrice = InputSeries[forIndex].LowPrice < InputSeries[forIndex - 1].ClosePrice ? InputSeries[forIndex].LowPrice : InputSeries[forIndex - 1].ClosePrice;
					double valueClose = InputSeries[forIndex].ClosePrice - valueMinPrice;
					double valueMaxPrice = InputSeries[forIndex].HighPrice - InputSeries[forIndex].LowPrice;

					if (valueMaxPrice < (InputSeries[forIndex].HighPrice - InputSeries[forIndex - 1].ClosePrice))
					{
						valueMaxPrice = InputSeries[forIndex].HighPrice - InputSeries[forIndex - 1].ClosePrice;
					}

					if (valueMaxPrice < (InputSeries[forIndex - 1].ClosePrice - InputSeries[forIndex].LowPrice))
					{
						valueMaxPrice = InputSeries[forIndex - 1].ClosePrice - InputSeries[forIndex].LowPrice;
					}

					sumClose3 = sumClose3 + valueClose;
					valueUL = valueUL + valueMaxPrice;
				}

				double valueULC = ((((4.0 * (sumClose1 / upClose)) + (2.0 * (sumClose2 / downClose)) + (sumClose3 / valueUL)) / 7.0)) * 100.0;
				DateTime tradeTime = InputSeries[i].TradeTime;
				OutputSeries.Add(tradeTime, valueULC);
			}
		}

		internal static void Ichimoku(IchimokukinkoHyoInfo CalculationInfo)
		{
			// CalculationPeriod, CalcualtionLongPeriod and CalcualtionSignalPeriod become the
			// TenkanSen, KijunSen and span B periods.
			Ichimoku(CalculationInfo.MainSeries, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionLongPeriod, CalculationInfo.CalcualtionSignalPeriod, CalculationInfo.ConvLineSeries, CalculationInfo.BaseLineSeries, CalculationInfo.LendingSpanASeries, CalculationInfo.LendingSpanBSeries, CalculationInfo.LaggingSpanSeries);
		}

		/// <summary>
		/// Builds the conversion and base lines as midpoints of recent highs and lows, and the
		/// lagging span as each close stamped KijunSenPeriod bars earlier. The two leading spans
		/// are projected KijunSenPeriod bars ahead. The first loop stops at CalculationLimit, while
		/// the span loops run to InputSeries.Count.
		/// </summary>
		public static void Ichimoku(IChartDataSeries InputSeries, int CalculationstartIndex, int CalculationLimit, int TenkanSenPeriod, int KijunSenPeriod, int SpanBPeriod, IIndicatorDataSeries ConvLineSeries, IIndicatorDataSeries BaseLineSeries, IIndicatorDataSeries LendingSpanASeries, IIndicatorDataSeries LendingSpanBSeries, IIndicatorDataSeries LaggingSpanSeries)
		{
			int minPeriod = Math.Min(TenkanSenPeriod, Math.Min(KijunSenPeriod, SpanBPeriod));
			double theHighestHigh = double.MinValue;
			double theLowestLow = double.MaxValue;
			DateTime time;

			// Resumes from ConvLineSeries.Count plus the smallest period. Conversion point k
			// belongs to bar k + TenkanSenPeriod and base point k to bar k + KijunSenPeriod, which
			// the span A indices below rely on.
			for (int i = ConvLineSeries.Count + minPeriod; i < CalculationLimit; i++)
			{
				theHighestHigh = InputSeries[i].HighPrice;
				theLowestLow = InputSeries[i].LowPrice;
				time = InputSeries[i].TradeTime;

				if (i >= TenkanSenPeriod)
				{
					// The window is bar i plus the TenkanSenPeriod bars before it, TenkanSenPeriod
					// + 1 bars in all.
					for (int j = i - (TenkanSenPeriod); j < i; j++)
					{
						theHighestHigh = Math.Max(theHighestHigh, InputSeries[j].HighPrice);
						theLowestLow = Math.Min(theLowestLow, InputSeries[j].LowPrice);
					}

					ConvLineSeries.Add(time, ((theHighestHigh + theLowestLow) / 2.0));
				}

				if (i >= KijunSenPeriod)
				{
					double valueCloseM = InputSeries[i].ClosePrice;
					// The lagging span takes this bar's close with the time of bar i -
					// KijunSenPeriod, shifting the close back in time.
					DateTime valueDateTimeM = InputSeries[i - (KijunSenPeriod)].TradeTime;
					time = InputSeries[i].TradeTime;
					// Re-seeded from bar i because the conversion-line loop above has already
					// widened the extremes.
					theHighestHigh = InputSeries[i].HighPrice;
					theLowestLow = InputSeries[i].LowPrice;

					for (int j = i - (KijunSenPeriod); j < i; j++)
					{
						theHighestHigh = Math.Max(theHighestHigh, InputSeries[j].HighPrice);
						theLowestLow = Math.Min(theLowestLow, InputSeries[j].LowPrice);
					}

					BaseLineSeries.Add(time, ((theHighestHigh + theLowestLow) / 2.0));
					LaggingSpanSeries.Add(valueDateTimeM, valueCloseM);
				}
			}

			// Span A resumes at 2 * KijunSenPeriod past its own Count, the first bar whose shifted
			// base line exists.
			for (int i = LendingSpanASeries.Count + (2 * KijunSenPeriod); i < InputSeries.Count; i++)
			{
				DateTime dateTime = InputSeries[i].TradeTime;
				// The conversion and base line series are indexed relative to their own first
				// points. Span A at bar i averages both lines at bar i - KijunSenPeriod: the
				// conversion line at i - KijunSenPeriod - TenkanSenPeriod and the base line at
				// i - 2 * KijunSenPeriod.
				double valueLsA = (ConvLineSeries[i - KijunSenPeriod - TenkanSenPeriod].Value + BaseLineSeries[i - (2 * KijunSenPeriod)].Value) / 2.0;
				LendingSpanASeries.Add(dateTime, valueLsA);
			}

			int index = LendingSpanBSeries.Count + SpanBPeriod + KijunSenPeriod;

			for (int i = index; i < InputSeries.Count; i++)
			{
				DateTime time2 = InputSeries[i].TradeTime;
				// Span B at bar i is the midpoint of bars i - KijunSenPeriod - SpanBPeriod through
				// i - KijunSenPeriod, so it shows a range that ended KijunSenPeriod bars earlier.
				// Its first window starts at the bar equal to the span's own Count.
				theHighestHigh = InputSeries[i - KijunSenPeriod].HighPrice;
				theLowestLow = InputSeries[i - KijunSenPeriod].LowPrice;

				for (int j = i - KijunSenPeriod - SpanBPeriod; j < i - KijunSenPeriod; j++)
				{
					theHighestHigh = Math.Max(theHighestHigh, InputSeries[j].HighPrice);
					theLowestLow = Math.Min(theLowestLow, InputSeries[j].LowPrice);
				}

				LendingSpanBSeries.Add(time2, ((theHighestHigh + theLowestLow) / 2.0));
			}
		}

		internal static void AwesomeOscillator(AwesomeOscillatorInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.AwesomeOscillatorInputSeries, CalculationInfo.CustomFunction);
			// Medians are taken from MainSeries; the info's input series supplies only the output
			// timestamps.
			AwesomeOscillator(CalculationInfo.MainSeries, CalculationInfo.AwesomeOscillatorInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionLongPeriod, CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries, CalculationInfo.MedianSeries, CalculationInfo.SMASeries1, CalculationInfo.SMASeries2);
		}

		/// <summary>
		/// Takes the median of each bar, averages the medians over ShortPeriod into SlowSMA and
		/// over LongPeriod into FastSMA, and reports the ShortPeriod average minus the LongPeriod
		/// average for each bar.
		/// </summary>
		public static void AwesomeOscillator(IChartDataSeries MedianInputSeries, IndicatorInputSeries InputSeries, int ShortPeriod, int LongPeriod, int CalculationLimit, IIndicatorDataSeries AwesomeSeries, IIndicatorDataSeries MedianSeries, IIndicatorDataSeries SlowSMA, IIndicatorDataSeries FastSMA)
		{
			Others.Median(MedianInputSeries, MedianSeries.Count, CalculationLimit, MedianSeries);

			MovingAverage.SimpleMovingAverage(MedianSeries.ToIndicatorInputDataList(), ShortPeriod, SlowSMA.Count + ShortPeriod, MedianSeries.Count, SlowSMA);
			MovingAverage.SimpleMovingAverage(MedianSeries.ToIndicatorInputDataList(), LongPeriod, FastSMA.Count + LongPeriod, MedianSeries.Count, FastSMA);

			// Awesome point k belongs to bar k + ShortPeriod - 1, matching SlowSMA point k. With
			// ShortPeriod 5 and LongPeriod 34, bar 40 reads SlowSMA[36] and FastSMA[7]. Bars
			// before the long average exists get 0.
			for (int i = AwesomeSeries.Count + (ShortPeriod - 1); i < CalculationLimit; i++)
			{
				bool hasDataShort = false;
				bool hasDataLong = false;
				double valueSMAShort = 0.0;
				double valueSMALong = 0.0;
				double valueAwesome = 0.0;
				DateTime time = InputSeries[i].TradeTime;

				if (i >= ShortPeriod - 1)
				{
					valueSMAShort = SlowSMA[i - (ShortPeriod - 1)].Value;
					hasDataShort = true;

					if (i >= LongPeriod - 1)
					{
						valueSMALong = FastSMA[i - (LongPeriod - 1)].Value;
						hasDataLong = true;
					}

					if (hasDataShort && hasDataLong)
					{
						valueAwesome = valueSMAShort - valueSMALong;
					}
					else
					{
						valueAwesome = 0.0;
					}

					AwesomeSeries.Add(time, valueAwesome);
				}
			}
		}

		internal static void AcceleratorOscillator(AcceleratorOscillatorInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.AcceleratorOscillatorInputSeries, CalculationInfo.CustomFunction);
			AcceleratorOscillator(CalculationInfo.MainSeries, CalculationInfo.AcceleratorOscillatorInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionLongPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries, CalculationInfo.AwesomeSMASeries, CalculationInfo.AwesomeSeries, CalculationInfo.MedianSeries, CalculationInfo.SMASeries1, CalculationInfo.SMASeries2);
		}

		/// <summary>
		/// Runs AwesomeOscillator first, averages its output over ShortPeriod, and reports each
		/// Awesome value minus that average. AwesomeSMASeries point k belongs to Awesome point k +
		/// ShortPeriod - 1; Awesome points with no average yet give 0.
		/// </summary>
		public static void AcceleratorOscillator(IChartDataSeries AwesomeOscillatorInputSeries, IndicatorInputSeries InputSeries, int ShortPeriod, int LongPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries AcceleratorSeries, IIndicatorDataSeries AwesomeSMASeries, IIndicatorDataSeries AwesomeSeries, IIndicatorDataSeries MedianSeries, IIndicatorDataSeries SlowSMA, IIndicatorDataSeries FastSMA)
		{
			AwesomeOscillator(AwesomeOscillatorInputSeries, InputSeries, ShortPeriod, LongPeriod, CalculationLimit, AwesomeSeries, MedianSeries, SlowSMA, FastSMA);

			MovingAverage.SimpleMovingAverage(AwesomeSeries.ToIndicatorInputDataList(), ShortPeriod, AwesomeSMASeries.Count + ShortPeriod, AwesomeSeries.Count, AwesomeSMASeries);

			for (int i = AcceleratorSeries.Count; i < AwesomeSeries.Count; i++)
			{
				bool hasData = false;
				DateTime time = AwesomeSeries[i].Time;
				double valueAwesome = 0.0;
				double valueSignal = 0.0;
				double valueAccelerator = 0.0;

				valueAwesome = AwesomeSeries[i].Value;

				// With ShortPeriod 5, Awesome point 10 reads AwesomeSMASeries[6].
				if (i >= ShortPeriod - 1)
				{
					valueSignal = AwesomeSMASeries[i - (ShortPeriod - 1)].Value;
					hasData = true;
				}

				if (hasData)
				{
					valueAccelerator = valueAwesome - valueSignal;
				}
				else
				{
					valueAccelerator = 0.0;
				}

				AcceleratorSeries.Add(time, valueAccelerator);
			}
		}

		internal static void TMACD(TMACDInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.TMACDInputSeries, CalculationInfo.CustomFunction);
			// CalculationPeriod is the first triangular period and CalcualtionLongPeriod the
			// second; the output is first minus second.
			TMACD(CalculationInfo.TMACDInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionLongPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries, CalculationInfo.TMA1Series, CalculationInfo.TMA2Series, CalculationInfo.SMA1Series, CalculationInfo.SMA2Series);
		}

		/// <summary>
		/// Builds two triangular averages, each with an SMA series as its intermediate, and appends
		/// their difference for every bar from TMACDSeries.Count up to CalculationLimit.
		/// </summary>
		public static void TMACD(IndicatorInputSeries InputSeries, int CalculationPeriod1, int CalculationPeriod2, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries TMACDSeries, IIndicatorDataSeries TMA1Series, IIndicatorDataSeries TMA2Series, IIndicatorDataSeries SMA1Series, IIndicatorDataSeries SMA2Series)
		{
			MovingAverage.TriangularMovingAverage(InputSeries, CalculationPeriod1, SMA1Series.Count + CalculationPeriod1, CalculationLimit, SMA1Series, TMA1Series);
			MovingAverage.TriangularMovingAverage(InputSeries, CalculationPeriod2, SMA2Series.Count + CalculationPeriod2, CalculationLimit, SMA2Series, TMA2Series);

			for (int i = TMACDSeries.Count; i < CalculationLimit; i++)
			{
				DateTime tradeTime = InputSeries[i].TradeTime;
				double valueTMA1 = 0.0;
				double valueTMA2 = 0.0;

				// TMA[k] belongs to bar k + 2 * (period - 1). A missing average contributes 0, so
				// early points equal just one average or 0.
				if (i >= 2 * (CalculationPeriod1 - 1) && i - 2 * (CalculationPeriod1 - 1) < TMA1Series.Count)
				{
					// With CalculationPeriod1 5, bar 20 reads TMA1Series[20 - 8] = TMA1Series[12].
					valueTMA1 = TMA1Series[i - 2 * (CalculationPeriod1 - 1)].Value;
				}

				if (i >= 2 * (CalculationPeriod2 - 1) && i - 2 * (CalculationPeriod2 - 1) < TMA2Series.Count)
				{
					valueTMA2 = TMA2Series[i - 2 * (CalculationPeriod2 - 1)].Value;
				}

				double valueTMACD = valueTMA1 - valueTMA2;
				TMACDSeries.Add(tradeTime, valueTMACD);
			}
		}

		internal static void StochasticSlowOscillator(StochasticSlowOscillatorInfo CalculationInfo)
		{
			StochasticSlowOscillator(CalculationInfo.MainSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries);
		}

		/// <summary>
		/// Places the close of bar i within the high-low range of the CalculationPeriod bars ending
		/// at bar i, on a 0 to 100 scale. The loop resumes from SSDSeries.Count +
		/// CalculationPeriod, so point k belongs to bar k + CalculationPeriod.
		/// </summary>
		public static void StochasticSlowOscillator(IChartDataSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries SSDSeries)
		{
			for (int i = SSDSeries.Count + CalculationPeriod; i < CalculationLimit; i++)
			{
				double valueMaxHigh = InputSeries[i].HighPrice;
				double valueMinLow = InputSeries[i].LowPrice;
				int forIndex = 0;
				int index = 0;

				index = 0;
				forIndex = i;

				while (index < CalculationPeriod)
				{
					valueMaxHigh = Math.Max(valueMaxHigh, InputSeries[forIndex].HighPrice);
					valueMinLow = Math.Min(valueMinLow, InputSeries[forIndex].LowPrice);
					index++;
					forIndex--;
				}

				// High 50, low 40 and close 48 give 80; a flat range divides by zero.
				double valueSSD = ((InputSeries[i].ClosePrice) - valueMinLow) / (valueMaxHigh - valueMinLow) * 100.0;
				DateTime tradeTime = InputSeries[i].TradeTime;

				SSDSeries.Add(tradeTime, valueSSD);
			}
		}

		internal static void McGinelyDynamic(McGinelyDynamicInfo CalculationInfo)
		{
			CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.McGinelyDynamicInputSeries, CalculationInfo.CustomFunction);
			McGinelyDynamic(CalculationInfo.MainSeries, CalculationInfo.McGinelyDynamicInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.PriceQueue, CalculationInfo.OutputSeries);
		}

		/// <summary>
		/// Each point moves from the previous one toward the current value by (value - previous) /
		/// (N * (value / previous)^4). The step is smaller when the value is above the previous
		/// point and larger when it is below. The previous point is read back from DynamicSeries,
		/// so the state between bars and calls lives in that series.
		/// </summary>
		public static void McGinelyDynamic(IChartDataSeries InputSeries1, IndicatorInputSeries InputSeries2, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, Queue<double> PriceQueue, IIndicatorDataSeries DynamicSeries)
		{
			double valueECCS = 0.0;
			double valuationCalculationM = 0.0;
			// CalculationPeriod / 2 is integer division done before the conversion, so a period of
			// 15 gives N = 7.0, and a period of 1 gives 0, which makes the step divide by zero.
			double valuationCalculationN = CalculationPeriod / 2;

			for (int i = CalculationStartIndex; i < CalculationLimit; i++)
			{
				var valueDateTime = InputSeries1[i].TradeTime;

				if (DynamicSeries.Count == 0)
				{
					// The first point of an empty series is the bar's close, not the input-series
					// value used afterwards.
					valuationCalculationM = InputSeries1[i].ClosePrice;
					DynamicSeries.Add(valueDateTime, valuationCalculationM);
				}
				else
				{
					valueECCS = InputSeries2[i].Value;
					valuationCalculationM = DynamicSeries[DynamicSeries.Count - 1].Value;

					// With previous 100, value 110 and N 5: 1.1^4 = 1.4641, so the step is 10 /
					// 7.3205 = 1.366 and the point is about 101.37.
					double dynamicValue = valuationCalculationM + (valueECCS - valuationCalculationM) / (valuationCalculationN * Math.Pow(valueECCS / valuationCalculationM, 4.0));

					DynamicSeries.Add(valueDateTime, dynamicValue);
				}
			}
		}

        internal static void RLW(RLWInfo CalculationInfo)
        {
            RLW(CalculationInfo.MainSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.OutputSeries);
        }

        /// <summary>
        /// Same scale as WilliamsPercentageRange, from -100 at the lowest low to 0 at the highest
        /// high, but with no zero-range check, so a window at one price level gives 0 / 0.
        /// </summary>
        public static void RLW(IChartDataSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, IIndicatorDataSeries RLWSeries)
        {
            // The window is bars i - CalculationPeriod + 1 through i, and the loop starts one bar
            // before CalculationStartIndex, so CalculationStartIndex must be at least
            // CalculationPeriod.
            for (int i = CalculationStartIndex - 1; i < CalculationLimit; i++)
            {
                double theHighestHigh = InputSeries[i].HighPrice;
                double theLowestLow = InputSeries[i].LowPrice;
                int index = 0;
                int forIndex = 0;

                for (index = 0, forIndex = i; index < CalculationPeriod; index++, forIndex--)
                {
                    theHighestHigh = Math.Max(theHighestHigh, InputSeries[forIndex].HighPrice);
                    theLowestLow = Math.Min(theLowestLow, InputSeries[forIndex].LowPrice);
                }

                double rangePoints = theHighestHigh - InputSeries[i].ClosePrice;
                double rangeDifference = theHighestHigh - theLowestLow;
                double valueRLW = (rangePoints / rangeDifference) * (-100.0);
                var time = InputSeries[i].TradeTime;

                RLWSeries.Add(time, valueRLW);
            }
        }
	}
}
