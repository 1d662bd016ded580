/*
 * Holds the state of a historical volatility indicator: an input series, two named working series
 * created once per instance, and an output series tagged as the indicator's output parameter. Code
 * that uses it through IHistoricalVolatility sees the base class's CalculationPeriod as Period and
 * OutputSeries as Result.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Historical volatility settings: log returns, their deviation and the scaled result.
    /// </summary>
    public class HistoricalVolatilityInfo : IndicatorCalculationInfoBase, IHistoricalVolatility
    {
        public IndicatorInputSeries HistoricalVolatalityInputSeries { get; } = new IndicatorInputSeries();
        public int BarHistory { get; set; } = 300;
        public int stdDev { get; set; }
        public readonly IIndicatorDataSeries InterMediateseries = IndicatorDataHelper.CreateIndicatorDataSeries("InterMediateseries");
        public readonly IIndicatorDataSeries StdDeviationSeries = IndicatorDataHelper.CreateIndicatorDataSeries("StdDeviationSeries");

        [OutputParameter("OutputSeries")]
        public IIndicatorDataSeries OutputSeries { get; set; }

        /// <summary>
        /// These are explicit interface members, so Period and Result are reachable only through an
        /// IHistoricalVolatility reference, which is how the tests read the result.
        /// </summary>
        int IHistoricalVolatility.Period => CalculationPeriod;
        IIndicatorDataSeries IHistoricalVolatility.Result => OutputSeries;
    }
}
