using System.Globalization;
using MelnoNor.Trading.Settings;

namespace MelnoNor.Trading.Trade
{
    public interface IAccount
    {
        int AccountId { get; }
        /// <summary>True once the account is closed and can't trade any more.</summary>
        bool IsDisposed { get; }
        /// <summary>The account's group: its settings per symbol.</summary>
        Group Group { get; }
    }

    /// <summary>A trading account and its funds.</summary>
    public class Account : IAccount
    {
        public Account(int accountId, Group group)
        {
            AccountId = accountId;
            Group = group;
        }

        public int AccountId { get; }
        public Group Group { get; }
        public bool IsDisposed { get; set; }
        public double Balance { get; set; }
        public double Equity { get; set; }
        /// <summary>The margin still free for new orders.</summary>
        public double AvailableMargin { get; set; }

        public override string ToString() { return AccountId.ToString(CultureInfo.CurrentCulture); }
    }
}
