/*
 * Maps the three cycles of IUltimateOscillator onto settable properties: Cycle1 is the inherited
 * CalculationPeriod, Cycle2 is CalcualtionLongPeriod and Cycle3 is CalcualtionSignalPeriod, and
 * Result returns OutputSeries. The two declared period properties start at 0 until they are
 * assigned.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Ultimate oscillator settings: the three cycles, the first being the base period.
    /// </summary>
    public class UltimateOscillatorInfo : IndicatorCalculationInfoBase, IUltimateOscillator
    {
        public int CalcualtionLongPeriod { get; set; }
        public int CalcualtionSignalPeriod { get; set; }

        [OutputParameter("OutputSeries")]
        public IIndicatorDataSeries OutputSeries { get; set; }

        int IUltimateOscillator.Cycle1 => CalculationPeriod;
        int IUltimateOscillator.Cycle2 => CalcualtionLongPeriod;
        int IUltimateOscillator.Cycle3 => CalcualtionSignalPeriod;
        IIndicatorDataSeries IUltimateOscillator.Result => OutputSeries;
    }
}
