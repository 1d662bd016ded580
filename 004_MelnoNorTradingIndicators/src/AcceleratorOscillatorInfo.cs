/*
 * Holds the settings and series for one accelerator oscillator calculation and exposes them
 * through IAcceleratorOscillator. ShortPeriod reads the inherited CalculationPeriod, and the long
 * period reads CalcualtionLongPeriod. Result returns whatever series has been assigned to
 * OutputSeries. Five named intermediate series are created with each instance. Because they are
 * readonly, their references stay fixed after construction.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class AcceleratorOscillatorInfo : IndicatorCalculationInfoBase, IAcceleratorOscillator
    {
        /// <summary>
        /// Backing value for the long period. Nothing here initializes it, so it is 0 until a
        /// caller sets CalcualtionLongPeriod.
        /// </summary>
        int calcualtionLongPeriod;

        public int CalcualtionLongPeriod
        {
            get
            {
                return calcualtionLongPeriod;
            }
            set
            {
                calcualtionLongPeriod = value;
            }
        }

        readonly IndicatorInputSeries acceleratorOscillatorInputSeries = new IndicatorInputSeries();
        IIndicatorDataSeries outputSeries;
        /// <summary>
        /// The attribute tags this property as the output named AcceleratorOscillator. The series
        /// stays null until a caller assigns it, and the interface's Result returns this same
        /// reference.
        /// </summary>
        [OutputParameter("AcceleratorOscillator")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        public IndicatorInputSeries AcceleratorOscillatorInputSeries
        {
            get { return acceleratorOscillatorInputSeries; }
        }

        /// <summary>
        /// Intermediate series, each created under its own name when the object is built. Being
        /// readonly, these references cannot be swapped later.
        /// </summary>
        public readonly IIndicatorDataSeries AwesomeSMASeries = IndicatorDataHelper.CreateIndicatorDataSeries("AwesomeSMASeries");
        public readonly IIndicatorDataSeries AwesomeSeries = IndicatorDataHelper.CreateIndicatorDataSeries("AwesomeSeries");
        public readonly IIndicatorDataSeries MedianSeries = IndicatorDataHelper.CreateIndicatorDataSeries("MedianSeries");
        public readonly IIndicatorDataSeries SMASeries1 = IndicatorDataHelper.CreateIndicatorDataSeries("SMASeries1");
        public readonly IIndicatorDataSeries SMASeries2 = IndicatorDataHelper.CreateIndicatorDataSeries("SMASeries2");

        /// <summary>
        /// These explicit interface members map the interface's names onto this class's settings. A
        /// caller holding IAcceleratorOscillator sees CalculationPeriod as ShortPeriod and
        /// CalcualtionLongPeriod as longPeriod.
        /// </summary>
        int IAcceleratorOscillator.ShortPeriod
        {
            get { return CalculationPeriod; }
        }

        int IAcceleratorOscillator.longPeriod
        {
            get { return CalcualtionLongPeriod; }
        }

        IChartDataSeries IAcceleratorOscillator.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IAcceleratorOscillator.Result
        {
            get { return OutputSeries; }
        }
    }
}
