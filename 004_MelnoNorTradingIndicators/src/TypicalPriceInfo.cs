using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Typical price, (high + low + close) / 3, of each bar.
    /// </summary>
    public class TypicalPriceInfo : IndicatorCalculationInfoBase, ITypicalPrice
    {

        [OutputParameter("TypicalPriceOutputSeries")]
        public IIndicatorDataSeries TypicalPriceOutputSeries { get; set; }

        IIndicatorDataSeries ITypicalPrice.Result => TypicalPriceOutputSeries;
    }
}
