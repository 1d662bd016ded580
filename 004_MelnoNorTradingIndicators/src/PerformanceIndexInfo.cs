/*
 * Holds an input series container and an assignable output for a performance index, exposed
 * through IPerformanceIndex. Unlike the other interfaces in these files, this one has no period
 * member.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class PerformanceIndexInfo : IndicatorCalculationInfoBase, IPerformanceIndex
    {
        /// <summary>
        /// Created once and readonly, and only a getter is exposed.
        /// </summary>
        private readonly IndicatorInputSeries performanceIndexnputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries PerformanceIndexnputSeries
        {
            get { return performanceIndexnputSeries; }
        }

        /// <summary>
        /// Null until assigned, and Result returns whatever was last set.
        /// </summary>
        private IIndicatorDataSeries outputSeries;
         [OutputParameter("PerformanceIndex")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        #region IPerformanceIndex Members

        IChartDataSeries IPerformanceIndex.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IPerformanceIndex.Result
        {
            get { return OutputSeries; }
        }

        #endregion
    }
}
