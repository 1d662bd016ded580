/*
 * Computes volume-based technical indicators over lists of BarUpdate bars. Each indicator has an
 * internal wrapper that calls RefreshIndicator with the calculation info, runs the public worker,
 * and then passes a result series and Result1 to TASDK.PopulateOutputResult. Most workers walk
 * indexes from the start index up to, but not including, the limit, and only ever append to their
 * output lists, stamping each result with the input bar's TradeTime and the given alias.
 * OnBalanceVolume, PriceVolumeTrend and both volume indexes resume from the last value already in
 * their output, so a repeated call continues the series rather than restarting it.
 */
using System;
using System.Collections.Generic;
using MelnoNor.Trading.Indicators;

namespace MelnoNor.Trading.FinancialCalculators
{
    // http://www.investopedia.com/terms/v/volume.asp

    public class Volume : IndicatorDataInfo
    {
        #region AccDist


        #region AccDist

        static internal void ChaikinMoneyFlow(IndicatorCalculationInfo CalculationInfo)
        {
            // The order matters: RefreshIndicator runs before the worker reads MainSeriesInfo, and
            // PopulateOutputResult runs only after the worker has appended to ResultSeries1.
            RefreshIndicator(CalculationInfo.IsCalculatedFully, CalculationInfo.MainSeries, CalculationInfo.MainSeriesInfo, CalculationInfo.CustomFunction);

            ChaikinMoneyFlow(CalculationInfo.MainSeriesInfo, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.ResultSeries1, "ChaikinMoneyFlow");
            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries1, CalculationInfo.Result1);
        }

        /// <summary>
        /// For each bar, sums the money flow multiplier times volume over the CalculationPeriod
        /// bars ending at that bar and divides by the window's total volume. The multiplier is
        /// ((close - low) - (high - close)) / (high - low); e.g. high 12, low 8, close 11 gives (3
        /// - 1) / 4 = 0.5. CalculationstartIndex must be at least CalculationPeriod - 1 so index -
        /// index1 stays in range. The inner loop tests !=, so CalculationPeriod must be positive.
        /// </summary>
        public static void ChaikinMoneyFlow(List<BarUpdate> InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, List<BarUpdate> OutputSeries, string Alias)
        {
            for (int index = CalculationstartIndex; index < CalculationLimit; index++)
            {
                double val = 0;
                double moneyFlow = 0;

                DateTime time = InputSeries[index].TradeTime;

                for (int index1 = 0; index1 != CalculationPeriod; index1++)
                {
                    double mfmvolume = ((InputSeries[index - index1].ClosePrice - InputSeries[index - index1].LowPrice) - (InputSeries[index - index1].HighPrice - InputSeries[index - index1].ClosePrice));
                    // High - Low; with the bar above and volume 100 the bar adds 2 / 4 * 100 =
                    // 50.
                    double moneyFlowVolume = (InputSeries[index - index1].HighPrice - InputSeries[index - index1].LowPrice);

                    // A bar with zero range or a zero numerator adds nothing to val, but its
                    // volume still counts in the denominator below.
                    if (mfmvolume != 0 && moneyFlowVolume != 0)
                    {
                        val += (mfmvolume / moneyFlowVolume) * InputSeries[index - index1].Volume;
                    }

                    moneyFlow += InputSeries[index - index1].Volume;
                }

                {
                    // If the whole window has zero volume this is 0 / 0, which gives NaN in
                    // floating-point arithmetic rather than throwing.
                    double avg = (val / moneyFlow);
                    

                    OutputSeries.Add(new BarUpdate() { TradeTime = time, Value = avg, Name = Alias });
                }
            }
        }
        #endregion


        #region EaseOfMovement

