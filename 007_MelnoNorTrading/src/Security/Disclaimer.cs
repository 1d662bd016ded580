namespace MelnoNor.Trading.Security
{
    /// <summary>Which disclaimer to show: one-click trading needs the trader's consent.</summary>
    public enum DisclaimerMode { None, FromCellPlaceOrderMode, FromCellDoubleClickPlaceOrderMode }

    public interface IDisclaimerService
    {
        /// <summary>Shows the disclaimer; true when the trader accepts it.</summary>
        bool ShowDisclaimer(DisclaimerMode mode);
    }
}
