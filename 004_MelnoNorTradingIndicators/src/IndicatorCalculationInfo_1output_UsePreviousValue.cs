/*
 * Adds a queue of doubles to the base calculation info. The field is public and not readonly, so
 * the queue instance itself can be replaced.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class IndicatorCalculationInfo_1output_UsePreviousValue : IndicatorCalculationInfo
    {

   

        /// <summary>
        /// used to store price queue
        /// </summary>
       public  Queue<Double> PriceQueue = new Queue<Double>();
    }
}
