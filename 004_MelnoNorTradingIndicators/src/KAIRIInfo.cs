/*
 * Holds an input series container, a named SMASeries intermediate and the output for a KAIRI
 * calculation, exposed through IKairiRelativeIndex with the inherited period and main series.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class KAIRIInfo : IndicatorCalculationInfoBase, IKairiRelativeIndex
    {
        private readonly IndicatorInputSeries kairinputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries KAIRIInputSeries
        {
            get { return kairinputSeries; }
        }

        /// <summary>
        /// Not readonly, so outside code can replace it.
        /// </summary>
        public IIndicatorDataSeries SMASeries = IndicatorDataHelper.CreateIndicatorDataSeries("SMASeries");
        /// <summary>
        /// The output is stored under the name RAVISeries but labelled KAIRI, and it is what
        /// IKairiRelativeIndex.Result returns.
        /// </summary>
        private IIndicatorDataSeries raviSeries;
         [OutputParameter("KAIRI")]
        public IIndicatorDataSeries RAVISeries
        {
            get { return raviSeries; }
            set { raviSeries = value; }
        }

        #region IKairiRelativeIndex Members

        int IKairiRelativeIndex.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IKairiRelativeIndex.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IKairiRelativeIndex.Result
        {
            get { return RAVISeries; }
        }

        #endregion
    }
}
