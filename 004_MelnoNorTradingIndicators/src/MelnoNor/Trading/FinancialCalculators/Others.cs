/*
 * Computes price-derived indicators bar by bar and appends one value per processed bar to the
 * caller's output series. Each indicator has two overloads. The one taking an info object unpacks
 * it into the worker overload. For Center of Gravity, Coppock, PPO and Stochastic RSI, it first
 * fills an input series from MainSeries through CopyIndicatorSeries and CustomFunction. Several
 * workers start from their output series' Count, so calling them again extends earlier results.
 * Coppock, PPO and Stochastic RSI chain Oscillators.PriceROC, MovingAverage and
 * Index.RelativeStrengthIndex through intermediate series kept in the info object.
 */
using System;
using System.Linq;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Trading.Indicators;

namespace MelnoNor.Trading.FinancialCalculators
{
    public class Others : IndicatorDataInfo
    {
        #region Median

        public static void Median(MedianInfo CalculationInfo)
        {
            Median(CalculationInfo.MainSeries, CalculationInfo.CalcualtionRecordStartIndex,
                CalculationInfo.CalculationLimitCount, CalculationInfo.MedianOutputSeries);
        }

        /// <summary>
        /// Processes bars from CalculationIndex up to, but not including, calculationLimit and
        /// appends the midpoint of each bar's high and low. For example, high 12 and low 8 give 10.
        /// Values go after whatever OutPutSeries already holds. Entry positions equal bar indexes
        /// only when the series starts empty and CalculationIndex is 0.
        /// </summary>
        public static void Median(IChartDataSeries InputSeries, int CalculationIndex, int calculationLimit, IIndicatorDataSeries OutPutSeries)
        {
            double _medianValue = 0.0;
            DateTime _time;


            for (int _index = CalculationIndex; _index < calculationLimit; _index++)
            {
                _medianValue = (InputSeries[_index].HighPrice + InputSeries[_index].LowPrice) / 2.0;
                _time = InputSeries[_index].TradeTime;
                OutPutSeries.Add(_time, _medianValue);
            }
        }

        #endregion

        #region Typial Price

        public static void TypialPrice(TypicalPriceInfo CalculationInfo)
        {
            TypialPrice(CalculationInfo.MainSeries, CalculationInfo.CalcualtionRecordStartIndex,
                CalculationInfo.CalculationLimitCount, CalculationInfo.TypicalPriceOutputSeries);
        }

        /// <summary>
        /// Same range and appending rules as Median, but averages high, low and close. For example,
        /// high 12, low 8 and close 11 give 31 / 3 ≈ 10.333.
        /// </summary>
        public static void TypialPrice(IChartDataSeries InputSeries, int CalculationIndex, int calculationLimit, IIndicatorDataSeries OutPutSeries)
        {
            double _typicalPrice = 0.0;
            DateTime _time;


            for (int _index = CalculationIndex; _index < calculationLimit; _index++)
            {
                _typicalPrice = (InputSeries[_index].HighPrice + InputSeries[_index].LowPrice + InputSeries[_index].ClosePrice) / 3.0;
                _time = InputSeries[_index].TradeTime;
                OutPutSeries.Add(_time, _typicalPrice);
            }
        }

        #endregion

        #region Weighted Close

        public static void WeightedClose(WeightedCloseInfo CalculationInfo)
        {
            WeightedClose(CalculationInfo.MainSeries, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.weightedCloseOutputSeries);
        }

        /// <summary>
        /// Like TypialPrice, but the close counts twice. For example, high 12, low 8 and close 11
        /// give (12 + 8 + 22) / 4 = 10.5.
        /// </summary>
        public static void WeightedClose(IChartDataSeries InputSeries, int CalculationIndex, int calculationLimit, IIndicatorDataSeries OutPutSeries)
        {
            double _weightedClose = 0.0;
            DateTime _time;


            for (int _index = CalculationIndex; _index < calculationLimit; _index++)
            {
                _weightedClose = (InputSeries[_index].HighPrice + InputSeries[_index].LowPrice + (InputSeries[_index].ClosePrice * 2.0)) / 4.0;
                _time = InputSeries[_index].TradeTime;
                OutPutSeries.Add(_time, _weightedClose);
            }
        }

