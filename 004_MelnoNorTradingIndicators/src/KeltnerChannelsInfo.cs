/*
 * Holds the state for Keltner channels: an input series container, named true range, average true
 * range and exponential series, and upper, lower and middle outputs left for the owner to assign.
 * IKeltnerChannels forwards each of its members to the matching property here or to the inherited
 * CalculationPeriod and MainSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;


namespace MelnoNor.Trading.Indicators
{
    public class KeltnerChannelsInfo : IndicatorCalculationInfoBase, IKeltnerChannels
    {
        private readonly IndicatorInputSeries keltnerInputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries KeltnerInputSeries
        {
            get { return keltnerInputSeries; }
        }

        /// <summary>
        /// Each intermediate is created once per instance with a fixed name and is readonly, so the
        /// field always refers to that same series.
        /// </summary>
        public readonly IIndicatorDataSeries TrueRangeSeries = IndicatorDataHelper.CreateIndicatorDataSeries("TrueRange");
        public readonly IIndicatorDataSeries AverageTrueRangeSeries = IndicatorDataHelper.CreateIndicatorDataSeries("AverageTrueRange");
        public readonly IIndicatorDataSeries ExponentialSeries = IndicatorDataHelper.CreateIndicatorDataSeries("Exponential");


        /// <summary>
        /// Output fields default to null, so until they are set the channel getters on the
        /// interface return null.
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

        private IIndicatorDataSeries middleSeries;
        [OutputParameter("Middle")]
        public IIndicatorDataSeries MiddleSeries
        {
            get { return middleSeries; }
            set { middleSeries = value; }
        }

        #region IKeltnerChannels Members

        int IKeltnerChannels.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IKeltnerChannels.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IKeltnerChannels.UpperSeries
        {
            get { return UpperSeries; }
        }

        IIndicatorDataSeries IKeltnerChannels.LowerSeries
        {
            get { return LowerSeries; }
        }

        IIndicatorDataSeries IKeltnerChannels.MiddleSeries
        {
            get { return MiddleSeries; }
        }

        #endregion
    }
}
