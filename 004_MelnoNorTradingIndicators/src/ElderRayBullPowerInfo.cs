/*
 * Exposes one Elder Ray bull power calculation through IBullPower. Period and MainSeries come from
 * the base class, and Result returns the series assigned to OutputSeries. An EMASeries
 * intermediate series and an input series are created with each instance.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class ElderRayBullPowerInfo : IndicatorCalculationInfoBase, IBullPower
    {
        IIndicatorDataSeries outputSeries;
        /// <summary>
        /// Tagged as the output named ElderRayBullPower. It is null until assigned.
        /// </summary>
        [OutputParameter("ElderRayBullPower")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        readonly IndicatorInputSeries elderRayBullPowerInputSeries = new IndicatorInputSeries();

        /// <summary>
        /// Readonly, so this reference stays fixed after construction.
        /// </summary>
        public readonly IIndicatorDataSeries EMASeries = IndicatorDataHelper.CreateIndicatorDataSeries("EMASeries");

        public IndicatorInputSeries ElderRayBullPowerInputSeries
        {
            get { return elderRayBullPowerInputSeries; }
        }

        int IBullPower.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IBullPower.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IBullPower.Result
        {
            get { return OutputSeries; }
        }
    }
}
