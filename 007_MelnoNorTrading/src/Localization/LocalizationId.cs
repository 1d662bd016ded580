namespace MelnoNor.Trading.Localization
{
    /// <summary>
    /// The ids of the platform's strings. Each name is the key of its string in the application's
    /// resources (MelnoNor.Trading.ApplicationResources); 0 is no string.
    /// </summary>
    public enum LocalizationId : uint
    {
        None = 0,
        AccountIsDisposed,
        AccountNotSelected,
        BinaryOptionExpiredLTime,
        BinaryOptionNotSelected,
        BoContractIsClosed,
        BoContractIsInLockOut,
        InvaildBOAmount,
        ManageSymbols,
        MarketNotSelected,
        OrderPlacementMode,
        OrderTriggerModeNone,
        OrderTriggerModeSingle,
        OrderTriggerModeDouble,
        OrderTriggerModeTraditional,
        OrderTriggerModeDisable,
    }

    public static class LocalizationIdEx
    {
        /// <summary>True for an id that names a string.</summary>
        public static bool IsValid(LocalizationId id)
        {
            return id != LocalizationId.None && System.Enum.IsDefined(typeof(LocalizationId), id);
        }
    }
}
