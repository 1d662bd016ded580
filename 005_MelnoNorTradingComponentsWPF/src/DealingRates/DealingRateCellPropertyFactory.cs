namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    using System;

    public static class DealingRateCellPropertyFactory
    {
        /// <summary>
        /// The quote board's cells (panel mode) and a detached cell (window mode) trade with the
        /// trigger mode and quantity they show; a detached cell closes but keeps its level. An order
        /// ticket only shows the prices (OrderTicketMode), or places its order by a single click on a
        /// captioned button (OrderTicketOrderPlaceMode; the advance mode also picks the quantity).
        /// Any other mode throws, so a new mode needs its own case here.
        /// </summary>
        public static IDealingRateCellProperty GetCellProperty(DealingRateControlMode mode)
        {
            switch (mode)
            {
                case DealingRateControlMode.PanelMode:
                case DealingRateControlMode.WindowMode:
                    return new DealingRateCellProperty
                    {
                        Mode = mode,
                        IsTradable = true,
                        CanShowOrderTriggerModeCombo = true,
                        CanShowQuantityCombo = true,
                        CanShowExpander = mode == DealingRateControlMode.PanelMode,
                        CanPlaceOrder = true,
                        CanEnableOrderButton = true,
                        CanChangeCellStyleLevel = mode == DealingRateControlMode.PanelMode,
                        CanShowCloseButton = true
                    };
                case DealingRateControlMode.OrderTicketMode:
                    return new DealingRateCellProperty
                    {
                        Mode = mode,
                        CanShowBuyCaptionInButton = true,
                        CanShowSellCaptionInButton = true
                    };
                case DealingRateControlMode.OrderTicketOrderPlaceMode:
                case DealingRateControlMode.OrderTicketAdvanceMode:
                    return new DealingRateCellProperty
                    {
                        Mode = mode,
                        IsTradable = true,
                        CanShowQuantityCombo = mode == DealingRateControlMode.OrderTicketAdvanceMode,
                        CanPlaceOrder = true,
                        CanEnableOrderButton = true,
                        CanShowBuyCaptionInButton = true,
                        CanShowSellCaptionInButton = true,
                        IsOnlySingleClickAllowed = true
                    };
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
