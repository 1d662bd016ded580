using System.Drawing;
using MelnoNor.Trading.DealingRates;

namespace MelnoNor.Trading.Settings
{
    /// <summary>
    /// The application's settings, assigned by the program at its start and read by the platform.
    /// </summary>
    public static class ApplicationConfiguration
    {
        public static string ApplicationTitle { get; set; }

        /// <summary>The name of the skin applied to the platform's windows.</summary>
        public static string DefaultTheme { get; set; }

        /// <summary>The trading server's host name or address.</summary>
        public static string Server { get; set; }

        /// <summary>The trading server's port.</summary>
        public static int Port { get; set; }

        public static bool AllowAccountCloseAllOption { get; set; }
        public static bool WatchlistNoLiveIndication { get; set; }
        public static bool EnableMarketCancelOrEdit { get; set; }
        public static bool StockExchangeTrader { get; set; }

        /// <summary>The highest cell style level the dealing rates offer.</summary>
        public static DealingRatesCellStyleLevel EnabledDealingRatesCellStyleLevel { get; set; } = DealingRatesCellStyleLevel.Level2;

        /// <summary>The application's images.</summary>
        public static class Images
        {
            public static Icon ApplicationIcon { get; set; }
            public static Image Company_Logo_Big { get; set; }
        }
    }
}
