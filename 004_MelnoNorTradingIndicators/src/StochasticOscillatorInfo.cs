/*
 * Carries the settings and series of a stochastic oscillator. Through IStochasticOscillator,
 * KPeriod reads the inherited CalculationPeriod, KSlowing reads CalcualtionLongPeriod and DPeriod
 * reads CalcualtionSignalPeriod, so whatever sets those properties also sets what the interface
 * reports.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Stochastic oscillator settings: %K period (the base period), %K slowing and %D period.
    /// </summary>
    public class StochasticOscillatorInfo : IndicatorCalculationInfoBase, IStochasticOscillator
    {
        public IndicatorInputSeries StochasticOscillatorInputSeries { get; } = new IndicatorInputSeries();
        public int CalcualtionLongPeriod { get; set; }
        public int CalcualtionSignalPeriod { get; set; }
        public MovingAverageType MAType { get; set; }
        /// <summary>
        /// Created once per instance under fixed names; because they are readonly, the three series
        /// references can't be swapped after construction.
        /// </summary>
        public readonly IIndicatorDataSeries KSeries = IndicatorDataHelper.CreateIndicatorDataSeries("KSeries");
        public readonly IIndicatorDataSeries CalculationSeries1 = IndicatorDataHelper.CreateIndicatorDataSeries("CalculationSeries1");
        public readonly IIndicatorDataSeries CalculationSeries2 = IndicatorDataHelper.CreateIndicatorDataSeries("CalculationSeries2");

        [OutputParameter("KSlowingSeries")]
        public IIndicatorDataSeries KSlowingSeries { get; set; }
        [OutputParameter("DSeries")]
        public IIndicatorDataSeries DSeries { get; set; }

        int IStochasticOscillator.KPeriod => CalculationPeriod;
        int IStochasticOscillator.KSlowing => CalcualtionLongPeriod;
        int IStochasticOscillator.DPeriod => CalcualtionSignalPeriod;
        /// <summary>
        /// PercentK returns KSlowingSeries rather than KSeries, and it is null until KSlowingSeries
        /// is assigned.
        /// </summary>
        IIndicatorDataSeries IStochasticOscillator.PercentK => KSlowingSeries;
        IIndicatorDataSeries IStochasticOscillator.PercentD => DSeries;
    }
}