        #endregion

        #region Williams Accumulation Distribution

        public static void WilliamsAccumulationDistribution(WilliamsAccumulationDistributionInfo CalculationInfo)
        {
            WilliamsAccumulationDistribution(CalculationInfo.MainSeries,
                CalculationInfo.CalcualtionRecordStartIndex,
                CalculationInfo.CalculationLimitCount,
                CalculationInfo.williamsAccumulationOutputSeries);
        }

        /// <summary>
        /// Keeps a running total in OutPutSeries: each new value is the previous output value plus
        /// this bar's move, measured against a range widened to include the prior close.
        /// </summary>
        public static void WilliamsAccumulationDistribution(IChartDataSeries InputSeries, int CalculationStartIndex, int calculationLimit, IIndicatorDataSeries OutPutSeries)
        {
            double williamsAccDist = 0.0;
            DateTime _time;

            for (int _index = CalculationStartIndex; _index < calculationLimit; _index++)
            {
                _time = InputSeries[_index].TradeTime;
                // The first entry ever written is a 0 seed, and its bar is not compared with a
                // prior bar. Every later bar reads InputSeries[_index - 1], so a non-empty output
                // requires _index of at least 1.
                if (OutPutSeries.Count == 0)
                {
                    OutPutSeries.Add(_time, 0.0);
                }
                else
                {
                    double High = InputSeries[_index].HighPrice;
                    double Close = InputSeries[_index].ClosePrice;
                    double Low = InputSeries[_index].LowPrice;

                    double PriorClose = InputSeries[_index - 1].ClosePrice;

                    double _trueHigh = Math.Max(High, PriorClose);
                    double _trueLow = Math.Min(Low, PriorClose);

                    double _chaikinMoneyFlowMultiplier = 0.0;

                    // Worked example with prior close 10, high 12 and low 9. Close 11 adds 11 -
                    // min(9, 10) = 2. Close 9.5 adds 9.5 - max(12, 10) = -2.5. An unchanged close
                    // adds nothing.
                    if (Close > PriorClose)
                    {
                        _chaikinMoneyFlowMultiplier = Close - _trueLow;
                    }
                    else if (Close < PriorClose)
                    {
                        _chaikinMoneyFlowMultiplier = Close - _trueHigh;
                    }
                    else if (Close == PriorClose)
                    {
                        _chaikinMoneyFlowMultiplier = 0.0;
                    }

                    // The running total is read back from the output series itself, so
                    // interleaving other values into OutPutSeries would change later results.
                    williamsAccDist = _chaikinMoneyFlowMultiplier + OutPutSeries[OutPutSeries.Count - 1].Value;

                    OutPutSeries.Add(_time, williamsAccDist);
                }
            }
        }

        #endregion

        #region Center Of Graviy

        public static void CenterOfGravity(CenterOfGravityInfo CalculationInfo)
        {
            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.CentreOfGravityInputSeries,
                CalculationInfo.CustomFunction);

            CenterOfGravity(CalculationInfo.CentreOfGravityInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex,
                CalculationInfo.CalculationLimitCount, CalculationInfo.CentreOfGravityOutputSeries,CalculationInfo.LagOutputSeries);
        }

