namespace MelnoNor.Algo.API
{
    /// <summary>
    /// This class encapsulates information about an account.
    /// </summary>
    public interface IAlgoAccount
    {
        /// <summary>
        /// Gets the account balance.
        /// </summary>
        double Balance { get; }

        /// <summary>
        /// Gets the account equity.
        /// </summary>
        double Equity { get; }

        /// <summary>
        /// Gets the account free margin.
        /// </summary>
        double FreeMargin { get; }

        /// <summary>
        /// Gets the account margin.
        /// </summary>
        double Margin { get; }

        /// <summary>
        /// Gets the account leverage.
        /// </summary>
        double Leverage { get; }

        /// <summary>
        /// These give the positions and pending orders of this account, as opposed to the
        /// provider's default account.
        /// </summary>
        IPositions Positions { get; }

        IPendingOrders PendingOrders { get; }

    }
}
