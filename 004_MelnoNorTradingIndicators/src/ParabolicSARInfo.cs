/*
 * Holds the MinAF and MaxAF bounds and the result series for a parabolic SAR calculation. It keeps
 * no input series, and the interface forwards both bounds as read-only values.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class ParabolicSARInfo : IndicatorCalculationInfoBase ,IParabolicSAR
    {

        private double minAF;
        /// <summary>
        /// No check keeps MinAF at or below MaxAF. Both start at zero and are kept exactly as
        /// assigned.
        /// </summary>
        public double MinAF
        {
            get { return minAF; }
            set { minAF = value; }
        }

        private double maxAF;
        public double MaxAF
        {
            get { return maxAF; }
            set { maxAF = value; }
        }

        private IIndicatorDataSeries outputSeries;
        [OutputParameter("ParabolicSAR")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        double IParabolicSAR.MinAF { get { return MinAF; } }
        double IParabolicSAR.MaxAF { get { return MaxAF; } }
        IChartDataSeries IParabolicSAR.MainSeries { get { return MainSeries; } }
        IIndicatorDataSeries IParabolicSAR.Result { get { return OutputSeries; } }
    } 
    

}
