/*
 * Holds an input series and a result series for a PriceROC calculation. The IPriceROC members map
 * only the main series and the result, so no period is exposed through this interface.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class PriceROCInfo : IndicatorCalculationInfoBase, IPriceROC
    {

        /// <summary>
        /// Readonly and created with the object, so its getter returns one fixed instance.
        /// </summary>
        private  readonly IndicatorInputSeries priceROCnputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries PriceROCnputSeries
        {
            get
            {
                return priceROCnputSeries;
            }
        }

        private IIndicatorDataSeries outputSeries;

        [OutputParameter("PriceROC")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }

       
        IChartDataSeries IPriceROC.MainSeries { get { return MainSeries; } }
        IIndicatorDataSeries IPriceROC.Result { get { return OutputSeries; } }
    } 
    

}
