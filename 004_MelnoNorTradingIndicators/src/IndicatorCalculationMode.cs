/*
 * Lists the price fields or derived values an indicator can be calculated from, numbered from zero
 * in declaration order.
 */
namespace MelnoNor.Trading.Indicators
{
    public enum IndicatorCalculationMode
    {
        None,
        OpenPrice,
        HighPrice,
        LowPrice,
        ClosePrice,
        Volume,
        Custom,
        SMA,
        Median,
        HML,
        Ohlc4,
        Typical
    }
}
