/*
 * A strategy runner form built on ScriptForm. Start creates an instance of the chosen script type
 * and applies the parameter inputs to it. It then sends the log's messages to the list box and
 * starts a runner on the selected symbol, locking the inputs until Stop. A UI timer redraws the
 * first account's figures and positions from AccountBook every 500 ms, whether or not a strategy
 * runs. Closing disposes the timer and stops any running strategy.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using MelnoNor.Algo;
using MelnoNor.Algo.API;
using MelnoNor.Trading.Connection;

namespace MelnoNor.Trading.Platform.Controls
{
    /// <summary>
    /// Runs a sample strategy on a symbol: its parameters, start and stop, its messages, and the
    /// account's positions and balance as the server reports them.
    /// </summary>
    public class AlgoStrategiesForm : ScriptForm
    {
        private readonly Button start = new Button { Text = "Start", AutoSize = true };
        private readonly Button stop = new Button { Text = "Stop", AutoSize = true, Enabled = false };
        private readonly Label account = new Label { Dock = DockStyle.Top, Height = 24, Padding = new Padding(4) };
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so ShowAccount can update the label and
        /// grid directly.
        /// </summary>
        private readonly Timer refresh = new Timer { Interval = 500 };
        /// <summary>
        /// This is null while no strategy runs; StopStrategy uses that as its guard.
        /// </summary>
        private AlgoRunner runner;
        /// <summary>
        /// Kept after Start so StopStrategy can write its stopping message to the same log.
        /// </summary>
        private MessageLog log;

        public AlgoStrategiesForm(TradingServerConnection connection) : base(connection, "Strategy", ScriptParameters.Strategies())
        {
            Text = "Algo strategies";
            ClientSize = new Size(1000, 620);
            Positions = NewGrid(DataGridViewAutoSizeColumnsMode.Fill);
            foreach (var column in new[] { "Id", "Symbol", "Side", "Quantity", "Entry", "Take profit", "Stop loss", "Profit", "Pips", "Order" })
            {
                Positions.Columns.Add(column, column);
            }
            Messages = new ListBox { Dock = DockStyle.Bottom, Height = 200, HorizontalScrollbar = true };
            TopBar.Controls.AddRange(new Control[] { start, stop });
            // Later-added controls are docked first, so the top bar and the message list span the
            // full width, and Positions, added first, fills what remains.
            Controls.Add(Positions);
            Controls.Add(account);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(Parameters);
            Controls.Add(new Splitter { Dock = DockStyle.Bottom });
            Controls.Add(Messages);
            Controls.Add(TopBar);

            start.Click += (s, e) => StartStrategy();
            stop.Click += (s, e) => StopStrategy();
            refresh.Tick += (s, e) => ShowAccount();
            refresh.Start();
        }

        public DataGridView Positions { get; }

        public ListBox Messages { get; }

        public void StartStrategy()
        {
            // Needs a public parameterless constructor, and throws if ScriptType is not an
            // AlgoStrategy.
            var strategy = (AlgoStrategy)Activator.CreateInstance(ScriptType);
            // An unreadable input is shown as a message, and Start stops before anything is
            // created or locked.
            try { Parameters.ApplyInputs(strategy); }
            catch (FormatException e) { Messages.Items.Add(e.Message); return; }
            log = new MessageLog();
            // The handler goes through Post before it touches the list, and scrolls so the newest
            // message stays in view.
            log.Written += (kind, message) => Post(() =>
            {
                Messages.Items.Add(message);
                Messages.TopIndex = Messages.Items.Count - 1;
            });
            runner = new AlgoRunner(connection, strategy, (string)Symbols.SelectedItem, log);
            log.WriteInfo("Starting " + strategy + " on " + Symbols.SelectedItem);
            runner.Start();
            // Inputs stay disabled while the runner holds the strategy and symbol, until
            // StopStrategy re-enables them.
            start.Enabled = Symbols.Enabled = Scripts.Enabled = Parameters.Enabled = false;
            stop.Enabled = true;
        }

        public void StopStrategy()
        {
            // This makes a second stop, such as closing the form after Stop was pressed, do
            // nothing.
            if (runner == null) { return; }
            log.WriteInfo("Stopping " + runner.Script);
            runner.Stop();
            runner = null;
            start.Enabled = Symbols.Enabled = Scripts.Enabled = Parameters.Enabled = true;
            stop.Enabled = false;
        }

        /// <summary>Shows the account's balance and open positions.</summary>
        private void ShowAccount()
        {
            var book = AccountBook.Of(connection);
            // Only the first account of the connection is shown; with no accounts, the label and
            // grid keep their last contents.
            var a = book.Accounts.FirstOrDefault();
            if (a == null) { return; }
            account.Text = string.Format(CultureInfo.InvariantCulture, "Account {0}   Balance {1:0.00}   Equity {2:0.00}   Margin {3:0.00}   Free margin {4:0.00}",
                a.Id, a.Balance, a.Equity, a.Margin, a.FreeMargin);
            var positions = book.PositionsOf(a.Id).Cast<IPosition>().ToList();
            // Rows are reused instead of rebuilt on each tick. For example, with 5 rows and 3
            // positions, 2 rows are removed and 3 are overwritten in place.
            while (Positions.Rows.Count > positions.Count) { Positions.Rows.RemoveAt(Positions.Rows.Count - 1); }
            for (int i = 0; i < positions.Count; i++)
            {
                var p = positions[i];
                // A PendingId of 0 is shown as a blank cell.
                var values = new object[] { p.Id, p.InstrumentCode, p.TradeSide, p.Quantity, p.EntryPrice, p.TakeProfit, p.StopLoss, p.UnrealizedProfit.ToString("0.00", CultureInfo.InvariantCulture), p.Pips, p.PendingId == 0 ? "" : p.PendingId.ToString(CultureInfo.InvariantCulture) };
                if (i >= Positions.Rows.Count) { Positions.Rows.Add(values); }
                else { Positions.Rows[i].SetValues(values); }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The timer is disposed before stopping, so no refresh runs on a closing form.
            refresh.Dispose();
            StopStrategy();
            base.OnFormClosed(e);
        }
    }
}
