/*
 * Holds the moving average type, a scale value and three series for a rainbow oscillator
 * calculation. The class is internal and implements no indicator interface. Only code in the same
 * assembly can use it, and it works through these public members directly rather than through an
 * interface view.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    internal class RainbowOscillatorInfo : IndicatorCalculationInfoBase
    {
        /// <summary>
        /// Created through IndicatorDataHelper when the object is built. Being readonly, it can be
        /// filled but not replaced.
        /// </summary>
        public readonly IIndicatorDataSeries MovingAverageSeries =
            IndicatorDataHelper.CreateIndicatorDataSeries("MovingAverageSeries");
        /// <summary>
        /// Set to 0.65 for each new instance, and changeable by any code that can see the class.
        /// </summary>
        public double R2Scale = 0.65;
        public readonly IIndicatorDataSeries CalculationSeries =
            IndicatorDataHelper.CreateIndicatorDataSeries("CalculationSeries");
        
        private  readonly IndicatorInputSeries rainbowOscillatorInputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries RainbowOscillatorInputSeries
        {
            get
            {
                return rainbowOscillatorInputSeries;
            }
        }

        private MovingAverageType maType;
        public MovingAverageType MAType
        {
            get { return maType; }
            set { maType = value; }
        }

        
        /// <summary>
        /// Null until calculating code assigns it, and tagged with the label RainbowOscillator.
        /// </summary>
        private IIndicatorDataSeries outputSeries;
        [OutputParameter("RainbowOscillator")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }
    }
}
