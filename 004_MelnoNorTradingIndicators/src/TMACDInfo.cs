/*
 * Keeps the settings and series of a triangular MACD. ITriangularMACD reads Period1 from the
 * inherited CalculationPeriod and Period2 from CalcualtionLongPeriod, and its Result is
 * OutputSeries. Four readonly series, two named TMA and two named SMA, are created with each
 * instance under fixed names.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Triangular MACD settings: short (the base period) and long triangular averages.
    /// </summary>
    public class TMACDInfo : IndicatorCalculationInfoBase, ITriangularMACD
    {
        public IndicatorInputSeries TMACDInputSeries { get; } = new IndicatorInputSeries();
        public int CalcualtionLongPeriod { get; set; }
        public readonly IIndicatorDataSeries TMA1Series = IndicatorDataHelper.CreateIndicatorDataSeries("TMA1Series");
        public readonly IIndicatorDataSeries TMA2Series = IndicatorDataHelper.CreateIndicatorDataSeries("TMA2Series");
        public readonly IIndicatorDataSeries SMA1Series = IndicatorDataHelper.CreateIndicatorDataSeries("SMA1Series");
        public readonly IIndicatorDataSeries SMA2Series = IndicatorDataHelper.CreateIndicatorDataSeries("SMA2Series");

        [OutputParameter("OutputSeries")]
        public IIndicatorDataSeries OutputSeries { get; set; }

        int ITriangularMACD.Period1 => CalculationPeriod;
        /// <summary>
        /// Period2 comes only from CalcualtionLongPeriod, which is 0 until it is set.
        /// </summary>
        int ITriangularMACD.Period2 => CalcualtionLongPeriod;
        IIndicatorDataSeries ITriangularMACD.Result => OutputSeries;
    }
}
