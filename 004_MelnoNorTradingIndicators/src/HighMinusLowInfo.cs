/*
 * Holds an input series container and the HML output for a high-minus-low calculation, and exposes
 * them through IHighMinusLow.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;


namespace MelnoNor.Trading.Indicators
{
    public class HighMinusLowInfo : IndicatorCalculationInfoBase, IHighMinusLow
    {
        private readonly IndicatorInputSeries highMinusLowInputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries HighMinusLowInputSeries
        {
            get { return highMinusLowInputSeries; }
        }

        /// <summary>
        /// Null until assigned, and Result returns it unchanged.
        /// </summary>
        private IIndicatorDataSeries hmlSeries;
        [OutputParameter("HML")]
        public IIndicatorDataSeries HMLSeries
        {
            get { return hmlSeries; }
            set { hmlSeries = value; }
        }

        #region IHighMinusLow Members

        IChartDataSeries IHighMinusLow.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IHighMinusLow.Result
        {
            get { return HMLSeries; }
        }

        /// <summary>
        /// This interface names the period Periods rather than Period, but it still maps onto the
        /// inherited CalculationPeriod.
        /// </summary>
        int IHighMinusLow.Periods
        {
            get { return CalculationPeriod; }
        }

        #endregion
    }
}
