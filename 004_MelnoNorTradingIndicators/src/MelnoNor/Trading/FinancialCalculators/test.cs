/*
 * Computes fractal chaos bands, which are price levels set at the last bar whose high or low
 * stands out from its neighbours. The entry overload refreshes MainSeriesInfo, passes the 19
 * result series to the worker in order, then publishes ResultSeries1 and ResultSeries2, the high
 * and low bands. The worker copies the highs and lows of bars four to one back into FH1–FH4 and
 * FL1–FL4, and builds offset fractal levels from them. It then scans those rows to record fractals
 * in FFR and to carry each band forward. The band and fractal lists use the same index, which sits
 * five bars behind InputSeries.
 */
using System;
using System.Collections.Generic;
using MelnoNor.Trading.FinancialCalculators;
using MelnoNor.Trading.Indicators;

namespace MelnoNor.Trading.FinancialCalculators
{
    public class test : IndicatorDataInfo
    {
        #region Fractal Chaos Bands (FB)

        internal static void FractalChaosBands(IndicatorCalculationInfo_2Output_20SeriesRequired CalculationInfo)
        {
            // MainSeriesInfo must be refreshed before the worker runs, because every step reads
            // bars from it.
            RefreshIndicator(CalculationInfo.IsCalculatedFully, CalculationInfo.MainSeries, CalculationInfo.MainSeriesInfo, CalculationInfo.CustomFunction);
           
            FractalChaosBands(CalculationInfo.MainSeriesInfo, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                CalculationInfo.ResultSeries1, CalculationInfo.ResultSeries2, CalculationInfo.ResultSeries3, CalculationInfo.ResultSeries4, CalculationInfo.ResultSeries5,
                CalculationInfo.ResultSeries6, CalculationInfo.ResultSeries7, CalculationInfo.ResultSeries8, CalculationInfo.ResultSeries9, CalculationInfo.ResultSeries10,
                CalculationInfo.ResultSeries11, CalculationInfo.ResultSeries12, CalculationInfo.ResultSeries13, CalculationInfo.ResultSeries14, CalculationInfo.ResultSeries15,
                CalculationInfo.ResultSeries16, CalculationInfo.ResultSeries17, CalculationInfo.ResultSeries18, CalculationInfo.ResultSeries19);

            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries1, CalculationInfo.Result1);
            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries2, CalculationInfo.Result2);
        }

        /// <summary>
        /// All lists are appended from their own Count, so repeated calls extend the bands. Entries
        /// in FH*, FL*, fHiFractal, fLoFractal, FFR and the bands at index k belong to InputSeries
        /// bar k + 5.
        /// </summary>
        public static void FractalChaosBands(List<BarUpdate> InputSeries, int Period, int CalculationStartIndex, int CalculationLimit, List<BarUpdate> fHiFractalBand, List<BarUpdate> fLoFractalBand, List<BarUpdate> fHiFractal, List<BarUpdate> fLoFractal, List<BarUpdate> FractalHigh, List<BarUpdate> FractalLow, List<BarUpdate> fHighFractal, List<BarUpdate> flowFractal, List<BarUpdate> FH1, List<BarUpdate> FH2, List<BarUpdate> FH3, List<BarUpdate> FH4, List<BarUpdate> FL1, List<BarUpdate> FL2, List<BarUpdate> FL3, List<BarUpdate> FL4, List<BarUpdate> FFR, List<BarUpdate> FHighSMA, List<BarUpdate> FLowSMA)
        {
            DateTime Time;
            // Starting at bar 5 means bar 5 stores, in FH1 to FH4, the highs of bars 1 to 4. FH3
            // is the middle of the five-bar pattern tested later.
            for (int _barIndex = FH1.Count + 5; _barIndex < CalculationLimit; _barIndex++)
            {
                Time = InputSeries[_barIndex].TradeTime;
                FH1.Add(new BarUpdate { TradeTime = Time, Value = InputSeries[_barIndex - 4].HighPrice });
                FL1.Add(new BarUpdate { TradeTime = Time, Value = InputSeries[_barIndex - 4].LowPrice });
                FH2.Add(new BarUpdate { TradeTime = Time, Value = InputSeries[_barIndex - 3].HighPrice });
                FL2.Add(new BarUpdate { TradeTime = Time, Value = InputSeries[_barIndex - 3].LowPrice });
                FH3.Add(new BarUpdate { TradeTime = Time, Value = InputSeries[_barIndex - 2].HighPrice });
                FL3.Add(new BarUpdate { TradeTime = Time, Value = InputSeries[_barIndex - 2].LowPrice });
                FH4.Add(new BarUpdate { TradeTime = Time, Value = InputSeries[_barIndex - 1].HighPrice });
                FL4.Add(new BarUpdate { TradeTime = Time, Value = InputSeries[_barIndex - 1].LowPrice });
            }

            for (int _barIndex = fHighFractal.Count; _barIndex < CalculationLimit; _barIndex++)
            {
                Time = InputSeries[_barIndex].TradeTime;
                fHighFractal.Add(new BarUpdate { TradeTime = Time, Value = (InputSeries[_barIndex].HighPrice + InputSeries[_barIndex].LowPrice) / 3.0 });
            }

            double _highSmaValue = 0.0;
            double _lowSmaValue = 0.0;

            // Each fractal level is FH3 raised, or FL3 lowered, by an offset read from FHighSMA or
            // FLowSMA at _barIndex - Period.
            for (int _barIndex = fHiFractal.Count + 5; _barIndex < CalculationLimit; _barIndex++)
            {
                Time = InputSeries[_barIndex].TradeTime;
                // Before bar Period no offset is read and the previous values are kept, which are
                // 0 at the start of the call. The low offset is read only when flowFractal has
                // entries.
                if (_barIndex >= Period)
                {
                    _highSmaValue = FHighSMA[_barIndex - Period].Value;
                    if (flowFractal.Count > 0)
                        _lowSmaValue = FLowSMA[_barIndex - Period].Value;
                }
                fHiFractal.Add(new BarUpdate { TradeTime = Time, Value = FH3[_barIndex - 5].Value + _highSmaValue });
                fLoFractal.Add(new BarUpdate { TradeTime = Time, Value = FL3[_barIndex - 5].Value - _lowSmaValue });
            }

            // FFR and both band lists get a new entry only when their Count equals the index, so
            // they stay aligned with fHiFractal.
            for (int _barIndex = fHiFractalBand.Count; _barIndex < fHiFractal.Count; _barIndex++)
            {
                Time = fHiFractal[_barIndex].TradeTime;
                if (FFR.Count == _barIndex)
                {
                    FFR.Add(new BarUpdate { TradeTime = Time });
                }

                if (fHiFractalBand.Count == _barIndex)
                {
                    fHiFractalBand.Add(new BarUpdate { TradeTime = Time });
                }
                if (fLoFractalBand.Count == _barIndex)
                {

                    fLoFractalBand.Add(new BarUpdate { TradeTime = Time });
                }

                // A high fractal needs the middle high to be strictly above the two earlier highs
                // and not below the later one. FH index k is compared with InputSeries[k + 5],
                // the bar it belongs to.
                if (FH3[_barIndex].Value > FH1[_barIndex].Value && FH3[_barIndex].Value > FH2[_barIndex].Value && FH3[_barIndex].Value >= FH4[_barIndex].Value && FH3[_barIndex].Value >= InputSeries[_barIndex + 5].HighPrice) 
                {
                    // Worked example: FH1 10, FH2 11, FH3 13, FH4 12 and a bar high of 12.5 pass
                    // the test, so FFR takes the high fractal level.
                    FFR[_barIndex].Value = fHiFractal[_barIndex].Value;
                }
                else 
                {
                    FFR[_barIndex].Value = 0.0;
                }

                // Lows are tested only when no high fractal was recorded, so a bar that qualifies
                // both ways reports only the high.
                if (FFR[_barIndex].Value == 0.0) 
                {

                    if (FL3[_barIndex].Value < FL1[_barIndex].Value && FL3[_barIndex].Value < FL2[_barIndex].Value && FL3[_barIndex].Value <= FL4[_barIndex].Value && FL3[_barIndex].Value <= InputSeries[_barIndex + 5].LowPrice)
                    {
                        FFR[_barIndex].Value = fLoFractal[_barIndex].Value;
                    }
                    else
                    {
                        FFR[_barIndex].Value = 0.0;
                    }
                }

                // The fractal that FFR holds is identified by comparing values for equality. A
                // match moves the band to the middle high. Otherwise the band repeats its previous
                // entry.
                if (fHiFractal[_barIndex].Value == FFR[_barIndex].Value)
                {
                    fHiFractalBand[_barIndex].Value = FH3[_barIndex].Value;
                }
                else
                {
                    // At index 0 there is no previous band entry, so an entry without a fractal
                    // keeps the value it was created with.
                    if (_barIndex > 0) 
                    {
                        fHiFractalBand[_barIndex].Value = fHiFractalBand[_barIndex - 1].Value;
                    }
                }

                if(fLoFractal[_barIndex].Value == FFR[_barIndex].Value)
                {
                    fLoFractalBand[_barIndex].Value = FL3[_barIndex].Value;
                }
                else
                {
                    if (_barIndex > 0)
                    {
                        fLoFractalBand[_barIndex].Value = fLoFractalBand[_barIndex - 1].Value;
                    }
                }
            }
        }
        #endregion
    }
}
