/*
 * Holds the output slot for a comparative relative strength calculation and maps
 * IComparativeRelativeStrengthIndex onto it and onto the inherited period and main series. No
 * intermediate series are kept.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class ComparativeRelativeStrengthInfo : IndicatorCalculationInfoBase,IComparativeRelativeStrengthIndex
    {
        /// <summary>
        /// Null until assigned, and Result returns it as is.
        /// </summary>
        private IIndicatorDataSeries outputSeries;
        [OutputParameter("ComparativeRelativeStrength")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        #region IComparativeRelativeStrengthIndex Members

        int IComparativeRelativeStrengthIndex.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IComparativeRelativeStrengthIndex.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IComparativeRelativeStrengthIndex.Result
        {
            get { return OutputSeries; }
        }

        #endregion
    }
}
