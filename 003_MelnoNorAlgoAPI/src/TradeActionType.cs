/*
 * Trade actions a TradeResponse records; members after None count up from 1.
 */
namespace MelnoNor.Algo.API
{
    public enum TradeActionType
    {
        None = 0,
        NewMarket,
        NewOrder,
        ModifyPosition,
        CancelContingent,
        ClosePosition,
        ModifyContingent
    }
}
