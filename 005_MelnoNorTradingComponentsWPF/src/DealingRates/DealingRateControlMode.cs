/*
 * Layouts a dealing rate control can take: a panel, a window, or one of several order ticket
 * variants.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    public enum DealingRateControlMode { PanelMode, WindowMode, OrderTicketMode, OrderTicketOrderPlaceMode, OrderTicketAdvanceMode }
}
