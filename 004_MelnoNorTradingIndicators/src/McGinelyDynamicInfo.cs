/*
 * Holds the period, a price queue, an input series and a result series for a McGinely dynamic
 * calculation. The interface exposes only the period, the main series and the result. The queue
 * and input series are reachable only through the concrete class.
 */
using System.Collections.Generic;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{

    public class McGinelyDynamicInfo : IndicatorCalculationInfoBase, IMcGinelyDynamic
    {

        /// <summary>
        /// Public and not readonly, so callers can change its contents and can also replace the
        /// queue itself. It starts empty with each new object.
        /// </summary>
        public Queue<double> PriceQueue = new Queue<double>();
        /// <summary>
        /// Readonly and created with the object, so its getter always returns this one instance.
        /// </summary>
        private  readonly IndicatorInputSeries mcGinelyDynamicInputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries McGinelyDynamicInputSeries
        {
            get
            {
                return mcGinelyDynamicInputSeries;
            }
        }

        
        private IIndicatorDataSeries outputSeries;

        [OutputParameter("McGinelyDynamic")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        int IMcGinelyDynamic.Period { get { return CalculationPeriod; } }
        IChartDataSeries IMcGinelyDynamic.MainSeries { get { return MainSeries; } }
        IIndicatorDataSeries IMcGinelyDynamic.Result { get { return OutputSeries; } }
    } 
    

}
