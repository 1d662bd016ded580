using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelnoNor.Trading.Binders;
using MelnoNor.Trading.Data;

namespace MelnoNor.Trading.Chart
{
    /// <summary>
    /// Keeps the latest ticks of the symbols it watches and answers history requests with them:
    /// the trading server keeps no history of ticks (its BARS are bars of the bid, not the bid and
    /// ask ticks the charts draw).
    /// </summary>
    public class TickHistoryService : IChartHistoryService, IDataSubscriber
    {
        private readonly Dictionary<string, List<BarData>> ticks = new Dictionary<string, List<BarData>>(StringComparer.OrdinalIgnoreCase);
        private readonly int capacity;

        public TickHistoryService(IEnumerable<ISymbol> symbols, int capacity = 1000)
        {
            this.capacity = capacity;
            foreach (ISymbol symbol in symbols)
            {
                ticks[Key(symbol.ItemCode)] = new List<BarData>();
                new SymbolTickBinder(symbol, this);
            }
        }

        private static string Key(string itemCode) { return itemCode.Replace("/", string.Empty); }

        /// <summary>Keeps each tick of a symbol as its binder hands it to the charts.</summary>
        public void BarUpdate(string symbol, Periodicity barType, int barSize, BarData bar)
        {
            List<BarData> list = ticks[Key(symbol)];
            lock (list)
            {
                list.Add(bar);
                if (list.Count > capacity) { list.RemoveAt(0); }
            }
        }

        /// <summary>The latest ticks of the symbol (the request's count at most); fails for a symbol not watched.</summary>
        public Task<HistoryRequestAnswer> GetHistoryDataAsync(HistoryDataInfo info)
        {
            List<BarData> list;
            if (!ticks.TryGetValue(Key(info.Symbol), out list))
            {
                var failed = new TaskCompletionSource<HistoryRequestAnswer>();
                failed.SetException(new KeyNotFoundException("No history of " + info.Symbol));
                return failed.Task;
            }
            lock (list)
            {
                return Task.FromResult(new HistoryRequestAnswer(list.Skip(Math.Max(0, list.Count - info.Count)).ToList()));
            }
        }
    }
}
