/*
 * Holds the moving average type, a scale value and the RVI and signal output series for a relative
 * vigor index calculation. Through IRelativeVigorIndex, callers read the period from the inherited
 * CalculationPeriod and the two series as last assigned. MAType and R2Scale are not mapped to the
 * interface.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
namespace MelnoNor.Trading.Indicators
{
    public class RelativeVigorindexInfo : IndicatorCalculationInfoBase,IRelativeVigorIndex
    {
        /// <summary>
        /// Public and mutable, holding 0.65 unless changed after construction.
        /// </summary>
        public double R2Scale = 0.65;
        private MovingAverageType maType;
        public MovingAverageType MAType
        {
            get { return maType; }
            set { maType = value; }
        }

        /// <summary>
        /// Null until assigned; published under the label RVI.
        /// </summary>
        private IIndicatorDataSeries rviSeries;
        [OutputParameter("RVI")]
        public IIndicatorDataSeries RVISeries
        {
            get { return rviSeries; }
            set { rviSeries = value; }
        }

        private IIndicatorDataSeries signalSeries;
        [OutputParameter("Signal")]
        public IIndicatorDataSeries SignalSeries
        {
            get { return signalSeries; }
            set { signalSeries = value; }
        }

        int IRelativeVigorIndex.Period { get { return CalculationPeriod; } }
        IChartDataSeries IRelativeVigorIndex.MainSeries { get { return MainSeries; } }
        IIndicatorDataSeries IRelativeVigorIndex.RVISeries { get { return RVISeries; } }
        IIndicatorDataSeries IRelativeVigorIndex.SignalSeries { get { return SignalSeries; } }
    }
}