        /// <summary>
        /// For each bar, takes a weighted and a plain sum of the last CalculationPeriod input
        /// values, divides one by the other and negates the ratio. It also feeds LagSeries with the
        /// value from one bar earlier.
        /// </summary>
        public static void CenterOfGravity(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationIndex, int calculationLimit, IIndicatorDataSeries CentreOfGravitySeries, IIndicatorDataSeries LagSeries)
        {
            double _calculationResult = 0.0;
            DateTime _time;

            // Starts one bar before CalculationIndex. The inner loop reads back to _primaryIndex -
            // CalculationPeriod + 1, so CalculationIndex must be at least CalculationPeriod to
            // stay at or above index 0.
            for (int _primaryIndex = CalculationIndex-1; _primaryIndex < calculationLimit; _primaryIndex++)
            {
                double _weightedSum = 0.0;
                double _unweightedSum = 0.0;
                int _calculationCounter = 1;
                int _counter = 0;
                int _backLookCounter = 0;
                for (_counter = 0, _backLookCounter = _primaryIndex; _counter < CalculationPeriod; _counter++, _backLookCounter--)
                {
                    // The newest bar gets weight 2 and each older bar one more. With period 3,
                    // values at t, t-1 and t-2 are weighted 2, 3 and 4.
                    _weightedSum += InputSeries[_backLookCounter].Value * (_calculationCounter + 1);
                    _unweightedSum += InputSeries[_backLookCounter].Value;
                    _calculationCounter++;
                }

                // (CalculationPeriod + 1) / 2 is evaluated in integer arithmetic before being
                // added. A period of 10 adds 5, and a period of 9 also adds 5.
                _calculationResult = ((-1.0) * ((_weightedSum) / _unweightedSum)) + (CalculationPeriod + 1) / 2;
                _time = InputSeries[_primaryIndex].TradeTime;

                // The lag value is taken before the new result is appended, so it is the previous
                // bar's result. LagSeries therefore holds one entry fewer than
                // CentreOfGravitySeries when both start empty.
                if (CentreOfGravitySeries.Count > 0)
                {
                    double LagSolution = CentreOfGravitySeries[CentreOfGravitySeries.Count - 1].Value;
                    LagSeries.Add(_time, LagSolution);
                }

                CentreOfGravitySeries.Add(_time, _calculationResult);
            }
        }

        #endregion

        #region Coppock Curve

        internal static void CoppockCurve(CoppockCurveInfo CalculationInfo)
        {
            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.CoppockCurveInputSeries,
                CalculationInfo.CustomFunction);

