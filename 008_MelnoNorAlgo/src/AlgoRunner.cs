using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Internals;
using MelnoNor.Trading.Connection;
using MelnoNor.Trading.Data;

namespace MelnoNor.Algo
{
    /// <summary>
    /// Runs a script on a symbol's bars from the server, on a thread of its own: loads the bars and
    /// the account book, sets the script's host members, then calls Initialize and OnStart, OnTick
    /// on each price, OnBar on each closed bar, the strategy's position and order callbacks as the
    /// server reports them, and OnStop. An indicator is initialized and calculated on the history,
    /// then again on each closed bar. A callback's exception goes to the message writer.
    /// </summary>
    public class AlgoRunner : IAlgoRunner
    {
        private readonly TradingServerConnection connection;
        private readonly string instrumentCode;
        private readonly int barCount;
        private readonly IAlgoMessageWriter writer;
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly TaskCompletionSource<bool> started = new TaskCompletionSource<bool>();
        private readonly TaskCompletionSource<bool> stopped = new TaskCompletionSource<bool>();
        private ISymbol symbol;
        private int tickQueued;

        public AlgoRunner(TradingServerConnection connection, AlgoScript script, string instrumentCode, IAlgoMessageWriter writer, int barCount = 300)
        {
            this.connection = connection;
            this.instrumentCode = instrumentCode;
            this.writer = writer;
            this.barCount = barCount;
            Script = script;
            Provider = new TradeProvider(connection, instrumentCode, null, writer);
        }

        public AlgoScript Script { get; }

        public TradeProvider Provider { get; }

        /// <summary>The script's bars; set once they have been loaded.</summary>
        public ChartDataSeries Series { get; private set; }

        /// <summary>Ends once the script has started, or fails when its bars can't be had.</summary>
        public Task Started { get { return started.Task; } }

        public Task Stopped { get { return stopped.Task; } }

        /// <summary>Raised on the script's thread after each calculation of an indicator.</summary>
        public event Action Calculated;

        public void Start()
        {
            new Thread(Run) { IsBackground = true, Name = "Algo " + Script }.Start();
        }

        public void Stop()
        {
            Post(() =>
            {
                Detach();
                var strategy = Script as AlgoStrategy;
                if (strategy != null) { strategy.Stop(); }
                else if (!(Script is AlgoIndicator)) { Script.OnStop(); }
            });
            Post(() => queue.CompleteAdding());
        }

        /// <summary>Runs an action on the script's thread.</summary>
        public void Post(Action action)
        {
            try { queue.Add(action); }
            catch (InvalidOperationException) { }
        }

        private void Run()
        {
            try
            {
                connection.MessageReceived += OnMessage;
                Series = ChartDataSeries.LoadAsync(connection, instrumentCode, barCount).Result;
                Provider.Book.Loaded.Wait();
                symbol = connection.FindSymbol(instrumentCode);
                ScriptParameters.Prepare(Script, Series, new IndicatorManager(Series));
                Script.MessageWriter = writer;
                Script.AlgoProvider = Provider;
                var strategy = Script as AlgoStrategy;
                if (strategy != null)
                {
                    strategy.TradeProvider = Provider;
                    strategy.AlgoRunner = this;
                    Provider.Book.PositionOpened += OnPositionOpened;
                    Provider.Book.PositionClosed += OnPositionClosed;
                    Provider.Book.PendingOrderCreated += OnPendingOrderCreated;
                }
                symbol.PriceUpdated += OnPrice;
            }
            catch (Exception e)
            {
                writer.WriteError(Script + " could not start", e);
                Detach();
                queue.CompleteAdding();
                started.TrySetException(e.GetBaseException());
                stopped.TrySetResult(true);
                return;
            }
            var indicator = Script as AlgoIndicator;
            Call(() =>
            {
                if (indicator != null) { Calculate(); return; }
                Script.Initialize();
                if (Script is AlgoStrategy) { ((AlgoStrategy)Script).Start(); } else { Script.OnStart(); }
            });
            started.TrySetResult(true);
            foreach (var action in queue.GetConsumingEnumerable()) { Call(action); }
            stopped.TrySetResult(true);
        }

        private void Call(Action action)
        {
            try { action(); }
            catch (Exception e) { writer.WriteError(Script.ToString(), e); }
        }

        private void Calculate()
        {
            var indicator = (AlgoIndicator)Script;
            if (!started.Task.IsCompleted) { indicator.InitializeInternal(); }
            indicator.CalculateInternal();
            Calculated?.Invoke();
        }

        private void Detach()
        {
            connection.MessageReceived -= OnMessage;
            if (symbol != null) { symbol.PriceUpdated -= OnPrice; }
            Provider.Book.PositionOpened -= OnPositionOpened;
            Provider.Book.PositionClosed -= OnPositionClosed;
            Provider.Book.PendingOrderCreated -= OnPendingOrderCreated;
        }

        private void OnMessage(object sender, ServerMessageEventArgs e)
        {
            var bar = ChartDataSeries.FromPush(e.Fields, instrumentCode);
            if (bar == null) { return; }
            Post(() =>
            {
                if (!Series.Add(bar)) { return; }
                if (Script is AlgoIndicator) { Calculate(); } else { Script.OnBar(bar); }
            });
        }

        /// <summary>A price waiting for the script is replaced by a newer one rather than queued behind it.</summary>
        private void OnPrice(object sender, PriceUpdateEventArgs e)
        {
            if (Script is AlgoIndicator || Interlocked.Exchange(ref tickQueued, 1) == 1) { return; }
            Post(() =>
            {
                Interlocked.Exchange(ref tickQueued, 0);
                Script.OnTick(new AlgoPriceUpdate(symbol));
            });
        }

        private bool Mine(int accountId)
        {
            return Provider.Account != null && Provider.Account.Id == accountId;
        }

        private void OnPositionOpened(Position p)
        {
            if (Mine(p.AccountId)) { Post(() => ((AlgoStrategy)Script).OnPositionOpened(p)); }
        }

        private void OnPositionClosed(Position p)
        {
            if (Mine(p.AccountId)) { Post(() => ((AlgoStrategy)Script).OnPositionClosed(p)); }
        }

        private void OnPendingOrderCreated(PendingOrder o)
        {
            if (Mine(o.AccountId)) { Post(() => ((AlgoStrategy)Script).OnPendingOrderCreated(o)); }
        }
    }
}
