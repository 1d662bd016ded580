/*
 * Holds the state for a mass index: an input series container, four named intermediates for the
 * high-minus-low range, two exponential averages and their ratio, and an assignable output.
 * IMassIndex exposes the output together with the inherited period and main series.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class MassIndexInfo:IndicatorCalculationInfoBase,IMassIndex
    {
        private readonly IndicatorInputSeries massIndexnputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries MassIndexnputSeries
        {
            get { return massIndexnputSeries; }
        }

        /// <summary>
        /// The four series are readonly and created when the instance is constructed, so the fields
        /// cannot later be redirected.
        /// </summary>
        public readonly IIndicatorDataSeries HighMinusLowSeries = IndicatorDataHelper.CreateIndicatorDataSeries("HighMinusLowSeries");
        public readonly IIndicatorDataSeries EMA1Series = IndicatorDataHelper.CreateIndicatorDataSeries("EMA1Series");
        public readonly IIndicatorDataSeries EMA2Series = IndicatorDataHelper.CreateIndicatorDataSeries("EMA2Series");
        public readonly IIndicatorDataSeries RatioOfEMAsSeries = IndicatorDataHelper.CreateIndicatorDataSeries("RatioOfEMAsSeries");

        /// <summary>
        /// Null until assigned, and Result hands it back as is.
        /// </summary>
        private IIndicatorDataSeries outputSeries;
         [OutputParameter("MassIndex")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        #region IMassIndex Members

        int IMassIndex.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IMassIndex.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IMassIndex.Result
        {
            get { return OutputSeries; }
        }

        #endregion
    }
}
