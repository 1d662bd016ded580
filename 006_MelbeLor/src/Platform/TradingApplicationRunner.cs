using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using MelnoNor.Trading.Chart;
using MelnoNor.Trading.Connection;
using MelnoNor.Trading.Platform.Components;
using MelnoNor.Trading.Serialization;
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
            Feeds = new TradingServerFeeds(Connection);
            var form = new TradingMainForm(Connection);
            form.Components = Components = new TradingComponents(form, Feeds);
            MainForm = form;
            // The constants take the context of the thread that first asks for it: this, the UI thread.
            GC.KeepAlive(ApplicationConstantsBase.Current.Synchronizer);
            var ui = TaskScheduler.FromCurrentSynchronizationContext();
            Connected = Connection.ConnectAsync(ApplicationConfiguration.Server, ApplicationConfiguration.Port);
            Connected.ContinueWith(t => form.ShowConnectionStatus(t.Exception?.GetBaseException()), ui);
            Loaded = Connected.ContinueWith(t => Feeds.LoadAsync(), TaskContinuationOptions.OnlyOnRanToCompletion).Unwrap()
                .ContinueWith(t => OnLoaded(form, t), ui);
            form.FormClosing += (s, e) => SaveLayout();
        }

        public TradingServerFeeds Feeds { get; }

        /// <summary>The WPF components' windows.</summary>
        public TradingComponents Components { get; }

        /// <summary>The file of the layout restored at the start and saved at the end.</summary>
        public string LayoutPath { get; set; } = Layout.UserLayoutPath;

        /// <summary>True once the layout has been restored; only then is it saved at the end.</summary>
        public bool LayoutRestored { get; private set; }

        /// <summary>Ends when the server's accounts, sessions and contracts are loaded and the layout is restored.</summary>
        public Task Loaded { get; }

        /// <summary>Sets the constants the components read, enables them and restores the layout.</summary>
        private void OnLoaded(TradingMainForm form, Task loaded)
        {
            if (loaded.Status != TaskStatus.RanToCompletion)
            {
                // Not connected: the connection's status is shown already.
                if (loaded.IsFaulted) { form.ShowConnectionStatus(loaded.Exception.GetBaseException()); }
                return;
            }
            var constants = ApplicationConstantsBase.Current as ApplicationConstants;
            if (constants != null)
            {
                constants.HistoryService = new TickHistoryService(Connection.Symbols);
                constants.ServerTimeOffset = Feeds.ServerTimeOffset;
            }
            form.EnableComponents();
            try { Components.Restore(Layout.Load(LayoutPath)); }
            catch (Exception ex) { form.ShowStatus("The layout could not be read: " + ex.Message); }
            LayoutRestored = true;
        }

        /// <summary>Saves the components' windows as the layout, before the main form closes them.</summary>
        public void SaveLayout()
        {
            if (!LayoutRestored) { return; }
            try { Layout.Save(LayoutPath, Components.GetLayout()); }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is System.Runtime.Serialization.SerializationException) { }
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
