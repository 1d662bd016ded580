/*
 * Bundles the intermediate and output series for an average directional index. The directional
 * movement components, true range, a smoothing series and running sums are each created eagerly
 * with a fixed name, while the ADX and ADXR outputs are left unset for the owner to assign. The
 * IAverageDirectionalIndex members forward to these properties and to the inherited MainSeries and
 * CalculationPeriod.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class AverageDirectionalIndexInfo:IndicatorCalculationInfoBase,IAverageDirectionalIndex
    {
        /// <summary>
        /// Unlike the readonly series below, these three fields can be reassigned from outside.
        /// Here they are plain intermediates, whereas DirectionalMovementIndexInfo exposes the same
        /// names as output properties.
        /// </summary>
        public IIndicatorDataSeries DINSeries = IndicatorDataHelper.CreateIndicatorDataSeries("DINSeries");
        public IIndicatorDataSeries DIPSeries = IndicatorDataHelper.CreateIndicatorDataSeries("DIPSeries");
        public IIndicatorDataSeries DMISeries = IndicatorDataHelper.CreateIndicatorDataSeries("DMISeries");

        public readonly IIndicatorDataSeries UpDMISeries = IndicatorDataHelper.CreateIndicatorDataSeries("UpDMISeries");
        public readonly IIndicatorDataSeries DownDMISeries = IndicatorDataHelper.CreateIndicatorDataSeries("DownDMISeries");

        public readonly IIndicatorDataSeries TrueRangeSeries = IndicatorDataHelper.CreateIndicatorDataSeries("TrueRangeSeries");
        public readonly IIndicatorDataSeries WelleswildersSmoothingSeries = IndicatorDataHelper.CreateIndicatorDataSeries("WelleswildersSmoothingSeries");
        
        public readonly IIndicatorDataSeries SumUpDMISeries = IndicatorDataHelper.CreateIndicatorDataSeries("SumUpDMISeries");
        public readonly IIndicatorDataSeries SumDownDMISeries = IndicatorDataHelper.CreateIndicatorDataSeries("SumDownDMISeries");

        /// <summary>
        /// Stays null until set, and the interface getter passes that null through unchanged.
        /// </summary>
        private IIndicatorDataSeries adxSeries;
        [OutputParameter("ADX")]
        public IIndicatorDataSeries ADXSeries
        {
            get { return adxSeries; }
            set { adxSeries = value; }
        }

        private IIndicatorDataSeries adxrSeries;
        [OutputParameter("ADXR")]
        public IIndicatorDataSeries ADXRSeries
        {
            get { return adxrSeries; }
            set { adxrSeries = value; }
        }

        #region IAverageDirectionalIndex Members

        int IAverageDirectionalIndex.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IAverageDirectionalIndex.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IAverageDirectionalIndex.ADXSeries
        {
            get { return ADXSeries; }
        }

        IIndicatorDataSeries IAverageDirectionalIndex.ADXRSeries
        {
            get { return ADXRSeries; }
        }

        #endregion
    }
}
