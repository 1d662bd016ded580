using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using MelnoNor.Algo;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.Connection;

namespace MelnoNor.Trading.Platform.Controls
{
    /// <summary>
    /// Runs an indicator of the library on a symbol's bars from the server and shows each of its
    /// outputs per bar, newest first, updated as bars close.
    /// </summary>
    public class IndicatorsForm : Form
    {
        private readonly TradingServerConnection connection;
        private readonly ComboBox symbols = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
        private readonly ComboBox indicators = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        private readonly Button run = new Button { Text = "Run", AutoSize = true };
        private readonly Label status = new Label { AutoSize = true, Padding = new Padding(6) };
        private AlgoRunner runner;

        public IndicatorsForm(TradingServerConnection connection)
        {
            this.connection = connection;
            Text = "Indicators";
            ClientSize = new Size(900, 560);
            Parameters = new ScriptParameterGrid { Dock = DockStyle.Left, Width = 260 };
            Values = new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
            };
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[] { new Label { Text = "Symbol", AutoSize = true, Padding = new Padding(6) }, symbols,
                new Label { Text = "Indicator", AutoSize = true, Padding = new Padding(6) }, indicators, run, status });
            Controls.Add(Values);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(Parameters);
            Controls.Add(top);

            symbols.Items.AddRange(connection.Symbols.Select(s => (object)s.ItemCode).ToArray());
            indicators.DisplayMember = "Name";
            indicators.Items.AddRange(ScriptParameters.Indicators().Cast<object>().ToArray());
            indicators.SelectedIndexChanged += (s, e) =>
            {
                var indicator = Activator.CreateInstance((Type)indicators.SelectedItem);
                ScriptParameters.SetDefaults(indicator);
                Parameters.ShowInputs(indicator);
            };
            run.Click += (s, e) => Run();
            if (symbols.Items.Count > 0) { symbols.SelectedIndex = 0; }
            if (indicators.Items.Count > 0) { indicators.SelectedIndex = 0; }
        }

        public ScriptParameterGrid Parameters { get; }

        public DataGridView Values { get; }

        public ComboBox Symbols { get { return symbols; } }

        public ComboBox Indicators { get { return indicators; } }

        public string Status { get { return status.Text; } }

        /// <summary>Starts the chosen indicator with the parameters shown, in place of the one running.</summary>
        public void Run()
        {
            StopRunner();
            var type = (Type)indicators.SelectedItem;
            var indicator = (AlgoIndicator)Activator.CreateInstance(type);
            try { Parameters.ApplyInputs(indicator); }
            catch (FormatException e) { status.Text = e.Message; return; }
            var outputs = ScriptParameters.Outputs(type);
            Values.Columns.Clear();
            Values.Rows.Clear();
            Values.Columns.Add("Time", "Time");
            Values.Columns.Add("Close", "Close");
            foreach (var p in outputs) { Values.Columns.Add(p.Name, p.GetCustomAttributes(typeof(OutputParameterAttribute), true).Cast<OutputParameterAttribute>().First().Name ?? p.Name); }

            var log = new MessageLog();
            log.Written += (kind, message) => Post(() => status.Text = message);
            runner = new AlgoRunner(connection, indicator, (string)symbols.SelectedItem, log);
            var current = runner;
            runner.Calculated += () =>
            {
                // Read on the indicator's thread, shown on the window's.
                var bars = current.Series.ToList();
                var series = outputs.Select(p => ((IIndicatorDataSeries)p.GetValue(indicator)).ToList()
                    .GroupBy(d => d.Time).ToDictionary(g => g.Key, g => g.Last().Value)).ToList();
                var rows = bars.AsEnumerable().Reverse().Select(b => new object[] { b.TradeTime.ToLocalTime().ToString("HH:mm:ss", CultureInfo.InvariantCulture), b.ClosePrice }
                    .Concat(series.Select(v => { double x; return v.TryGetValue(b.TradeTime, out x) ? (object)x.ToString("0.######", CultureInfo.InvariantCulture) : ""; })).ToArray()).ToList();
                Post(() =>
                {
                    if (runner != current) { return; }
                    Values.Rows.Clear();
                    foreach (var row in rows) { Values.Rows.Add(row); }
                    status.Text = string.Format(CultureInfo.InvariantCulture, "{0} on {1}: {2} bars", type.Name, current.Series.Name, rows.Count);
                });
            };
            status.Text = "Loading " + symbols.SelectedItem + " ...";
            runner.Start();
        }

        private void Post(Action action)
        {
            try { if (IsHandleCreated && !IsDisposed) { BeginInvoke(action); } }
            catch (InvalidOperationException) { }
        }

        private void StopRunner()
        {
            runner?.Stop();
            runner = null;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            StopRunner();
            base.OnFormClosed(e);
        }
    }
}
