using System;
using System.Collections.Generic;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// class for handling the incoming calculated values.
    /// in this class 4 output and 4 series are required.
    /// </summary>
    public class IndicatorCalculationInfo_4Output_4SeriesRequired : IndicatorCalculationInfo_3Output_3SeriesRequired
    {
        /// <summary>
        /// Fourth output series, added to the three inherited ones.
        /// </summary>
        IIndicatorDataSeries _result4;
        public IIndicatorDataSeries Result4
        {
            get { return _result4; }
            set {_result4 = value;
            }
        }

        /// <summary>
        /// Update list for the fourth output. It is fixed once the object is created.
        /// </summary>
        public readonly List<BarUpdate> ResultSeries4 = new List<BarUpdate>();
    }


    /// <summary>
    /// this class is used for SMA values.
    /// </summary>
    public class IndicatorCalculationInfo_4Output_4SeriesRequired_UseSMA : IndicatorCalculationInfo_4Output_4SeriesRequired
    {
        /// <summary>
        /// Three running SMA values on top of four outputs, each starting at 0.
        /// </summary>
        public Double SMA1 = 0, SMA2 = 0, SMA3 = 0;
    }

}
