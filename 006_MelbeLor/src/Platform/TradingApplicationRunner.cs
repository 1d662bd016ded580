using System;
using System.Configuration;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using MelnoNor.Trading.Connection;
using MelnoNor.Trading.Platform.Controls;
using MelnoNor.Trading.Settings;

namespace MelnoNor.Trading.Platform
{
    /// <summary>
    /// Runs the platform: connects to the trading server and opens the main form; closing the
    /// main form ends the program and the connection.
    /// </summary>
    public class TradingApplicationRunner : ApplicationContext
    {
        public TradingApplicationRunner()
        {
            // The application settings "Server" and "Port" point the platform at another server.
            string server = ConfigurationManager.AppSettings["Server"];
            string port = ConfigurationManager.AppSettings["Port"];
            if (!string.IsNullOrEmpty(server)) { ApplicationConfiguration.Server = server; }
            if (!string.IsNullOrEmpty(port)) { ApplicationConfiguration.Port = int.Parse(port, CultureInfo.InvariantCulture); }

            UserLookAndFeel.Default.SetSkinStyle(ApplicationConfiguration.DefaultTheme);
            Connection = new TradingServerConnection();
            var form = new TradingMainForm(Connection);
            MainForm = form;
            Connected = Connection.ConnectAsync(ApplicationConfiguration.Server, ApplicationConfiguration.Port);
            Connected.ContinueWith(t => form.ShowConnectionStatus(t.Exception?.GetBaseException()),
                TaskScheduler.FromCurrentSynchronizationContext());
        }

        public TradingServerConnection Connection { get; }

        /// <summary>Ends when the server's symbols have arrived, or fails when it can't be reached.</summary>
        public Task Connected { get; }

        protected override void ExitThreadCore()
        {
            Connection.Dispose();
            base.ExitThreadCore();
        }
    }
}
