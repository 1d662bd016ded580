/*
 * Base settings shared by indicator calculations: start index, period, limit, source series, and a
 * mode that picks which number is read from each bar. The constructor installs a default
 * CustomFunction whose lambda reads CalculationMode each time it is called, so a mode changed
 * after construction still takes effect. Assigning CustomFunction replaces that behaviour
 * entirely.
 */
using System;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public abstract class IndicatorCalculationInfoBase
    {
        public int CalcualtionRecordStartIndex { get; set; }

        public int CalculationPeriod { get; set; }

        public int CalculationLimitCount { get; set; }

        public bool IsResultHavingValue { get; set; }

        public IChartDataSeries MainSeries { get; set; }

        public CalculationSource CalculationSource { get; set; }

        public IndicatorCalculationMode CalculationMode { get; set; }


        protected IndicatorCalculationInfoBase()
        {
            Func<IBarUpdate, double> func = x =>
            {
                switch (CalculationMode)
                {
                    case IndicatorCalculationMode.OpenPrice:
                        return x.OpenPrice;
                    case IndicatorCalculationMode.HighPrice:
                        return x.HighPrice;
                    case IndicatorCalculationMode.LowPrice:
                        return x.LowPrice;
                    case IndicatorCalculationMode.ClosePrice:
                        return x.ClosePrice;
                    // Custom gives the bar's body, close minus open; e.g. open 10 and close 12
                    // give 2.
                    case IndicatorCalculationMode.Custom:
                        return x.ClosePrice - x.OpenPrice;
                    case IndicatorCalculationMode.HML:
                        return x.HighPrice - x.LowPrice;
                    case IndicatorCalculationMode.Median:
                        return (x.HighPrice + x.LowPrice) / 2;
                    // e.g. open 10, high 14, low 8, close 12 give 44 / 4 = 11.
                    case IndicatorCalculationMode.Ohlc4:
                        return (x.OpenPrice + x.HighPrice + x.LowPrice + x.ClosePrice) / 4;
                    case IndicatorCalculationMode.Typical:
                        return (x.HighPrice + x.LowPrice + x.ClosePrice) / 3;
                    case IndicatorCalculationMode.Volume:
                        return (double)x.TickVolume;
                    // A mode outside these cases throws only when the function is invoked, not
                    // when CalculationMode is set.
                    default:
                        throw new InvalidOperationException("CalculationMode not supported");
                }
            };

            CustomFunction = func;
        }

        public Func<IBarUpdate, double> CustomFunction { get; set; }
    }
}
