using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelnoNor.Trading.Chart
{
    public enum Periodicity { Tick, Minute, Hour, Day }

    /// <summary>A bar of a chart; a tick bar holds the bid as its open and the ask as its close.</summary>
    [Serializable]
    public class BarData : ICloneable
    {
        public DateTime TradeDate { get; set; }
        public double OpenPrice { get; set; }
        public double ClosePrice { get; set; }
        /// <summary>True for a bar that starts a new period, false for an update of the last one.</summary>
        public bool IsNewBar { get; set; }

        public object Clone() { return MemberwiseClone(); }
    }

    /// <summary>The bars received for a symbol while its chart loads.</summary>
    public class BarCache
    {
    }

    /// <summary>A request for a symbol's past bars.</summary>
    public class HistoryDataInfo
    {
        public HistoryDataInfo(string symbol, IChartItemDataSubscriber subscriber, Periodicity periodicity, int barSize, int count)
        {
            Symbol = symbol;
            Subscriber = subscriber;
            Periodicity = periodicity;
            BarSize = barSize;
            Count = count;
        }

        public string Symbol { get; }
        public IChartItemDataSubscriber Subscriber { get; }
        public Periodicity Periodicity { get; }
        public int BarSize { get; }
        /// <summary>The count of bars wanted, the latest ones.</summary>
        public int Count { get; }
    }

    public class HistoryRequestAnswer
    {
        public HistoryRequestAnswer(List<BarData> data)
        {
            Data = data;
            Last = data.Count > 0 ? data[data.Count - 1] : null;
        }

        /// <summary>The bars, oldest first.</summary>
        public List<BarData> Data { get; }
        public BarData Last { get; }
    }

    public interface IChartHistoryService
    {
        Task<HistoryRequestAnswer> GetHistoryDataAsync(HistoryDataInfo info);
    }

    /// <summary>Takes a symbol's bars as they come.</summary>
    public interface IDataSubscriber
    {
        void BarUpdate(string symbol, Periodicity barType, int barSize, BarData bar);
    }

    /// <summary>A chart's data: what it shows and its past bars.</summary>
    public interface IChartItemDataSubscriber : IDataSubscriber
    {
        string Symbol { get; }
        Periodicity Interval { get; }
        int BarSize { get; }
        void LoadHistoricData(IEnumerable<BarData> bars);
        void ChartLoadComplete(bool loaded);
    }

    public interface IChartItem
    {
        IDataSubscriber Subscriber { get; }
    }

    public interface IFinancialChart
    {
        string Symbol { get; }
        IEnumerable<IFinancialChart> Overlays { get; }
        void LoadRealTimeChartAsync(Action<bool> afterChartLoaded);
    }
}
