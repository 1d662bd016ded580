/*
 * Holds the settings and result series for a gator oscillator calculation. It keeps three numeric
 * fields, one input series built with the object, and four output series. Calculating code assigns
 * those output series through their setters, and each stays null until then. The explicit
 * IGatorOscillator members forward to the public properties and the inherited MainSeries. Code
 * holding only the interface can therefore read these series but cannot replace one.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class GatorOscillatorInfo : IndicatorCalculationInfoBase, IGatorOscillator
    {
        /// <summary>
        /// Plain public fields that start at zero. They have no property wrapper and no interface
        /// mapping, so any holder of the concrete class can change them at any time.
        /// </summary>
        public double SMA1;
        public double SMA2;
        public double SMA3;

        /// <summary>
        /// Readonly and created with the object, so the getter hands back the same instance for the
        /// object's whole lifetime. Its contents can still change.
        /// </summary>
        private  readonly IndicatorInputSeries gatorInputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries GatorInputSeries
        {
            get
            {
                return gatorInputSeries;
            }
        }

        private IIndicatorDataSeries gatorSeries;
        /// <summary>
        /// Tagged with the label Alligator rather than the property name; interface callers reach
        /// it as GatorSeries.
        /// </summary>
        [OutputParameter("Alligator")]
        public IIndicatorDataSeries GatorSeries
        {
            get { return gatorSeries; }
            set { gatorSeries = value; }
        }

        private IIndicatorDataSeries jaws;
        [OutputParameter("Jaws")]
        public IIndicatorDataSeries Jaws
        {
            get { return jaws; }
            set { jaws = value; }
        }

        private IIndicatorDataSeries teeth;
        [OutputParameter("Teeth")]
        public IIndicatorDataSeries Teeth
        {
            get { return teeth; }
            set { teeth = value; }
        }

        private IIndicatorDataSeries lips;
        [OutputParameter("Lips")]
        public IIndicatorDataSeries Lips
        {
            get { return lips; }
            set { lips = value; }
        }

        IChartDataSeries IGatorOscillator.MainSeries { get { return MainSeries; } }
        IIndicatorDataSeries IGatorOscillator.GatorSeries { get { return GatorSeries; } }
        IIndicatorDataSeries IGatorOscillator.Jaws { get { return Jaws; } }
        IIndicatorDataSeries IGatorOscillator.Teeth { get { return Teeth; } }
        IIndicatorDataSeries IGatorOscillator.Lips { get { return Lips; } }
    } 
    

}
