/*
 * Holds the input series, the result series and the period view for a linear regression R-squared
 * calculation. The interface Period is the inherited CalculationPeriod and Result is OutputSeries.
 * Whatever is set on the concrete class is what interface readers then see.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class LinearRegressionRSquaredInfo : IndicatorCalculationInfoBase, ILinearRegressionRSquared
    {

        /// <summary>
        /// Readonly and built with the object, so the getter below returns the same instance on
        /// every call.
        /// </summary>
        private  readonly IndicatorInputSeries linearRegressionRSquaredInputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries LinearRegressionRSquarednputSeries
        {
            get
            {
                return linearRegressionRSquaredInputSeries;
            }
        }

        /// <summary>
        /// Null until calculating code assigns it, and interface readers get that null until then.
        /// </summary>
        private IIndicatorDataSeries outputSeries;

        [OutputParameter("LinearRegressionRSquared")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        int ILinearRegressionRSquared.Period { get { return CalculationPeriod; } }
        IChartDataSeries ILinearRegressionRSquared.MainSeries { get { return MainSeries; } }
        IIndicatorDataSeries ILinearRegressionRSquared.Result { get { return OutputSeries; } }
    } 
    

}
