/*
 * Holds a linear regression forecast calculation's input series and output. The
 * ILinearRegressionForecast view maps Period to the inherited CalculationPeriod and Result to
 * OutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Linear regression forecast settings.
    /// </summary>
    public class LinearRegressionForeCastInfo : IndicatorCalculationInfoBase, ILinearRegressionForecast
    {
        public IndicatorInputSeries LinearRegressionForeCastInputSeries { get; } = new IndicatorInputSeries();

        /// <summary>
        /// Null until the caller assigns it.
        /// </summary>
        [OutputParameter("OutputSeries")]
        public IIndicatorDataSeries OutputSeries { get; set; }

        int ILinearRegressionForecast.Period => CalculationPeriod;
        IIndicatorDataSeries ILinearRegressionForecast.Result => OutputSeries;
    }
}
