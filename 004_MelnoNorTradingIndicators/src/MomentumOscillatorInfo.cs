/*
 * Holds the input series and momentum output for a momentum oscillator. Through the interface, the
 * period is taken from the inherited CalculationPeriod.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class MomentumOscillatorInfo : IndicatorCalculationInfoBase, IMomentumOscillator
    {

        /// <summary>
        /// Readonly and created with the object, so the getter below returns the same instance
        /// every time.
        /// </summary>
        private readonly IndicatorInputSeries inputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries InputSeries
        {
            get
            {
                return inputSeries;
            }
        }

        private IIndicatorDataSeries momentum;
        /// <summary>
        /// The attribute label is WMA, not Momentum; interface callers still reach the series as
        /// Momentum.
        /// </summary>
        [OutputParameter("WMA")]
        public IIndicatorDataSeries Momentum
        {
            get { return momentum; }
            set { momentum = value; }
        }

        int IMomentumOscillator.Period { get { return CalculationPeriod; } }
        IChartDataSeries IMomentumOscillator.MainSeries { get { return MainSeries; } }
        IIndicatorDataSeries IMomentumOscillator.Momentum { get { return Momentum; } }
    }
}
