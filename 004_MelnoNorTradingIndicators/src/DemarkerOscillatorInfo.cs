/*
 * Holds the output series and four intermediate series for a DeMarker oscillator calculation. It
 * implements no indicator interface, so callers reach it only through this type or its base class.
 */
using MelnoNor.Algo.API;

namespace MelnoNor.Trading.Indicators
{
    public class DemarkerOscillatorInfo : IndicatorCalculationInfoBase
    {
        IIndicatorDataSeries outputSeries;
        [OutputParameter("DemarkerOscillator")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        /// <summary>
        /// Max and min series, each paired with its average. All four are readonly and created with
        /// the instance.
        /// </summary>
        public readonly IIndicatorDataSeries DeMaxSeries = IndicatorDataHelper.CreateIndicatorDataSeries("DeMaxSeries");
        public readonly IIndicatorDataSeries DeMinSeries = IndicatorDataHelper.CreateIndicatorDataSeries("DeMinSeries");
        public readonly IIndicatorDataSeries DeMaxAverageSeries = IndicatorDataHelper.CreateIndicatorDataSeries("DeMaxAverageSeries");
        public readonly IIndicatorDataSeries DeMinAverageSeries = IndicatorDataHelper.CreateIndicatorDataSeries("DeMinAverageSeries");
    }
}
