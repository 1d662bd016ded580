/*
 * Maps each order trigger mode to the id of its display name, which AppLocalizer turns into the
 * localized text.
 */
using MelnoNor.Trading.Localization;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Extensions
{
    public static class TradeExtensions
    {
        /// <summary>The id of the mode's name.</summary>
        public static LocalizationId ToLocalization(this OrderTriggerMode mode)
        {
            switch (mode)
            {
                case OrderTriggerMode.Single: return LocalizationId.OrderTriggerModeSingle;
                case OrderTriggerMode.Double: return LocalizationId.OrderTriggerModeDouble;
                case OrderTriggerMode.TradSingle: return LocalizationId.OrderTriggerModeTraditional;
                case OrderTriggerMode.Disable: return LocalizationId.OrderTriggerModeDisable;
                // Any mode not listed above, including a number cast to the enum with no named
                // member, maps to the None name's id.
                default: return LocalizationId.OrderTriggerModeNone;
            }
        }
    }
}
