/*
 * Exposes one weighted moving average calculation through IWeightedMovingAverage. Period comes
 * from the base class, and both WMA and Result return the series assigned to WMAOutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class WeightedMovingAverageInfo : IndicatorCalculationInfoBase, IWeightedMovingAverage
    {
        IIndicatorDataSeries wma;
        /// <summary>
        /// Tagged as the output named WMA. It is null until assigned.
        /// </summary>
        [OutputParameter("WMA")]
        public IIndicatorDataSeries WMAOutputSeries
        {
            set
            {
                wma = value;
            }
            get
            {
                return wma;
            }
        }

        /// <summary>
        /// Input series created with the instance and exposed only through a getter.
        /// </summary>
        readonly IndicatorInputSeries wmaInputSeries = new IndicatorInputSeries();

        public IndicatorInputSeries WMAInputSeries
        {
            get { return wmaInputSeries; }
        }

        int IMovingAverage.Period
        {
            get { return CalculationPeriod; }
        }

        IIndicatorDataSeries IWeightedMovingAverage.WMA
        {
            get { return WMAOutputSeries; }
        }

        IIndicatorDataSeries IMovingAverage.Result
        {
            get { return WMAOutputSeries; }
        }


    }
}
