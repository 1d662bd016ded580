/*
 * Holds the output and input series for a Welles Wilder moving average calculation. It implements
 * no indicator interface, so only its own members and the base class's members are reachable.
 */
using MelnoNor.Algo.API;

namespace MelnoNor.Trading.Indicators
{
    public class WellesWilderMovingAverageInfo : IndicatorCalculationInfoBase
    {
        IIndicatorDataSeries wwma;
        /// <summary>
        /// Tagged as the output named WWMA. It is null until assigned.
        /// </summary>
        [OutputParameter("WWMA")]
        public IIndicatorDataSeries WWMAOutputSeries
        {
            set
            {
                wwma = value;
            }
            get
            {
                return wwma;
            }
        }

        readonly IndicatorInputSeries wwmaInputSeries = new IndicatorInputSeries();

        public IndicatorInputSeries WWMAInputSeries
        {
            get { return wwmaInputSeries; }
        }
    }
}
