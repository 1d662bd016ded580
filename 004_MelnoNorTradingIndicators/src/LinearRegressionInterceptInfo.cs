/*
 * Holds a linear regression intercept calculation's input series and output. The
 * ILinearRegressionIntercept view maps Period to the inherited CalculationPeriod and Result to
 * OutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Linear regression intercept settings.
    /// </summary>
    public class LinearRegressionInterceptInfo : IndicatorCalculationInfoBase, ILinearRegressionIntercept
    {
        public IndicatorInputSeries LinearRegressionInterceptInputSeries { get; } = new IndicatorInputSeries();

        /// <summary>
        /// Null until the caller assigns it.
        /// </summary>
        [OutputParameter("OutputSeries")]
        public IIndicatorDataSeries OutputSeries { get; set; }

        int ILinearRegressionIntercept.Period => CalculationPeriod;
        IIndicatorDataSeries ILinearRegressionIntercept.Result => OutputSeries;
    }
}
