/*
 * Exposes one triangular moving average calculation through ITriangularMovingAverage. Period comes
 * from the base class, and TMA and Result both return the series assigned to TMAOutputSeries. A
 * separate SMA series is created with each instance.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class TriangularMovingAverageInfo : IndicatorCalculationInfoBase, ITriangularMovingAverage
    {

        IIndicatorDataSeries tma;
        /// <summary>
        /// Tagged as the output named TMA. It is null until assigned.
        /// </summary>
        [OutputParameter("TMA")]
        public IIndicatorDataSeries TMAOutputSeries
        {
            set
            {
                tma = value;
            }
            get
            {
                return tma;
            }
        }

        readonly IndicatorInputSeries tmaInputSeries = new IndicatorInputSeries();

        /// <summary>
        /// Public and not readonly, so it can be replaced after construction, unlike the input
        /// series above.
        /// </summary>
        public IIndicatorDataSeries SMAoutputSeries = IndicatorDataHelper.CreateIndicatorDataSeries("SMA");

        public IndicatorInputSeries TMAInputSeries
        {
            get { return tmaInputSeries; }
        }

        int IMovingAverage.Period
        {
            get { return CalculationPeriod; }
        }

        IIndicatorDataSeries ITriangularMovingAverage.TMA
        {
            get { return TMAOutputSeries; }
        }

        IIndicatorDataSeries IMovingAverage.Result
        {
            get { return TMAOutputSeries; }
        }
    }
}
