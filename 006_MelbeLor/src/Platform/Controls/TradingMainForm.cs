/*
 * Builds the main window with a Windows menu whose items open the algo windows and four platform
 * components, all disabled until EnableComponents is called once the server's data has loaded. A
 * left status label shows the connection: first the configured server and port, then the result
 * passed to ShowConnectionStatus. A right label shows the latest Status message of the components,
 * marshalled to the UI thread. The form's colors follow the current DevExpress skin and change
 * with it while the form is open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Connection;
using MelnoNor.Trading.Platform.Components;
using MelnoNor.Trading.Settings;

namespace MelnoNor.Trading.Platform.Controls
{
    /// <summary>
    /// The platform's main window: the logo, the windows' menu and the connection's status.
    /// </summary>
    public class TradingMainForm : Form
    {
        private readonly TradingServerConnection connection;
        private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel messageLabel = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        /// <summary>
        /// Every item added by AddWindowItem, so EnableComponents can turn them all on together.
        /// </summary>
        private readonly List<ToolStripMenuItem> componentItems = new List<ToolStripMenuItem>();
        private TradingComponents components;

        public TradingMainForm(TradingServerConnection connection)
        {
            this.connection = connection;
            Text = ApplicationConfiguration.ApplicationTitle;
            Icon = ApplicationConfiguration.Images.ApplicationIcon;
            ClientSize = new Size(900, 600);
            StartPosition = FormStartPosition.CenterScreen;

            MainMenu = new MenuStrip();
            var windows = new ToolStripMenuItem("Windows");
            // Like the components, the algo windows list the server's symbols and read its accounts: they open once those have loaded.
            AddWindowItem(windows, "Indicators", () => new IndicatorsForm(connection).Show(this));
            AddWindowItem(windows, "Algo strategies", () => new AlgoStrategiesForm(connection).Show(this));
            windows.DropDownItems.Add(new ToolStripSeparator());
            foreach (var component in new[] { TradingComponent.DealingRateControlWin, TradingComponent.Ticker, TradingComponent.BinaryOptionsSimple, TradingComponent.OrderTemplates })
            {
                // Components is read when the item is clicked, not here, so it only needs to be
                // set before the items are enabled.
                AddWindowItem(windows, TradingComponents.Caption(component), () => Components.Open(component, null, true));
            }
            MainMenu.Items.Add(windows);
            var status = new StatusStrip();
            status.Items.Add(statusLabel);
            status.Items.Add(messageLabel);
            var logo = new PictureBox
            {
                Image = ApplicationConfiguration.Images.Company_Logo_Big,
                SizeMode = PictureBoxSizeMode.CenterImage,
                Dock = DockStyle.Top,
                Height = 80,
            };
            Controls.Add(logo);
            Controls.Add(MainMenu);
            // Docking runs from the last control added: the status strip takes the bottom, the
            // menu the top, and the logo the top just below the menu.
            Controls.Add(status);
            // Sends the form's keyboard menu handling, such as the Alt key, to this menu.
            MainMenuStrip = MainMenu;
            statusLabel.Text = string.Format(CultureInfo.InvariantCulture, "Connecting to {0}:{1} ...",
                ApplicationConfiguration.Server, ApplicationConfiguration.Port);

            ApplySkin(this, EventArgs.Empty);
            UserLookAndFeel.Default.StyleChanged += ApplySkin;
        }

        /// <summary>The menu from which the platform's windows are opened.</summary>
        public MenuStrip MainMenu { get; }

        public string StatusText { get { return statusLabel.Text; } }

        /// <summary>The last message of the platform's components, shown beside the connection's status.</summary>
        public string MessageText { get { return messageLabel.Text; } }

        /// <summary>The WPF components opened from the Windows menu; their items are enabled once the server's data has loaded.</summary>
        public TradingComponents Components
        {
            get { return components; }
            set
            {
                components = value;
                // Status may be raised on any thread. On the form's thread it shows at once, from
                // another thread it is posted, and it is dropped while the form has no window
                // handle.
                components.Status += (s, e) =>
                {
                    if (!InvokeRequired) { ShowStatus(e.Data); }
                    else if (IsHandleCreated) { BeginInvoke(new Action(() => ShowStatus(e.Data))); }
                };
            }
        }

        public void ShowStatus(string text) { messageLabel.Text = text; }

        private void AddWindowItem(ToolStripMenuItem windows, string caption, Action open)
        {
            // Starts disabled; only EnableComponents turns it on.
            var item = new ToolStripMenuItem(caption, null, (s, e) => open()) { Enabled = false };
            componentItems.Add(item);
            windows.DropDownItems.Add(item);
        }

        /// <summary>Enables the windows' menu items.</summary>
        public void EnableComponents()
        {
            foreach (var item in componentItems) { item.Enabled = true; }
        }

        /// <summary>Shows the server and the count of symbols received, or why it can't be reached.</summary>
        public void ShowConnectionStatus(Exception error)
        {
            // On success it shows the connection's own server and port, for example "Connected to
            // host:port - 250 symbols"; on failure it shows the configured ones with the error's
            // message.
            statusLabel.Text = error == null
                ? string.Format(CultureInfo.InvariantCulture, "Connected to {0}:{1} - {2} symbols",
                    connection.Server, connection.Port, connection.Symbols.Count)
                : string.Format(CultureInfo.InvariantCulture, "Not connected to {0}:{1} - {2}",
                    ApplicationConfiguration.Server, ApplicationConfiguration.Port, error.Message);
        }

        private void ApplySkin(object sender, EventArgs e)
        {
            // Reads the skin's Control and ControlText colors for the form's background and text.
            var skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            BackColor = skin.Colors["Control"];
            ForeColor = skin.Colors["ControlText"];
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The default look and feel outlives the form, so the handler is removed to stop skin
            // changes from reaching a closed form.
            UserLookAndFeel.Default.StyleChanged -= ApplySkin;
            base.OnFormClosed(e);
        }
    }
}
