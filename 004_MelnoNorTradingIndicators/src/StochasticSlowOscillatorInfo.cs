/*
 * Exposes a slow stochastic through IStochasticSlowOscillator: Period reads the inherited
 * CalculationPeriod, and Result returns OutputSeries, which stays null until something assigns it.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Slow stochastic settings.
    /// </summary>
    public class StochasticSlowOscillatorInfo : IndicatorCalculationInfoBase, IStochasticSlowOscillator
    {

        [OutputParameter("OutputSeries")]
        public IIndicatorDataSeries OutputSeries { get; set; }

        int IStochasticSlowOscillator.Period => CalculationPeriod;
        IIndicatorDataSeries IStochasticSlowOscillator.Result => OutputSeries;
    }
}
