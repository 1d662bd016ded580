/*
 * Maps each dealing-rate control mode to a fresh set of capability flags. Only panel mode may
 * populate symbols from a template, show a vertical scrollbar and be serialized. The three
 * order-ticket modes and window mode turn all three flags off. Any other value, such as an
 * undefined integer cast to the enum, throws NotImplementedException.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    using System;

    public static class DealingRateControlFactory
    {
        public static IDealingRateControlProperty GetControlProperty(DealingRateControlMode mode)
        {
            switch (mode)
            {
                // Each call returns a new instance, so a caller that changes a flag affects only
                // its own copy.
                case DealingRateControlMode.OrderTicketMode:
                case DealingRateControlMode.OrderTicketOrderPlaceMode:
                case DealingRateControlMode.OrderTicketAdvanceMode:
                    return new DealingRateControlProperty
                    {
                        CanPopulateSymbolsFromTemplate = false,
                        CanShowVerticalScrollbar = false,
                        IsElligibleToSerialize = false
                    };
                case DealingRateControlMode.PanelMode:
                    return new DealingRateControlProperty
                    {
                        CanPopulateSymbolsFromTemplate = true,
                        CanShowVerticalScrollbar = true,
                        IsElligibleToSerialize = true
                    };
                case DealingRateControlMode.WindowMode:
                    return new DealingRateControlProperty
                    {
                        CanPopulateSymbolsFromTemplate = false,
                        CanShowVerticalScrollbar = false,
                        IsElligibleToSerialize = false
                    };
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
