/*
 * Holds the settings and series for one awesome oscillator calculation and exposes them through
 * IAwesomeOscillator. ShortPeriod reads the inherited CalculationPeriod, while LongPeriod reads
 * CalcualtionLongPeriod, which is 0 unless set. Three readonly intermediate series are created
 * with each instance, and the result series is assigned from outside.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class AwesomeOscillatorInfo : IndicatorCalculationInfoBase, IAwesomeOscillator
    {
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

        /// <summary>
        /// Input series object created with the instance and exposed read-only through
        /// AwesomeOscillatorInputSeries.
        /// </summary>
        readonly IndicatorInputSeries awesomeOscillatorInputSeries = new IndicatorInputSeries();
        IIndicatorDataSeries outputSeries;
        /// <summary>
        /// Tagged as the output named AwesomeOscillator. Result returns this same reference.
        /// </summary>
        [OutputParameter("AwesomeOscillator")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        public IndicatorInputSeries AwesomeOscillatorInputSeries
        {
            get { return awesomeOscillatorInputSeries; }
        }
        /// <summary>
        /// Named intermediate series created per instance. Being readonly, their references cannot
        /// be replaced after construction.
        /// </summary>
        public readonly IIndicatorDataSeries MedianSeries = IndicatorDataHelper.CreateIndicatorDataSeries("MedianSeries");
        public readonly IIndicatorDataSeries SMASeries1 = IndicatorDataHelper.CreateIndicatorDataSeries("SMASeries1");
        public readonly IIndicatorDataSeries SMASeries2 = IndicatorDataHelper.CreateIndicatorDataSeries("SMASeries2");

        IChartDataSeries IAwesomeOscillator.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IAwesomeOscillator.Result
        {
            get { return OutputSeries; }
        }

        int IAwesomeOscillator.ShortPeriod
        {
            get { return CalculationPeriod; }
        }

        int IAwesomeOscillator.LongPeriod
        {
            get { return CalcualtionLongPeriod; }
        }
    }
}
