using System.Collections.Generic;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// class for handling the incoming calculated values.
    /// in this class 3 output and 3 series are required.
    /// </summary>
    public class IndicatorCalculationInfo_3Output_3SeriesRequired : IndicatorCalculationInfo_2Output_2Result
    {
        /// <summary>
        /// Third output series, added to the two inherited from the base class.
        /// </summary>
        IIndicatorDataSeries _result3;
        public IIndicatorDataSeries Result3
        {
            get { return _result3; }
            set { _result3 = value;
            }
        }

        /// <summary>
        /// The list for the third output is created once with the object and is never replaced.
        /// </summary>
        public readonly List<BarUpdate> ResultSeries3 = new List<BarUpdate>();
    }

}
