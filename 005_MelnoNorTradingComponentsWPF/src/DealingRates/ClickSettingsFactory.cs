/*
 * Maps an order trigger mode to its mouse-click settings; any other mode, including Default, gets
 * NullClickSettings.
 */
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    public static class ClickSettingsFactory
    {
        public static IMouseClickSettings GetClickSettings(OrderTriggerMode mode)
        {
            switch (mode)
            {
                case OrderTriggerMode.Single: return new SingleClickSettings();
                case OrderTriggerMode.Double: return new DoubleClickSettings();
                case OrderTriggerMode.TradSingle: return new TraditionalSingleClickSettings();
                default: return new NullClickSettings();
            }
        }
    }

}