            CoppockCurve(CalculationInfo.CoppockCurveInputSeries, CalculationInfo.RocLong, CalculationInfo.RocShort, CalculationInfo.WMAPeriod, CalculationInfo.CalculationLimitCount, CalculationInfo.CoppockCurveOutputSeries,
                CalculationInfo.SMAseries, CalculationInfo.EMAseries, CalculationInfo.WMAseries);
        }

        /// <summary>
        /// Builds a long and a short price rate of change, adds them bar by bar into WMASeries,
        /// then smooths that sum with a weighted moving average of WMAPeriod into OutPutSeries.
        /// </summary>
        public static void CoppockCurve(IndicatorInputSeries InputSeries, int RocLong, int RocShort, int WMAPeriod, int calculationLimit, IIndicatorDataSeries OutPutSeries, IIndicatorDataSeries SMASeries, IIndicatorDataSeries EMASeries, IIndicatorDataSeries WMASeries)
        {
            double _rocSum = 0.0;
            double _firstRocValue = 0.0;
            double _secondRocValue = 0.0;
            bool _firstRocExists = false;
            bool _secondRocExists = false;

            // SMASeries and EMASeries hold the long and short ROC values despite their names. Each
            // call starts at the series' Count plus its period, so repeated calls only append the
            // new bars.
            Oscillators.PriceROC(InputSeries, RocLong, SMASeries.Count + RocLong, calculationLimit, SMASeries);
            Oscillators.PriceROC(InputSeries, RocShort, EMASeries.Count + RocShort, calculationLimit, EMASeries);

            for (int _index = WMASeries.Count + Math.Max(RocLong, RocShort); _index < calculationLimit; _index++)
            {
                DateTime TradeTime = InputSeries[_index].TradeTime;
                // One WMASeries entry is added per index from the first one both ROCs have (each
                // ROC series starts at its own period), resuming after the entries already there.
                if (!(_index < (RocShort - 1)))
                {
                    if ((_index - RocLong) < SMASeries.Count)
                    {
                        // ROC entry k belongs to bar k + period, so bar _index reads entry _index
                        // - RocLong here and _index - RocShort below.
                        _firstRocValue = SMASeries[_index - RocLong].Value;
                        _firstRocExists = true;
                        if (((_index >= RocShort) && ((_index - RocShort) < EMASeries.Count)))
                        {
                            _secondRocValue = EMASeries[_index - RocShort].Value;
                            _secondRocExists = true;
                        }
                        // The loop starts where both ROC series have a value, so both exist at
                        // every index here and _rocSum is their sum at this bar.
                        if ((_firstRocExists && _secondRocExists))
                            _rocSum = _firstRocValue + _secondRocValue;
                    }
                    WMASeries.Add(TradeTime, _rocSum);
                }
            }
            // The weighted average covers every summed ROC written so far. It resumes at
            // OutPutSeries.Count + WMAPeriod, so earlier curve values are kept.
            MovingAverage.WeightedMovingAverage(WMASeries.ToIndicatorInputDataList<IIndicatorDataSeries>(), WMAPeriod, OutPutSeries.Count + WMAPeriod, WMASeries.Count, OutPutSeries);
        }
        #endregion

        #region Percentage Price Oscillator

        internal static void PercentagePriceOscillator(PercentagePriceOscillatorInfo CalculationInfo)
        {
            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.PPOInputSeries,
                CalculationInfo.CustomFunction);

            PercentagePriceOscillator(CalculationInfo.PPOInputSeries, CalculationInfo._12DayPeriod, CalculationInfo._26DayPeriod, CalculationInfo._SignalPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount,
                CalculationInfo.PPOOutputSeries, CalculationInfo.SignalSeries, CalculationInfo.PPOHistogramSeries, CalculationInfo.EMA1Series, CalculationInfo.EMA2Series);
        }

        /// <summary>
        /// Computes PPO as the percentage gap between a short and a long EMA. It then computes a
        /// signal EMA of PPO with _SignalPeriod, and a histogram of PPO minus signal. All outputs
        /// resume from their own Count.
        /// </summary>
        public static void PercentagePriceOscillator(IndicatorInputSeries InputSeries, int _12DayPeriod, int _26DayPeriod, int _SignalPeriod, int CalculationIndex, int calculationLimit, IIndicatorDataSeries PPOSeries, IIndicatorDataSeries SignalSeries, IIndicatorDataSeries PPOHistogramSeries, IIndicatorDataSeries EMA1Series, IIndicatorDataSeries EMA2Series)
        {
            double _ema1 = 0.0;
            double _ema2 = 1;
            double _ppoValue = 0.0;
            double _signalValue = 0.0;
            bool ema1Value = false;
            bool ema2Value = false;

            MovingAverage.ExponentialMovingAverage(InputSeries, _12DayPeriod, EMA1Series.Count + _12DayPeriod, calculationLimit, EMA1Series);
            MovingAverage.ExponentialMovingAverage(InputSeries, _26DayPeriod, EMA2Series.Count + _26DayPeriod, calculationLimit, EMA2Series);

            // EMA1 entry k belongs to bar k + _12DayPeriod. EMA1Series must therefore hold an
            // entry for every index this loop reaches.
            for (int _index = PPOSeries.Count + _12DayPeriod; _index < calculationLimit; _index++)
            {
                DateTime Time = InputSeries[_index].TradeTime;
                _ema1 = EMA1Series[_index - _12DayPeriod].Value;
                ema1Value = true;
                // Until bar _index has a long EMA, PPO is written as 0. Once ema2Value is set it
                // stays true for the rest of the loop.
                if (_index >= _26DayPeriod && (_index - _26DayPeriod) < EMA2Series.Count)
                {
                    _ema2 = EMA2Series[_index - _26DayPeriod].Value;
                    ema2Value = true;
                }

                if (ema1Value && ema2Value)
                {
                    // For example, short EMA 10.5 and long EMA 10 give (0.5 / 10) × 100 = 5.
                    _ppoValue = ((_ema1 - _ema2) / _ema2) * 100.0;
                }
                else
                {
                    _ppoValue = 0.0;
                }
                PPOSeries.Add(Time, _ppoValue);
            }
            // The signal line is an EMA of the PPO entries, so its indexes are positions in
            // PPOSeries, not bar indexes.
            MovingAverage.ExponentialMovingAverage(PPOSeries.ToIndicatorInputDataList<IIndicatorDataSeries>(), _SignalPeriod, SignalSeries.Count + _SignalPeriod, PPOSeries.Count, SignalSeries);

            bool _ppoValueExist = false;
            bool _signalValueExist = false;
            double _ppoHistogramCalulationValue = 0.0;

            for (int _index = PPOHistogramSeries.Count; _index < PPOSeries.Count; _index++)
            {
                DateTime _time = PPOSeries[_index].Time;
                _ppoValue = PPOSeries[_index].Value;
                _ppoValueExist = true;

                // Signal entry k belongs to PPO entry k + _SignalPeriod. Before that point the
                // histogram is written as 0.
                if (_index >= _SignalPeriod && (_index - _SignalPeriod) < SignalSeries.Count)
                {
                    _signalValue = SignalSeries[_index - _SignalPeriod].Value;
                    _signalValueExist = true;
                }

                if (_ppoValueExist && _signalValueExist)
                {
                    _ppoHistogramCalulationValue = _ppoValue - _signalValue;
                }
                else
                {
                    _ppoHistogramCalulationValue = 0.0;
                }

                PPOHistogramSeries.Add(_time, _ppoHistogramCalulationValue);
            }
        }
        #endregion

        #region Stochastic X RSI

        internal static void StochasticxRSI(StochasticxRSIInfo CalculationInfo)
        {
            CopyIndicatorSeries(CalculationInfo.MainSeries, CalculationInfo.StochasticxRSIInputSeries,
                CalculationInfo.CustomFunction);

            StochasticxRSI(CalculationInfo.StochasticxRSIInputSeries, CalculationInfo.CalculationPeriod, CalculationInfo.CalcualtionRecordStartIndex, CalculationInfo.CalculationLimitCount, CalculationInfo.AverageGain, CalculationInfo.AverageLoss,
                CalculationInfo.StochasticxRSIOutputSeries, CalculationInfo.RSISeries);
        }

        /// <summary>
        /// Extends RSISeries first, then rescales each RSI value against the minimum and maximum of
        /// the last CalculationPeriod RSI values, giving a value from 0 to 1.
        /// </summary>
        public static void StochasticxRSI(IndicatorInputSeries InputSeries, int CalculationPeriod, int CalculationStartIndex, int CalculationLimit, double AverageGain, double AverageLoss, IIndicatorDataSeries StochasticRSISeries, IIndicatorDataSeries RSISeries)
        {
            Index.RelativeStrengthIndex(InputSeries, CalculationPeriod, RSISeries.Count + CalculationPeriod, CalculationLimit, AverageGain, AverageLoss, RSISeries);
            // Runs from CalculationStartIndex - 1 to the end of RSISeries. The window reaches back
            // to _index - CalculationPeriod + 1, so that index must not be negative.
            for (int _index = CalculationStartIndex - 1; _index < RSISeries.Count; _index++)
            {
                double Highestrsivalue = RSISeries[_index].Value;
                double Lowestrsivalue = RSISeries[_index].Value;

                int _primaryIndex = 0;
                int _backIndex = 0;

                // Worked example: window RSI values 40, 60 and 50, with current value 50, give (50
                // - 40) / (60 - 40) = 0.5. A flat window makes the denominator 0, and double
                // division then gives NaN or infinity.
                for (_primaryIndex = 0, _backIndex = _index; _primaryIndex < CalculationPeriod; _primaryIndex++, _backIndex--)
                {
                    Highestrsivalue = Math.Max(Highestrsivalue, RSISeries[_backIndex].Value);
                    Lowestrsivalue = Math.Min(Lowestrsivalue, RSISeries[_backIndex].Value);
                }

                //(rsi-min(rsi, length)) / (max(rsi, length) - min(rsi, length))
                double StochasticXRSIValue = (RSISeries[_index].Value - Lowestrsivalue) / (Highestrsivalue - Lowestrsivalue);
                DateTime Time = RSISeries[_index].Time;
                StochasticRSISeries.Add(Time, StochasticXRSIValue);
            }
        }
        #endregion
    }
}
