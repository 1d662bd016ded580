/*
 * Holds the named true range series and the assignable average output of an average true range
 * calculation, and exposes them with the inherited period and main series through
 * IAverageTrueRangeData.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class AverageTrueRangeInfo : IndicatorCalculationInfoBase,IAverageTrueRangeData
    {
        /// <summary>
        /// Created at construction and readonly, so this field cannot be pointed at another series
        /// later.
        /// </summary>
        public readonly IIndicatorDataSeries TrueRangeOutputSeries = IndicatorDataHelper.CreateIndicatorDataSeries("TrueRange");

       
        private IIndicatorDataSeries averageTrueRangeOutputSeries;
        [OutputParameter("AverageTrueRange")]
         public IIndicatorDataSeries AverageTrueRangeOutputSeries
        {
            get { return averageTrueRangeOutputSeries; }
            set { averageTrueRangeOutputSeries = value; }
        }

        #region IAverageTrueRangeData Members

         int IAverageTrueRangeData.Period
         {
             get { return CalculationPeriod; }
         }

         IChartDataSeries IAverageTrueRangeData.MainSeries
         {
             get { return MainSeries; }
         }

         IIndicatorDataSeries IAverageTrueRangeData.Result
         {
             get { return AverageTrueRangeOutputSeries; }
         }

        #endregion
    }
}