        static internal void EaseOfMovement(IndicatorCalculationInfo CalculationInfo)
        {
            RefreshIndicator(CalculationInfo.IsCalculatedFully, CalculationInfo.MainSeries, CalculationInfo.MainSeriesInfo, CalculationInfo.CustomFunction);

            EaseOfMovement(CalculationInfo.MainSeriesInfo, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.ResultSeries1, "EaseOfMovement");
            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries1, CalculationInfo.Result1);
        }

        /// <summary>
        /// Starts at OutputSeries.Count + CalculationPeriod, so each call picks up after the bars
        /// already written; CalculationstartIndex is not read. Distance moved is the change in the
        /// bar midpoint, (high + low) / 2, from the previous bar.
        /// </summary>
        public static void EaseOfMovement(List<BarUpdate> InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, List<BarUpdate> OutputSeries, string Alias)
        {           
            for (int index = OutputSeries.Count + CalculationPeriod; index < CalculationLimit; index++)
            {
                DateTime time = InputSeries[index].TradeTime;
                                
                double distanceMoved = ((InputSeries[index].HighPrice + InputSeries[index].LowPrice) / 2) - ((InputSeries[index - 1].HighPrice + InputSeries[index - 1].LowPrice) / 2);

                double boxRatio = InputSeries[index].HighPrice - InputSeries[index].LowPrice;

                // When high equals low the box ratio stays 0 and the division below gives infinity
                // or NaN rather than throwing. Otherwise it is volume over range; e.g. volume 1000
                // and range 2 give 500, and a midpoint move of 1 then gives 0.002.
                if (boxRatio != 0)
                    boxRatio = (InputSeries[index].Volume / boxRatio);

                double emvNow = distanceMoved / boxRatio;

                OutputSeries.Add(new BarUpdate() { TradeTime = time, Value = emvNow, Name = Alias});
            }
        }
        #endregion

        #region MoneyFlowIndex

        static internal void MoneyFlowIndex(IndicatorCalculationInfo CalculationInfo)
        {
            RefreshIndicator(CalculationInfo.IsCalculatedFully, CalculationInfo.MainSeries, CalculationInfo.MainSeriesInfo, CalculationInfo.CustomFunction);

            MoneyFlowIndex(CalculationInfo.MainSeriesInfo, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.ResultSeries1, "MoneyFlowIndex");
            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries1, CalculationInfo.Result1);
        }

        /// <summary>
        /// posMF and negMF are declared outside the bar loop and reset for each bar, so they
        /// cover one window at a time.
        /// </summary>
        public static void MoneyFlowIndex(List<BarUpdate> InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, List<BarUpdate> OutputSeries, string Alias)
        {
            double posMF = 0;
            double negMF = 0;

            for (int index = CalculationstartIndex; index < CalculationLimit; index++)
            {
                DateTime time = InputSeries[index].TradeTime;

                posMF = 0;
                negMF = 0;

                int index2 = 0;

                for (int index1 = 0; index1 != CalculationPeriod; index1++)
                {
                    // index2 steps back one bar on each pass; CalculationstartIndex must be at
                    // least CalculationPeriod for the index2 - 1 read.
                    index2 = index - index1;

                    // typical price of yesterday
                    double typicalCurrent = (InputSeries[index2 - 1].HighPrice + InputSeries[index2 - 1].LowPrice + InputSeries[index2 - 1].ClosePrice) / 3;

                    // sentimen or money flow
                    double currentMoneyFlow = InputSeries[index2].Volume;

                    // typical price of today
                    double typicalYesterday = (InputSeries[index2].HighPrice + InputSeries[index2].LowPrice + InputSeries[index2].ClosePrice) / 3;

                    // positive or negative money flow
                    if (typicalYesterday > typicalCurrent)
                    {
                        // A bar whose typical price rose from the bar before it adds typical price
                        // times volume to posMF, a fall adds to negMF, and an unchanged price adds
                        // to neither.
                        posMF += (typicalYesterday * currentMoneyFlow);
                    }
                    else if (typicalYesterday < typicalCurrent)
                    {
                        negMF += (typicalYesterday * currentMoneyFlow);
                    }
                }

                {
                    // A bar is appended only when both flows are nonzero, so a window that only
                    // rose or only fell produces no output, and the output can have fewer entries
                    // than the index range, with gaps in TradeTime.
                    if(posMF != 0 && negMF != 0)
                    {
                        double mrf = (posMF) / (negMF);

                        // e.g. posMF 300 and negMF 100 give a ratio of 3 and an index of 100 - 100
                        // / 4 = 75.
                        double mfi = 100 - (100 / (1 + mrf));

                        OutputSeries.Add(new BarUpdate() { TradeTime = time, Value = mfi, Name = Alias});
                    }
                }
            }
        }
        #endregion

        #region NegativeVolumeIndex

        static internal void NegativeVolumeIndex(IndicatorCalculationInfo CalculationInfo)
        {
            RefreshIndicator(CalculationInfo.IsCalculatedFully, CalculationInfo.MainSeries, CalculationInfo.MainSeriesInfo, CalculationInfo.CustomFunction);

            NegativeVolumeIndex(CalculationInfo.MainSeriesInfo, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.ResultSeries1, "NegativeVolumeIndex");
            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries1, CalculationInfo.Result1);
        }

        /// <summary>
        /// Each bar carries the previous bar's value, 1000 at the start, and moves it by the
        /// value's relative change when the volume fell.
        /// CalculationstartIndex must be at least 1 because of the index - 1 reads.
        /// </summary>
        public static void NegativeVolumeIndex(List<BarUpdate> InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, List<BarUpdate> OutputSeries, string Alias)
        {
            for (int index = CalculationstartIndex; index < CalculationLimit; index++)
            {
                // Reading the last output bar is what lets a later call continue from an earlier
                // one.
                double val = OutputSeries.Count > 0 ? OutputSeries[OutputSeries.Count - 1].Value : 1000;

                DateTime time = InputSeries[index].TradeTime; 

                if (InputSeries[index].Volume < InputSeries[index - 1].Volume)
                {
                    // e.g. a carried value of 1000 and a bar Value moving from 50 to 55 give 1000
                    // + 5 / 50 * 1000 = 1100; a previous Value of 0 makes this infinity or NaN.
                    val += (InputSeries[index].Value - InputSeries[index - 1].Value) / InputSeries[index - 1].Value * val;
                }

                OutputSeries.Add(new BarUpdate() { TradeTime = time, Value = val, Name = Alias});
            }
        }



        #endregion

        #region OnBalanceVolume

        static internal void OnBalanceVolume(IndicatorCalculationInfo CalculationInfo)
        {
            RefreshIndicator(CalculationInfo.IsCalculatedFully, CalculationInfo.MainSeries, CalculationInfo.MainSeriesInfo, CalculationInfo.CustomFunction);

            OnBalanceVolume(CalculationInfo.MainSeriesInfo, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.ResultSeries1, "OnBalanceVolume");
            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries1, CalculationInfo.Result1);
        }

        /// <summary>
        /// Keeps a running total that starts from the last value already in OutputSeries, or 0 when
        /// it is empty. Volume is added when the bar's Value rose from the previous bar, subtracted
        /// when it fell, and ignored when equal. CalculationstartIndex must be at least 1 for the
        /// index - 1 read, and CalculationPeriod is not used.
        /// </summary>
        public static void OnBalanceVolume(List<BarUpdate> InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, List<BarUpdate> OutputSeries, string Alias)
        {
            double calc = 0;

            if(OutputSeries.Count > 0)
                calc = OutputSeries[OutputSeries.Count - 1].Value;

            for (int index = CalculationstartIndex; index < CalculationLimit; index++)
            {
                DateTime time = InputSeries[index].TradeTime;
                               
                // e.g. a total of 500 and a bar of volume 200 whose Value rose give 700; had it
                // fallen, 300.
                if(InputSeries[index - 1].Value < InputSeries[index].Value)
                {
                    calc += InputSeries[index].Volume;
                }
                else if (InputSeries[index].Value < InputSeries[index - 1].Value)
                {
                    calc -= InputSeries[index].Volume;
                }

                OutputSeries.Add(new BarUpdate() { TradeTime = time, Value = calc, Name = Alias});
            }
        }

        #endregion

        #region PositiveVolumeIndex

        static internal void PositiveVolumeIndex(IndicatorCalculationInfo CalculationInfo)
        {
            RefreshIndicator(CalculationInfo.IsCalculatedFully, CalculationInfo.MainSeries, CalculationInfo.MainSeriesInfo, CalculationInfo.CustomFunction);

            PositiveVolumeIndex(CalculationInfo.MainSeriesInfo, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.ResultSeries1, "ForceIndex");
            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries1, CalculationInfo.Result1);
        }

        /// <summary>
        /// This has the same body as NegativeVolumeIndex, except that it tests for higher volume.
        /// </summary>
        public static void PositiveVolumeIndex(List<BarUpdate> InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, List<BarUpdate> OutputSeries, string Alias)
        {
            for (int index = CalculationstartIndex; index < CalculationLimit; index++)
            {
                double val = OutputSeries.Count > 0 ? OutputSeries[OutputSeries.Count - 1].Value : 1000;

                DateTime time = InputSeries[index].TradeTime;

                // Equal volumes take neither branch in either index, so such a bar carries the
                // previous value forward unchanged.
                if (InputSeries[index].Volume > InputSeries[index - 1].Volume)
                {
                    val += (InputSeries[index].Value - InputSeries[index - 1].Value) / InputSeries[index - 1].Value * val;
                }

                OutputSeries.Add(new BarUpdate() { TradeTime = time, Value = val, Name = Alias});
            }
        }

        #endregion

        #region TradeVolumeIndex

        static internal void TradeVolumeIndex(IndicatorCalculationInfo CalculationInfo)
        {
            RefreshIndicator(CalculationInfo.IsCalculatedFully, CalculationInfo.MainSeries, CalculationInfo.MainSeriesInfo, CalculationInfo.CustomFunction);

            // The literal 60 is passed as MinTickValue, the threshold a price change must exceed
            // to set a direction.
            TradeVolumeIndex(CalculationInfo.MainSeriesInfo, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, 60, CalculationInfo.ResultSeries1, "TradeVolumeIndex");
            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries1, CalculationInfo.Result1);
        }

        /// <summary>
        /// Adds or subtracts each bar's volume according to the current price direction: a change
        /// above MinTickValue means up, below -MinTickValue means down, and a change within that
        /// band keeps the previous direction. direction, prevDirection and tradeVol start at 0 on
        /// every call, so unlike OnBalanceVolume this does not resume from existing output.
        /// CalculationstartIndex must be at least 1 for the index - 1 read.
        /// </summary>
        public static void TradeVolumeIndex(List<BarUpdate> InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, double MinTickValue, List<BarUpdate> OutputSeries, string Alias)
        {
            int direction = 0;
            int prevDirection = 0;
            double tradeVol = 0;

            for (int index = CalculationstartIndex; index < CalculationLimit; index++)
            {
                DateTime time = InputSeries[index].TradeTime; 

                double priceChanged = InputSeries[index].Value - InputSeries[index - 1].Value;

                if (priceChanged > MinTickValue)
                    direction = 1;
                else if (priceChanged < -MinTickValue)
                    direction = -1;

                // This catches the changes the two tests above pass over; e.g. with MinTickValue
                // 60, a change of 30 after an up bar keeps direction 1, so the volume is still
                // added.
                if(priceChanged <= MinTickValue && priceChanged >= -MinTickValue)
                    direction = prevDirection;

                // Direction 0 is possible only before the first move past the threshold; it
                // matches no case and leaves tradeVol unchanged.
                switch(direction)
                {
                    /// price up
                    case 1:
                        tradeVol += InputSeries[index].Volume;
                        break;
                        
                    /// price down
                    case -1:
                        tradeVol -= InputSeries[index].Volume;
                        break;
                }

                prevDirection = direction;

                OutputSeries.Add(new BarUpdate() { TradeTime = time, Value = tradeVol, Name = Alias });
            }
        }

        #endregion

        #region Volume Oscillator

        static internal void VolumeOscillator(IndicatorCalculationInfo_2Period5SeriesRequired CalculationInfo)
        {
            RefreshIndicator(CalculationInfo.IsCalculatedFully, CalculationInfo.MainSeries, CalculationInfo.MainSeriesInfo, CalculationInfo.CustomFunction);

            VolumeOscillator(CalculationInfo.MainSeriesInfo, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionLongPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.ResultSeries1, CalculationInfo.ResultSeries2, CalculationInfo.ResultSeries3, CalculationInfo.ResultSeries4, "VolumeOscillator");
            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries1, CalculationInfo.Result1);
        }

        /// <summary>
        /// Runs the same worker as VolumeOscillator but hands ResultSeries2, the percentage series,
        /// to Result1.
        /// </summary>
        static internal void PercentageVolumeOscillator(IndicatorCalculationInfo_2Period5SeriesRequired CalculationInfo)
        {
            RefreshIndicator(CalculationInfo.IsCalculatedFully, CalculationInfo.MainSeries, CalculationInfo.MainSeriesInfo, CalculationInfo.CustomFunction);

            VolumeOscillator(CalculationInfo.MainSeriesInfo, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionLongPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.ResultSeries1, CalculationInfo.ResultSeries2, CalculationInfo.ResultSeries3, CalculationInfo.ResultSeries4, "ForceIndex");
            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries2, CalculationInfo.Result1);
        }


        /// <summary>
        /// Reads precomputed long and short SMA series, which the wrappers pass as ResultSeries3
        /// and ResultSeries4, and writes their difference to OutputSeries1 and the percentage
        /// difference to OutputSeries2. Each SMA value is read only at the bar whose index equals
        /// its period minus one, and only when that SMA list is long enough. If
        /// CalculationstartIndex is already past either of those indexes, the matching flag stays
        /// false and nothing is written.
        /// </summary>
        public static void VolumeOscillator(List<BarUpdate> InputSeries, int CalculationShortPeriod, int CalculationLongPeriod, int CalculationstartIndex, int CalculationLimit, List<BarUpdate> OutputSeries1, List<BarUpdate> OutputSeries2, List<BarUpdate> LongSMASeries, List<BarUpdate> ShortSMASeries, string Alias)
        {
            double osc = 0;
            double percentOsc = 0;
            double sma = 0;
            double prevSma = 0;
            bool periodReached = false;
            bool shortPeriodReached = false;

            for (int index = CalculationstartIndex; index < CalculationLimit;index++)
            {
                DateTime time = InputSeries[index].TradeTime; 

                if (index == CalculationShortPeriod - 1)
                {
                    if (index < ShortSMASeries.Count)
                    {
                        // index - (period - 1) equals 0 at this point, since index ==
                        // CalculationShortPeriod - 1.
                        sma = ShortSMASeries[index - (CalculationShortPeriod - 1)].Value ;
                        shortPeriodReached = true;
                    }
                }

                if (index == CalculationLongPeriod - 1)
                {
                    if (index < LongSMASeries.Count)
                    {
                        prevSma = LongSMASeries[index - (CalculationLongPeriod - 1)].Value;
                        periodReached = true;
                    }
                }

                if(periodReached && shortPeriodReached)
                {
                    osc = sma - prevSma;
                    // e.g. a short SMA of 1200 and a long SMA of 1000 give osc 200 and percentOsc
                    // 20; a long SMA of 0 makes the percentage infinity or NaN.
                    percentOsc = ((sma - prevSma) / prevSma) * 100;

                    OutputSeries1.Add(new BarUpdate() { TradeTime = time, Value = osc, Name = Alias});
                    OutputSeries2.Add(new BarUpdate() { TradeTime = time, Value = percentOsc, Name = "percentageOscillator"});
                }
            }
        }
        #endregion

        #region VolumeRate of change

        static internal void VolumeROC(IndicatorCalculationInfo CalculationInfo)
        {
            RefreshIndicator(CalculationInfo.IsCalculatedFully, CalculationInfo.MainSeries, CalculationInfo.MainSeriesInfo, CalculationInfo.CustomFunction);

            VolumeROC(CalculationInfo.MainSeriesInfo, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.ResultSeries1, "VolumeROC");
            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries1, CalculationInfo.Result1);
        }

        /// <summary>
        /// Compares each bar's Value with the one CalculationPeriod - 1 bars earlier, as a
        /// percentage; e.g. with a period of 5, index is compared with index - 4, and 110 against
        /// 100 gives 10. The loop begins one bar before CalculationstartIndex, so
        /// CalculationstartIndex must be at least CalculationPeriod for the earlier read to stay in
        /// range.
        /// </summary>
        public static void VolumeROC(List<BarUpdate> InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, List<BarUpdate> OutputSeries, string Alias)
        {
            for (int index = CalculationstartIndex - 1; index < CalculationLimit;index++)
            {
                DateTime time = InputSeries[index].TradeTime; 

                double roc = ((InputSeries[index].Value - InputSeries[index - (CalculationPeriod - 1)].Value) / InputSeries[index - (CalculationPeriod - 1)].Value) * 100;

                OutputSeries.Add(new BarUpdate() { TradeTime = time, Value = roc, Name = Alias});
            }
        }

        #endregion

        #region Volume Price Trend

        static internal void PriceVolumeTrend(IndicatorCalculationInfo CalculationInfo)
        {
            RefreshIndicator(CalculationInfo.IsCalculatedFully, CalculationInfo.MainSeries, CalculationInfo.MainSeriesInfo, CalculationInfo.CustomFunction);

            PriceVolumeTrend(CalculationInfo.MainSeriesInfo, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.ResultSeries1, "PriceVolumeTrend");
            TASDK.PopulateOutputResult(CalculationInfo.ResultSeries1, CalculationInfo.Result1);
        }

        /// <summary>
        /// Adds each bar's relative change in Value, times its volume, to a running total that
        /// resumes from the last output value, or from 0 when the output is empty; e.g. a move from
        /// 50 to 51 on volume 1000 adds 0.02 * 1000 = 20. CalculationstartIndex must be at least 1
        /// for the index - 1 read.
        /// </summary>
        public static void PriceVolumeTrend(List<BarUpdate> InputSeries, int CalculationPeriod, int CalculationstartIndex, int CalculationLimit, List<BarUpdate> OutputSeries, string Alias)
        {
            double pvt = 0;

            if(OutputSeries.Count > 0)
                pvt = OutputSeries[OutputSeries.Count - 1].Value;

            for (int index = CalculationstartIndex; index < CalculationLimit; index++)
            {
                DateTime time = InputSeries[index].TradeTime; 

                pvt += ((InputSeries[index].Value - InputSeries[index - 1].Value) / InputSeries[index - 1].Value) * InputSeries[index].Volume;

                OutputSeries.Add(new BarUpdate() { TradeTime = time, Value = pvt, Name = Alias});
            }
        }
        #endregion

        #endregion
    }
}
