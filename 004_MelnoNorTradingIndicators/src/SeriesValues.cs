/*
 * Numbers the four bar price fields from one, so zero has no name.
 */
namespace MelnoNor.Trading.Indicators
{
    public enum SeriesValues
    {
        OpenPrice = 1,
        HighPrice = 2,
        LowPrice = 3,
        ClosePrice = 4,
    }
}
