/*
 * Holds the working and output series of a directional movement index. Up and down movement, true
 * range, a smoothing series and running sums are created eagerly with fixed names, while the three
 * outputs are assigned later. IDirectionalMovementIndex reads the outputs through their
 * properties, and its period and main series come from the inherited CalculationPeriod and
 * MainSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class DirectionalMovementIndexInfo : IndicatorCalculationInfoBase, IDirectionalMovementIndex
    {

        /// <summary>
        /// These intermediates use the same names and kinds as the matching fields in
        /// AverageDirectionalIndexInfo, but each class creates its own instances.
        /// </summary>
        public readonly IIndicatorDataSeries UpDMISeries = IndicatorDataHelper.CreateIndicatorDataSeries("UpDMISeries");
        public readonly IIndicatorDataSeries DownDMISeries = IndicatorDataHelper.CreateIndicatorDataSeries("DownDMISeries");

        public readonly IIndicatorDataSeries TrueRangeSeries = IndicatorDataHelper.CreateIndicatorDataSeries("TrueRangeSeries");
        public readonly IIndicatorDataSeries WelleswildersSmoothingSeries = IndicatorDataHelper.CreateIndicatorDataSeries("WelleswildersSmoothingSeries");

        public readonly IIndicatorDataSeries SumUpDMISeries = IndicatorDataHelper.CreateIndicatorDataSeries("SumUpDMISeries");
        public readonly IIndicatorDataSeries SumDownDMISeries = IndicatorDataHelper.CreateIndicatorDataSeries("SumDownDMISeries");

        /// <summary>
        /// The three output fields stay null until set. The explicit interface getters go through
        /// the public properties, so whatever is assigned there is what IDirectionalMovementIndex
        /// sees.
        /// </summary>
        private IIndicatorDataSeries dinSeries;
         [OutputParameter("DIN")]
        public IIndicatorDataSeries DINSeries
        {
            get { return dinSeries; }
            set { dinSeries = value; }
        }

        private IIndicatorDataSeries dipSeries;
         [OutputParameter("DIP")]
        public IIndicatorDataSeries DIPSeries
        {
            get { return dipSeries; }
            set { dipSeries = value; }
        }

        private IIndicatorDataSeries dmiSeries;
         [OutputParameter("DMI")]
        public IIndicatorDataSeries DMISeries
        {
            get { return dmiSeries; }
            set { dmiSeries = value; }
        }

        #region IDirectionalMovementIndex Members

        int IDirectionalMovementIndex.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IDirectionalMovementIndex.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IDirectionalMovementIndex.DINSeries
        {
            get { return DINSeries; }
        }

        IIndicatorDataSeries IDirectionalMovementIndex.DIPSeries
        {
            get { return DIPSeries; }
        }

        IIndicatorDataSeries IDirectionalMovementIndex.DMISeries
        {
            get { return DMISeries; }
        }

        #endregion
    }
}
