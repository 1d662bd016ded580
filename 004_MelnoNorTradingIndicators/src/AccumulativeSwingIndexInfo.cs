/*
 * Holds the state for an accumulative swing index calculation: an input series container, one
 * named intermediate series and an output series, all exposed through IAccumulativeSwingIndex.
 * MainSeries and CalculationPeriod come from IndicatorCalculationInfoBase, and the output stays
 * null until something assigns it.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class AccumulativeSwingIndexInfo :  IndicatorCalculationInfoBase,IAccumulativeSwingIndex
    {
        private readonly IndicatorInputSeries accumulativeSwingIndexInputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries AccumulativeSwingIndexInputSeries
        {
            get { return accumulativeSwingIndexInputSeries; }
        }

        public readonly IIndicatorDataSeries SwingSeries = IndicatorDataHelper.CreateIndicatorDataSeries("SwingSeries");

        private IIndicatorDataSeries outputSeries;
        [OutputParameter("AccumulativeSwingIndex")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        #region IAccumulativeSwingIndex Members

        IChartDataSeries IAccumulativeSwingIndex.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IAccumulativeSwingIndex.Result
        {
            get { return OutputSeries; }
        }

        /// <summary>
        /// The interface's LimitValue is served by the inherited CalculationPeriod, so setting the
        /// period also sets the limit.
        /// </summary>
        int IAccumulativeSwingIndex.LimitValue
        {
            get { return CalculationPeriod; }
        }

        #endregion
    }
}
