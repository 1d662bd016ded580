/*
 * Fits a least-squares line to each window of calculationPeriod consecutive input values, with x
 * running from 1 to the period. For each window it writes the slope, the intercept, the line's
 * value at the last bar and R-squared into whichever output series are given. Each point is
 * stamped with the trade time of the window's last bar.
 */
using System.Collections.Generic;
using MelnoNor.Trading.Indicators;
using MelnoNor.Algo.API;


namespace MelnoNor.Trading.FinancialCalculators
{
    public class LinearRegression : IndicatorDataInfo
    {

        /// <summary>
        /// InputSeries must hold bars from the first window's start through calculationLimit - 1. A
        /// null output series is simply skipped.
        /// </summary>
        public static void Regression(IndicatorInputSeries InputSeries,
            int calculationPeriod,
            int CalculationIndex,
            int calculationLimit,
            IIndicatorDataSeries SlopeSeries,
            IIndicatorDataSeries InterceptSeries,
            IIndicatorDataSeries ForecastSeries,
            IIndicatorDataSeries RsquaredSeries
         )
        {

            double RValue;
            List<double> values = new List<double>();
            // Declared outside the loop, so a bar whose R-squared can't be computed repeats the
            // previous bar's value, or 0 for the first bar.
            RValue = 0;

            // Shift runs from CalculationIndex - 1, or from the first bar with a full window if that
            // is later, to calculationLimit - 1.
            for (int Shift = System.Math.Max(CalculationIndex, calculationPeriod) - 1; Shift < calculationLimit; Shift++)
            {
                int x;
                int i;

                x = calculationPeriod;

                values.AddRange(new double[x + 1]);


                double sum_x = 0;
                double sum_y = 0;
                double sum_xsqr = 0;
                double sum_ysqr = 0;
                double sum_xy = 0;

                int j = 0;
                int Pos = 0;



                j = 1;
                // Pos starts at the window's first bar, so values[1..period] hold the window
                // oldest first and index 0 is left unused.
                Pos = Shift - calculationPeriod + 1;

                while (j < (calculationPeriod + 1))
                {
                    values[j] = InputSeries[Pos].Value;

                    j++;
                    Pos++;
                }


                for (i = 1; i < x + 1; i++)
                {
                    sum_x += i;
                    sum_y += values[i];
                    sum_xsqr += i * i;
                    sum_ysqr += values[i] * values[i];
                    sum_xy += values[i] * i;
                }


                i = x;
                // For period 3 and values 1, 2, 3, the sums are x 6, y 6, x² 14 and xy 14. That
                // gives Num1 2, Denom1 2, Slope 1, Intercept 0, forecast 3 and R² 4 / (2 * 2) = 1.
                double Num1 = sum_xy - sum_x * sum_y / i;
                double Denom1 = sum_xsqr - sum_x * sum_x / i;
                double Denom2 = sum_ysqr - sum_y * sum_y / i;
                // With a period of 1, Num1 and Denom1 are both 0, so Slope is NaN.
                double Slope = Num1 / Denom1;
                // The intercept is mean(y) - Slope * mean(x), the mean of x = 1..period being
                // (period + 1) / 2, so the forecast is the line's value at the last bar.
                double Intercept = 1.0 / i * sum_y - (i + 1) / 2.0 * Slope;
                double Forcast = i * Slope + Intercept;

                // Division is skipped when the window is flat (Denom2 is 0) or Num1 is 0, leaving
                // RValue unchanged.
                if ((Num1 * Num1) != 0.0 && (Denom1 * Denom2) != 0.0)
                {

                    RValue = (Num1 * Num1) / (Denom1 * Denom2);
                }

                if (Shift >= calculationPeriod - 1)
                {
                    // The output is keyed to the window's last bar, not to its first.
                    var ObdDateTime = InputSeries[Shift].TradeTime;

                    if (SlopeSeries != null)
                        SlopeSeries.Add(ObdDateTime, Slope);

                    if (InterceptSeries != null)
                        InterceptSeries.Add(ObdDateTime, Intercept);

                    if (ForecastSeries != null)
                        ForecastSeries.Add(ObdDateTime, Forcast);

                    if (RsquaredSeries != null)
                        RsquaredSeries.Add(ObdDateTime, RValue);
                }

            }
        }

    }
}
