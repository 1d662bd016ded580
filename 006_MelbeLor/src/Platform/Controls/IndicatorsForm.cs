/*
 * Builds an indicator of the chosen type from the parameter grid and runs it through an AlgoRunner
 * on the selected symbol. It fills the Values grid with a Time and a Close column plus one column
 * per output. Each Calculated event snapshots the bars and outputs on the runner's thread, builds
 * the rows newest first and posts them to the window's thread, where rows from a runner that has
 * since been replaced are dropped. Starting a new run or closing the window stops the previous
 * runner.
 */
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
    public class IndicatorsForm : ScriptForm
    {
        private readonly Button run = new Button { Text = "Run", AutoSize = true };
        private readonly Label status = new Label { AutoSize = true, Padding = new Padding(6) };
        /// <summary>
        /// The runner whose results the grid shows; null when none is running.
        /// </summary>
        private AlgoRunner runner;

        public IndicatorsForm(TradingServerConnection connection) : base(connection, "Indicator", ScriptParameters.Indicators())
        {
            Text = "Indicators";
            ClientSize = new Size(900, 560);
            Values = NewGrid(DataGridViewAutoSizeColumnsMode.AllCells);
            TopBar.Controls.AddRange(new Control[] { run, status });
            Controls.Add(Values);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(Parameters);
            Controls.Add(TopBar);
            run.Click += (s, e) => Run();
        }

        public DataGridView Values { get; }

        public string Status { get { return status.Text; } }

        /// <summary>Starts the chosen indicator with the parameters shown, in place of the one running.</summary>
        public void Run()
        {
            // The old runner is stopped before the inputs are read, so an input that fails to
            // convert leaves no indicator running.
            StopRunner();
            var type = ScriptType;
            var indicator = (AlgoIndicator)Activator.CreateInstance(type);
            try { Parameters.ApplyInputs(indicator); }
            catch (FormatException e) { status.Text = e.Message; return; }
            var outputs = ScriptParameters.Outputs(type);
            Values.Columns.Clear();
            Values.Rows.Clear();
            Values.Columns.Add("Time", "Time");
            Values.Columns.Add("Close", "Close");
            // Each output's header is its attribute's Name, or the property name when that is
            // null; the columns follow the same order of outputs that each row's values use.
            foreach (var p in outputs) { Values.Columns.Add(p.Name, p.GetCustomAttributes(typeof(OutputParameterAttribute), true).Cast<OutputParameterAttribute>().First().Name ?? p.Name); }

            var log = new MessageLog();
            log.Written += (kind, message) => Post(() => status.Text = message);
            runner = new AlgoRunner(connection, indicator, (string)Symbols.SelectedItem, log);
            // Captured so that this run's callbacks can tell whether a later Run has replaced it.
            var current = runner;
            runner.Calculated += () =>
            {
                // Read on the indicator's thread, shown on the window's.
                var bars = current.Series.ToList();
                // Per output, keeps the value of the last entry for each bar time. A bar with no
                // entry gets an empty cell, and a value such as 1.23456789 shows as 1.234568.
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
            status.Text = "Loading " + Symbols.SelectedItem + " ...";
            runner.Start();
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
