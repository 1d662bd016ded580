/*
 * Starts the trading platform desktop app after instance, culture and display-scaling checks,
 * returning early if either of the first two fails. Only when no scaling error is reported does it
 * set up rendering and skins, fill the shared ApplicationConfiguration with connection, theme,
 * image and feature settings, and run a TradingApplicationRunner.
 */
using System;
using System.Windows.Forms;
using MelnoNor.Trading.Settings;
using MelnoNor.Trading.Utilities;
using MelnoNor.Trading.Platform.Controls;
using MelnoNor.Trading.Platform.Utilities;
using DevExpress.Skins;
using MelnoNor.Trading.Platform;

namespace MelbeLor
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its UI and COM-backed features such
        /// as dialogs and the clipboard.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ApplicationConfiguration.ApplicationTitle = "MelbeLor";
            
            // Run only a single instance of the trading platform
            bool isAllowed = StartupHelper.CheckInstance();
            if (!isAllowed) { return; }

            // Verify proper language configuration
            isAllowed = StartupHelper.CheckCultureInfo();
            if (!isAllowed) { return; }

            // Verify the display settings
            var displaySettings = new DisplaySettingsErrorHelper();

            isAllowed = displaySettings.CheckWindowDPIScalingError();

            // A true result shows the scaling error and exits without starting the platform.
            if (isAllowed)
            {
                displaySettings.ShowWindowScalingError();
            }
            else
            {
                // Both calls must run before any window is created.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Enable skins on all the forms.
                SkinManager.EnableFormSkins();

                ApplicationConfiguration.DefaultTheme = "Dark";
                ApplicationConfiguration.Server = "demo1.trading-server.example";
                ApplicationConfiguration.Port = 8200;
                ApplicationConfiguration.Images.ApplicationIcon = Properties.Resources.ApplicationIcon;
                ApplicationConfiguration.Images.Company_Logo_Big = Properties.Resources.Company_Logo_Big;
                ApplicationConfiguration.AllowAccountCloseAllOption = true;
                ApplicationConfiguration.WatchlistNoLiveIndication = false;

                ApplicationConfiguration.EnableMarketCancelOrEdit = false;
                ApplicationConfiguration.StockExchangeTrader = false;

                // Run blocks on the message loop until the runner ends it.
                Application.Run(new TradingApplicationRunner());
            }

        }

    }
}
