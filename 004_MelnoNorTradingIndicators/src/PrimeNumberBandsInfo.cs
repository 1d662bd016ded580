/*
 * Holds two assignable band outputs labelled Upper and Lower on top of
 * IndicatorCalculationInfoBase, with no indicator interface and no intermediate series.
 */
using MelnoNor.Algo.API;

namespace MelnoNor.Trading.Indicators
{
    public class PrimeNumberBandsInfo : IndicatorCalculationInfoBase
    {
        /// <summary>
        /// Both stay null until set.
        /// </summary>
        private IIndicatorDataSeries upperSeries;
        [OutputParameter("Upper")]
        public IIndicatorDataSeries UpperSeries
        {
            get { return upperSeries; }
            set { upperSeries = value; }
        }

        private IIndicatorDataSeries lowerSeries;
        [OutputParameter("Lower")]
        public IIndicatorDataSeries LowerSeries
        {
            get { return lowerSeries; }
            set { lowerSeries = value; }
        }
    }
}
