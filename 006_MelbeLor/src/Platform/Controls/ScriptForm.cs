using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MelnoNor.Algo;
using MelnoNor.Trading.Connection;

namespace MelnoNor.Trading.Platform.Controls
{
    /// <summary>
    /// A window that runs a script of the library on a symbol of the server: the symbol and the script
    /// chosen in its top bar, the script's inputs (their defaults shown on each choice) beside.
    /// </summary>
    public abstract class ScriptForm : Form
    {
        protected readonly TradingServerConnection connection;
        private readonly ComboBox symbols = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
        private readonly ComboBox scripts = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };

        protected ScriptForm(TradingServerConnection connection, string scriptKind, IEnumerable<Type> scriptTypes)
        {
            this.connection = connection;
            Parameters = new ScriptParameterGrid { Dock = DockStyle.Left, Width = 260 };
            TopBar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            TopBar.Controls.AddRange(new Control[] { new Label { Text = "Symbol", AutoSize = true, Padding = new Padding(6) }, symbols,
                new Label { Text = scriptKind, AutoSize = true, Padding = new Padding(6) }, scripts });

            symbols.Items.AddRange(connection.Symbols.Select(s => (object)s.ItemCode).ToArray());
            scripts.DisplayMember = "Name";
            scripts.Items.AddRange(scriptTypes.Cast<object>().ToArray());
            scripts.SelectedIndexChanged += (s, e) =>
            {
                var script = Activator.CreateInstance(ScriptType);
                ScriptParameters.SetDefaults(script);
                Parameters.ShowInputs(script);
            };
            if (symbols.Items.Count > 0) { symbols.SelectedIndex = 0; }
            if (scripts.Items.Count > 0) { scripts.SelectedIndex = 0; }
        }

        public ScriptParameterGrid Parameters { get; }

        /// <summary>The bar of the symbol and script choices, for the window's own buttons.</summary>
        protected FlowLayoutPanel TopBar { get; }

        public ComboBox Symbols { get { return symbols; } }

        protected ComboBox Scripts { get { return scripts; } }

        /// <summary>The script type chosen.</summary>
        protected Type ScriptType { get { return (Type)scripts.SelectedItem; } }

        /// <summary>A grid of values filling the window, read only.</summary>
        protected static DataGridView NewGrid(DataGridViewAutoSizeColumnsMode autoSize)
        {
            return new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
                AutoSizeColumnsMode = autoSize,
            };
        }

        /// <summary>Runs the action on the window's thread, unless the window is gone.</summary>
        protected void Post(Action action)
        {
            try { if (IsHandleCreated && !IsDisposed) { BeginInvoke(action); } }
            catch (InvalidOperationException) { }
        }
    }
}
