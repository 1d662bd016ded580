/*
 * Exposes one Welles Wilder smoothing average through IWellesWilderSmoothingMovingAverage, whose
 * Period, MainSeries and Result are implemented as IMovingAverage members. The first two come from
 * the base class, and Result returns the series assigned to WWSMMAOutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class WellesWilderSmoothingAverageInfo : IndicatorCalculationInfoBase, IWellesWilderSmoothingMovingAverage
    {
        IIndicatorDataSeries wwsmma;
        /// <summary>
        /// Tagged as the output named WWSMMA. It is null until assigned.
        /// </summary>
        [OutputParameter("WWSMMA")]
        public IIndicatorDataSeries WWSMMAOutputSeries
        {
            set
            {
                wwsmma = value;
            }
            get
            {
                return wwsmma;
            }
        }

        /// <summary>
        /// Created with the instance and exposed only through a getter.
        /// </summary>
        readonly IndicatorInputSeries wwsmmaInputSeries = new IndicatorInputSeries();

        public IndicatorInputSeries WWSMMAInputSeries
        {
            get { return wwsmmaInputSeries; }
        }

        int IMovingAverage.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IMovingAverage.MainSeries
        {
            get { return MainSeries; }
        }


        IIndicatorDataSeries IMovingAverage.Result
        {
            get { return WWSMMAOutputSeries; }
        }
    }
}
