/*
 * Exposes one time series moving average calculation through ITimeSeriesMovingAverage and its
 * IMovingAverage members. Source, Period and MainSeries come from the base class. Both TSMA and
 * Result return the series assigned to TSMAOutputSeries, so they always give the same reference.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class TimeSeriesMovingAverageInfo : IndicatorCalculationInfoBase, ITimeSeriesMovingAverage
    {
        IIndicatorDataSeries tsma;
        /// <summary>
        /// Tagged with the output name VIDYA, the same name VIDYAInfo uses for its own output.
        /// </summary>
        [OutputParameter("VIDYA")]
        public IIndicatorDataSeries TSMAOutputSeries
        {
            set
            {
                tsma = value;
            }
            get
            {
                return tsma;
            }
        }

        readonly IndicatorInputSeries tsmaInputSeries = new IndicatorInputSeries();

        public IndicatorInputSeries TSMAInputSeries
        {
            get { return tsmaInputSeries; }
        }

        /// <summary>
        /// Public and not readonly, so a caller can replace this series after construction.
        /// </summary>
        public IIndicatorDataSeries Forcastseries = IndicatorDataHelper.CreateIndicatorDataSeries("Forecast");

        CalculationSource ITimeSeriesMovingAverage.Source
        {
            get { return CalculationSource; }
        }

        int IMovingAverage.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IMovingAverage.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries ITimeSeriesMovingAverage.TSMA
        {
            get { return TSMAOutputSeries; }
        }

        IIndicatorDataSeries IMovingAverage.Result
        {
            get { return TSMAOutputSeries; }
        }

    }
}
