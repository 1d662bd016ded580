/*
 * Exposes one VIDYA calculation through IVIDYA. Source, Period and MainSeries come from the base
 * class, and Result returns the series assigned to VIDYAOutputSeries. R2Scale and RsquaredSeries
 * are public, writable fields held per instance.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class VIDYAInfo : IndicatorCalculationInfoBase, IVIDYA
    {
        IIndicatorDataSeries vidya;
        /// <summary>
        /// Tagged as the output named VIDYA. It is null until assigned.
        /// </summary>
        [OutputParameter("VIDYA")]
        public IIndicatorDataSeries VIDYAOutputSeries
        {
            set
            {
                vidya = value;
            }
            get
            {
                return vidya;
            }
        }

        /// <summary>
        /// An instance field rather than a constant, so each object can carry its own value.
        /// </summary>
        public double R2Scale = 0.65;
        readonly IndicatorInputSeries vidyaInputSeries = new IndicatorInputSeries();

        public IndicatorInputSeries VIDYAInputSeries
        {
            get { return vidyaInputSeries; }
        }

        /// <summary>
        /// Created with the instance under the name RSquared. It is not readonly, so it can be
        /// replaced.
        /// </summary>
        public  IIndicatorDataSeries RsquaredSeries = IndicatorDataHelper.CreateIndicatorDataSeries("RSquared");

        CalculationSource IVIDYA.Source
        {
            get { return CalculationSource; }
        }

        int IVIDYA.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IVIDYA.MainSeries
        {
            get { return MainSeries; }
        }


        IIndicatorDataSeries IVIDYA.Result
        {
            get { return VIDYAOutputSeries; }
        }
    }
}
