/*
 * Holds the settings and output series for one Bollinger Bands calculation and exposes them
 * read-only through IBollingerBands. The interface members map straight onto this class's
 * properties, so the period the interface reports is the base class's CalculationPeriod and its
 * MainSeries is the base-class series. Two extra named series, MASeries and CalculationSeries, are
 * created with each instance and cannot be replaced afterwards.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class BollingerBandsInfo : IndicatorCalculationInfoBase, IBollingerBands
    {
        public const double R2Scale = 0.65;
        /// <summary>
        /// Created once per instance and exposed only through the getter below, so callers get this
        /// same object and cannot swap it.
        /// </summary>
        private readonly IndicatorInputSeries bollingerBandsInputSeries = new IndicatorInputSeries();

        public MovingAverageType MAType { get; set; }

        /// <summary>How many standard deviations each band lies from the middle band.</summary>
        public int StandardDeviation { get; set; }

        /// <summary>
        /// The OutputParameter names label the three band series; all three are assigned from
        /// outside, and the interface members below return whatever was assigned, or null if
        /// nothing was.
        /// </summary>
        [OutputParameter("Upper")]
        public IIndicatorDataSeries UpperSeries { get; set; }

        [OutputParameter("Lower")]
        public IIndicatorDataSeries LowerSeries { get; set; }

        [OutputParameter("Middle")]
        public IIndicatorDataSeries MiddleSeries { get; set; }

        public readonly IIndicatorDataSeries MASeries = IndicatorDataHelper.CreateIndicatorDataSeries("MASeries");

        public readonly IIndicatorDataSeries CalculationSeries = IndicatorDataHelper.CreateIndicatorDataSeries("CalculationSeries");

        public IndicatorInputSeries BollingerBandsInputSeries
        {
            get { return bollingerBandsInputSeries; }
        }

        int IBollingerBands.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IBollingerBands.MainSeries
        {
            get { return MainSeries; }
        }

        MovingAverageType IBollingerBands.MAType
        {
            get { return MAType; }
        }

        IIndicatorDataSeries IBollingerBands.Upper
        {
            get { return UpperSeries; }
        }

        IIndicatorDataSeries IBollingerBands.Middle
        {
            get { return MiddleSeries; }
        }

        IIndicatorDataSeries IBollingerBands.Lower
        {
            get { return LowerSeries; }
        }
    }
}
