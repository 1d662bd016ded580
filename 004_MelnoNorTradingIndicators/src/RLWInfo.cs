/*
 * Holds only a result series for an RLW calculation. Interface callers get the period from the
 * inherited CalculationPeriod, the main series from the base, and Result from OutputSeries, which
 * is null until set.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class RLWInfo : IndicatorCalculationInfoBase, IRLW
    {
        private IIndicatorDataSeries outputSeries;
        
        [OutputParameter("RLW")]
        public IIndicatorDataSeries OutputSeries
        {
            get { return outputSeries; }
            set { outputSeries = value; }
        }


        int IRLW.Period { get { return CalculationPeriod; } }
        IChartDataSeries IRLW.MainSeries { get { return MainSeries; } }
        IIndicatorDataSeries IRLW.Result { get { return OutputSeries; } }
    } 
    

}
