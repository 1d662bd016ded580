/*
 * Adds one SMA value, starting at zero, to the base calculation info.
 */
using System;

namespace MelnoNor.Trading.Indicators
{

    public class IndicatorCalculationInfo_UseSMA : IndicatorCalculationInfo
    {

      
        public Double SMA = 0;


    }

}
