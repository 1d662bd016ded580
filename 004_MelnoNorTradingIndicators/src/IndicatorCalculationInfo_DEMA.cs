/*
 * Holds an EMA and an EMA-of-EMA value, both starting at zero.
 */
using System;

namespace MelnoNor.Trading.Indicators
{
    public class IndicatorCalculationInfo_DEMA : IndicatorCalculationInfo
    {
        public Double EMA = 0;
        public Double EMAofEMA = 0;
    }
}
