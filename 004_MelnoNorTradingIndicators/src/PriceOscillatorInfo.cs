/*
 * Holds the cycles, the moving average type and the series for a price oscillator calculation. The
 * short cycle is the inherited CalculationPeriod and the long cycle is stored here. LongMA,
 * ShortMA and CalculationSeries are created with the object, while OutputSeries is null until
 * assigned. The IPriceOscillator members expose only the two cycles, the main series and the
 * result.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class PriceOscillatorInfo : IndicatorCalculationInfoBase, IPriceOscillator
    {
        public readonly IIndicatorDataSeries LongMA=IndicatorDataHelper.CreateIndicatorDataSeries("LongMA");
        public readonly IIndicatorDataSeries ShortMA=IndicatorDataHelper.CreateIndicatorDataSeries("ShortMA");
        /// <summary>
        /// Public mutable field set to 0.65 for every new instance; no interface member exposes it.
        /// </summary>
        public double R2Scale = 0.65;
        public readonly IIndicatorDataSeries CalculationSeries =
            IndicatorDataHelper.CreateIndicatorDataSeries("CalculationSeries");
        
        private  readonly IndicatorInputSeries priceOscillatorInputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries PriceOscillatorInputSeries
        {
            get
            {
                return priceOscillatorInputSeries;
            }
        }

        private MovingAverageType maType;
        /// <summary>
        /// Holds the chosen MovingAverageType; if never set, it is that enum's default value. The
        /// interface does not map it.
        /// </summary>
        public MovingAverageType MAType
        {
            get { return maType; }
            set { maType = value; }
        }

        private int calcualtionLongPeriod;
        /// <summary>
        /// Stored as given; IPriceOscillator reads it as LongCycle, with no check that it exceeds
        /// ShortCycle.
        /// </summary>
        public int CalcualtionLongPeriod
        {
            get { return calcualtionLongPeriod; }
            set { calcualtionLongPeriod = value; }
        }

        
        private IIndicatorDataSeries outputSeries;
        [OutputParameter("PriceOscillator")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        int IPriceOscillator.LongCycle { get { return CalcualtionLongPeriod; } }
        int IPriceOscillator.ShortCycle { get { return CalculationPeriod; } }

        IChartDataSeries IPriceOscillator.MainSeries { get { return MainSeries; } }
        IIndicatorDataSeries IPriceOscillator.Result { get { return OutputSeries; } }
    } 
    

}
