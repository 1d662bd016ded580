/*
 * Exposes one Aroon oscillator calculation through IAroonOscillator. Period and MainSeries come
 * from the base class, and Result returns the series assigned to OutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class AroonOscillatorInfo : IndicatorCalculationInfoBase,IAroonOscillator
    {
        IIndicatorDataSeries OutputSeri;
        /// <summary>
        /// Tagged as the output named AroonOscillator. It is null until a caller sets it.
        /// </summary>
        [OutputParameter("AroonOscillator")]
        public IIndicatorDataSeries OutputSeries
        {
            set
            {
                OutputSeri = value;
            }
            get
            {
                return OutputSeri;
            }
        }

        int IAroonOscillator.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IAroonOscillator.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IAroonOscillator.Result
        {
            get { return OutputSeries; }
        }
    }
}
