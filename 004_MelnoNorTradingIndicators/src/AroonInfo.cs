/*
 * Carries the two output series of one Aroon calculation and exposes them through IAroon, together
 * with the base class's period and main series. Up and Down return whatever has been assigned to
 * AroonUpSeries and AroonDownSeries, so both are null until set.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class AroonInfo : IndicatorCalculationInfoBase, IAroon
    {
        IIndicatorDataSeries up;
        IIndicatorDataSeries down;
        /// <summary>
        /// Tagged as the output named AroonUp. It is paired with AroonDownSeries below.
        /// </summary>
        [OutputParameter("AroonUp")]
        public IIndicatorDataSeries AroonUpSeries
        {
            set
            {
                up = value;
            }
            get
            {
                return up;
            }
        }

        [OutputParameter("AroonDown")]
        public IIndicatorDataSeries AroonDownSeries
        {
            set
            {
                down = value;
            }
            get
            {
                return down;
            }
        }

        /// <summary>
        /// Period maps straight to the inherited CalculationPeriod, so no separate field is kept.
        /// </summary>
        int IAroon.Period
        {
            get { return CalculationPeriod; }
        }

        IChartDataSeries IAroon.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IAroon.Up
        {
            get { return AroonUpSeries; }
        }

        IIndicatorDataSeries IAroon.Down
        {
            get { return AroonDownSeries; }
        }
    }
}
