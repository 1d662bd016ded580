/*
 * Holds the state for high-low bands: a scale factor, named series for high, close and low values
 * and their squared counterparts, and three assignable band outputs. The IHighLowBands members
 * UPPER, LOWER and MIDDLE return TopSeries, BottomSeries and MiddleSeries, while the period and
 * main series come from the base class.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class HighLowBandsInfo: IndicatorCalculationInfoBase,IHighLowBands
    {
        /// <summary>
        /// A public mutable default of 0.8 per instance; this class only stores it, so its effect
        /// lies with the code that reads it.
        /// </summary>
        public double R2Scale = 0.8;

        public readonly IIndicatorDataSeries HighSeries = IndicatorDataHelper.CreateIndicatorDataSeries("High");
        public readonly IIndicatorDataSeries CloseSeries = IndicatorDataHelper.CreateIndicatorDataSeries("Close");
        public readonly IIndicatorDataSeries LowSeries = IndicatorDataHelper.CreateIndicatorDataSeries("Low");
        public readonly IIndicatorDataSeries TopSquaredSeries = IndicatorDataHelper.CreateIndicatorDataSeries("TopSquared");
        public readonly IIndicatorDataSeries MiddleSquaredSeries = IndicatorDataHelper.CreateIndicatorDataSeries("MiddleSquared");
        public readonly IIndicatorDataSeries BottomSquaredSeries = IndicatorDataHelper.CreateIndicatorDataSeries("BottomSquared");

        private IIndicatorDataSeries topSeries;
        [OutputParameter("Upper")]
        public IIndicatorDataSeries TopSeries
        {
            get { return topSeries; }
            set { topSeries = value; }
        }

        /// <summary>
        /// The output labels Upper, Lower and Middle differ from the property names Top, Bottom and
        /// Middle and from the interface's upper-case names. All three sets of names refer to the
        /// same three fields.
        /// </summary>
        private IIndicatorDataSeries bottomSeries;

        [OutputParameter("Lower")]
        public IIndicatorDataSeries BottomSeries
        {
            get { return bottomSeries; }
            set { bottomSeries = value; }
        }

        private IIndicatorDataSeries middleSeries;
        [OutputParameter("Middle")]
        public IIndicatorDataSeries MiddleSeries
        {
            get { return middleSeries; }
            set { middleSeries = value; }
        }

        #region IHighLowBands Members

        int IHighLowBands.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IHighLowBands.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IHighLowBands.UPPER
        {
            get { return TopSeries; }
        }

        IIndicatorDataSeries IHighLowBands.LOWER
        {
            get { return BottomSeries; }
        }

        IIndicatorDataSeries IHighLowBands.MIDDLE
        {
            get { return MiddleSeries; }
        }

        #endregion
    }
}
