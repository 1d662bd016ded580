/*
 * Adds a second output series, Result2, and a matching BarUpdate list to the base calculation
 * info. The three-output and 11-series classes build on it.
 */
using System.Collections.Generic;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
   public class IndicatorCalculationInfo_2Output_2Result : IndicatorCalculationInfo
    {
        IIndicatorDataSeries _result2;
        public IIndicatorDataSeries Result2
        {
            get { return _result2; }
            set { _result2 = value;
            }
        }

        public readonly List<BarUpdate> ResultSeries2 = new List<BarUpdate>();


    }

}
