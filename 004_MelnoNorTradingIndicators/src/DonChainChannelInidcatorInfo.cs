/*
 * Names the three output series of a Donchian channel calculation and reports the inherited
 * CalculationPeriod as the IDonchianChannel Period. It declares no input series of its own.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Donchian channel settings: highest high, lowest low and their midpoint.
    /// </summary>
    public class DonChainChannelInidcatorInfo : IndicatorCalculationInfoBase, IDonchianChannel
    {

        [OutputParameter("UpperSeries")]
        public IIndicatorDataSeries UpperSeries { get; set; }
        [OutputParameter("LowerSeries")]
        public IIndicatorDataSeries LowerSeries { get; set; }
        [OutputParameter("MiddleSeries")]
        public IIndicatorDataSeries MiddleSeries { get; set; }

        int IDonchianChannel.Period => CalculationPeriod;
    }
}
