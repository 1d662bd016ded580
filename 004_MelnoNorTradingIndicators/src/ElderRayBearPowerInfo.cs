/*
 * Exposes one Elder Ray bear power calculation through IBearPower. Period and MainSeries come from
 * the base class, and Result returns the series assigned to OutputSeries. An EMASeries
 * intermediate series and an input series are created with each instance.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class ElderRayBearPowerInfo : IndicatorCalculationInfoBase, IBearPower
    {
        IIndicatorDataSeries outputSeries;
        /// <summary>
        /// Tagged as the output named ElderRayBearPower. It is null until assigned.
        /// </summary>
        [OutputParameter("ElderRayBearPower")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

        readonly IndicatorInputSeries elderRayBearPowerInputSeries = new IndicatorInputSeries();

        /// <summary>
        /// Readonly, so this reference stays fixed after construction.
        /// </summary>
        public readonly IIndicatorDataSeries EMASeries = IndicatorDataHelper.CreateIndicatorDataSeries("EMASeries");

        public IndicatorInputSeries ElderRayBearPowerInputSeries
        {
            get { return elderRayBearPowerInputSeries; }
        }

        int IBearPower.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IBearPower.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IBearPower.Result
        {
            get { return OutputSeries; }
        }
    }
}
