/*
 * Holds a stochastic RSI's settings and running state: AverageGain and AverageLoss start at 0 and
 * hold whatever was last set, and RSISeries is a readonly series created per instance. Through
 * IStochasticxRSI, Period reads the inherited CalculationPeriod and Result returns
 * StochasticxRSIOutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Stochastic RSI settings; the RSI averages are kept between calls.
    /// </summary>
    public class StochasticxRSIInfo : IndicatorCalculationInfoBase, IStochasticxRSI
    {
        public IndicatorInputSeries StochasticxRSIInputSeries { get; } = new IndicatorInputSeries();
        public double AverageGain { get; set; }
        public double AverageLoss { get; set; }
        public readonly IIndicatorDataSeries RSISeries = IndicatorDataHelper.CreateIndicatorDataSeries("RSISeries");

        [OutputParameter("StochasticxRSIOutputSeries")]
        public IIndicatorDataSeries StochasticxRSIOutputSeries { get; set; }

        int IStochasticxRSI.Period => CalculationPeriod;
        IIndicatorDataSeries IStochasticxRSI.Result => StochasticxRSIOutputSeries;
    }
}
