using System;
using System.Drawing;
using System.Windows.Forms;
using MelnoNor.Trading.Components.Common;
using MelnoNor.Trading.Components.Docking;
using MelnoNor.Trading.Settings;

namespace MelnoNor.Trading.Platform.Controls
{
    /// <summary>
    /// A window of the platform holding one component, with a status line for the answers to its
    /// orders; a window in the layout is saved with it when the program closes.
    /// </summary>
    public class ComponentForm : Form
    {
        private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };

        public ComponentForm(string caption, Size size, bool inLayout)
        {
            Text = caption;
            InLayout = inLayout;
            Icon = ApplicationConfiguration.Images.ApplicationIcon;
            ClientSize = size;
            ShowInTaskbar = false;
            var status = new StatusStrip();
            status.Items.Add(statusLabel);
            Controls.Add(status);
        }

        public TradingUserControl Component { get; private set; }

        /// <summary>True for a window saved with the layout; a detached cell or an order ticket is not.</summary>
        public bool InLayout { get; }

        public string StatusText { get { return statusLabel.Text; } }

        /// <summary>Fills the window with the component, in a dock panel whose caption (e.g. with the count of symbols) is the window's title.</summary>
        public void SetComponent(TradingUserControl component)
        {
            Component = component;
            var panel = new DockPanelEx { Dock = DockStyle.Fill, Text = Text };
            panel.PanelInfo.Text = Text;
            panel.TextChanged += (s, e) => Text = panel.Text;
            component.Dock = DockStyle.Fill;
            panel.Controls.Add(component);
            Controls.Add(panel);
            panel.BringToFront();
        }

        /// <summary>Runs the action on the window's thread, unless the window is gone.</summary>
        public void Post(Action action)
        {
            if (IsDisposed || !IsHandleCreated) { return; }
            try { BeginInvoke(action); }
            catch (InvalidOperationException) { }
        }

        public void ShowStatus(string text) { Post(() => statusLabel.Text = text); }
    }
}
