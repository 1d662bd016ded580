using System;

namespace MelnoNor.Algo.API.Indicators
{
    /// <summary>
    /// See <see cref="IIndicators.ExponentialMovingAverageIndicator(IChartDataSeries, System.Int32, System.Int32, CalculationSource)  "/>
    /// </summary>
    public enum CalculationSource
    {
        /// <summary>
        /// Zero, so an unset source reads as None rather than as a price field.
        /// </summary>
        None = 0,
        /// <summary>
        /// Open price source
        /// </summary>
        OpenPrice = 1,

        /// <summary>
        /// High price source
        /// </summary>
        HighPrice = 2,

        /// <summary>
        /// Low price source
        /// </summary>
        LowPrice = 3,

        /// <summary>
        /// Close price source
        /// </summary>
        ClosePrice = 4,

        /// <summary>
        /// Short spellings of the price sources above, and sources derived from several prices.
        /// HLC, Candle and MainBarData only mark that an indicator reads whole bars.
        /// </summary>
        Open = OpenPrice, High = HighPrice, Low = LowPrice, Close = ClosePrice,
        Ohlc4 = 5, Typical = 6, Median = 7,
        HLC = None, Candle = None, MainBarData = None
    }
}
