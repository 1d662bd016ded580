/*
 * Holds a Chaikin volatility calculation's settings, its input and work series, and its output.
 * The IChaikinVolatility view maps Period to the inherited CalculationPeriod and Result to
 * OutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Chaikin volatility settings: the average of the high-low range and its rate of change.
    /// </summary>
    public class ChaikinVolatalityInidcatorInfo : IndicatorCalculationInfoBase, IChaikinVolatility
    {
        public IndicatorInputSeries ChaikinInputSeries { get; } = new IndicatorInputSeries();
        public int ROC { get; set; }
        public MovingAverageType MAType { get; set; }
        public double R2Scale = 0.65;
        /// <summary>
        /// Both work series are set by field initializers when each object is built and cannot be
        /// reassigned afterwards.
        /// </summary>
        public readonly IIndicatorDataSeries ExponentialSeries = IndicatorDataHelper.CreateIndicatorDataSeries("ExponentialSeries");
        public readonly IIndicatorDataSeries CalculationSeries = IndicatorDataHelper.CreateIndicatorDataSeries("CalculationSeries");

        [OutputParameter("OutputSeries")]
        public IIndicatorDataSeries OutputSeries { get; set; }

        int IChaikinVolatility.Period => CalculationPeriod;
        IIndicatorDataSeries IChaikinVolatility.Result => OutputSeries;
    }
}
