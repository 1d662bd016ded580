/*
 * Holds the settings and output slot for a commodity channel index: a tunable constant and an
 * output series, exposed with the inherited period and main series through ICommodityChannelIndex.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class CommodityChannelIndexInfo:IndicatorCalculationInfoBase,ICommodityChannelIndex
    {
        /// <summary>
        /// Public and mutable, so each instance starts at 0.015 but callers may overwrite it per
        /// instance.
        /// </summary>
        public double Multiplyconstant = 0.015;

        private IIndicatorDataSeries outputSeries;
         [OutputParameter("CommodityChannelIndex")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        #region ICommodityChannelIndex Members

         int ICommodityChannelIndex.Period
         {
             get { return CalculationPeriod; }
         }

         IChartDataSeries ICommodityChannelIndex.MainSeries
         {
             get { return MainSeries; }
         }

         IIndicatorDataSeries ICommodityChannelIndex.Result
         {
             get { return OutputSeries; }
         }

        #endregion
    }
}
