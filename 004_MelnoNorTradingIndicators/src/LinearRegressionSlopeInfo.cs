/*
 * Holds the input series, the result series and the period for a linear regression slope
 * calculation. Apart from names and labels, it matches the R-squared info class member for member.
 * Interface callers read Period from the inherited CalculationPeriod and Result from OutputSeries,
 * which stays null until assigned.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class LinearRegressionSlopeInfo : IndicatorCalculationInfoBase, ILinearRegressionSlope
    {
        /// <summary>
        /// Readonly, so the getter below returns one fixed instance for the object's lifetime.
        /// </summary>
        private  readonly IndicatorInputSeries linearRegressionSlopeInputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries LinearRegressionSlopenputSeries
        {
            get
            {
                return linearRegressionSlopeInputSeries;
            }
        }

        
        private IIndicatorDataSeries outputSeries;

        [OutputParameter("LinearRegressionSlope")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        int ILinearRegressionSlope.Period { get { return CalculationPeriod; } }
        IChartDataSeries ILinearRegressionSlope.MainSeries { get { return MainSeries; } }
        IIndicatorDataSeries ILinearRegressionSlope.Result { get { return OutputSeries; } }
    } 
    

}
