/*
 * Describes a TRIX calculation: one inherited period, exposed as ITRIX.Period, and three readonly
 * intermediate series created per instance under the names EMA1Series, EMA2Series and EMA3Series.
 * ITRIX.Result returns OutputSeries, whose setter is public and which is null until assigned.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// TRIX settings: the triple exponential average and its rate of change.
    /// </summary>
    public class TRIXInfo : IndicatorCalculationInfoBase, ITRIX
    {
        public IndicatorInputSeries TRIXInputSeries { get; } = new IndicatorInputSeries();
        public readonly IIndicatorDataSeries EMA1Series = IndicatorDataHelper.CreateIndicatorDataSeries("EMA1Series");
        public readonly IIndicatorDataSeries EMA2Series = IndicatorDataHelper.CreateIndicatorDataSeries("EMA2Series");
        public readonly IIndicatorDataSeries EMA3Series = IndicatorDataHelper.CreateIndicatorDataSeries("EMA3Series");

        [OutputParameter("OutputSeries")]
        public IIndicatorDataSeries OutputSeries { get; set; }

        int ITRIX.Period => CalculationPeriod;
        IIndicatorDataSeries ITRIX.Result => OutputSeries;
    }
}
