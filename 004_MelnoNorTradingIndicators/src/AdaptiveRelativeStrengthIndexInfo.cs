/*
 * Carries the state of an adaptive relative strength index run: running gain and loss averages, an
 * input series container, a named intermediate series and the output.
 * IAdaptiveRelativeStrengthIndex exposes them, with the period taken from the inherited
 * CalculationPeriod.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class AdaptiveRelativeStrengthIndexInfo : IndicatorCalculationInfoBase,IAdaptiveRelativeStrengthIndex
    {
        /// <summary>
        /// Both averages start at zero and are public mutable fields, so their values stay on this
        /// instance between calls, and a reused instance keeps the last values unless they are
        /// reset.
        /// </summary>
        public double AverageGain = 0.0;
        public double AverageLoss = 0.0;

        private readonly IndicatorInputSeries adaptiveRelativeStrengthIndexnputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries AdaptiveRelativeStrengthIndexnputSeries
        {
            get { return adaptiveRelativeStrengthIndexnputSeries; }
        }

        /// <summary>
        /// Not readonly, so outside code can replace this series object.
        /// </summary>
        public IIndicatorDataSeries RSISeries = IndicatorDataHelper.CreateIndicatorDataSeries("RSISeries");

        private IIndicatorDataSeries outputSeries;
        [OutputParameter("AdaptiveRelativeStrengthIndex")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        #region IAdaptiveRelativeStrengthIndex Members

        int IAdaptiveRelativeStrengthIndex.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IAdaptiveRelativeStrengthIndex.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IAdaptiveRelativeStrengthIndex.Result
        {
            get { return OutputSeries; }
        }

        #endregion
    }
}
