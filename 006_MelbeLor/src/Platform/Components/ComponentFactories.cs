using MelnoNor.Trading.Binders;
using MelnoNor.Trading.Components.WPF.Chart;
using MelnoNor.Trading.Components.WPF.Depth;
using MelnoNor.Trading.Connection;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.DealingRates;
using MelnoNor.Trading.Serialization;

namespace MelnoNor.Trading.Platform.Components
{
    /// <summary>
    /// Makes the controls a dealing-rate cell embeds at its top level: the market depth of its symbol,
    /// fed by the server's depth, and its bid/ask chart, loaded from the history service and fed by
    /// the live prices.
    /// </summary>
    public class ComponentFactories : IMarketDepthControlFactory, IBidAskChartControlFactory
    {
        private readonly TradingServerFeeds feeds;

        public ComponentFactories(TradingServerFeeds feeds) { this.feeds = feeds; }

        public IMarketDepthControl CreateMarketDepthControl(ISymbol symbol)
        {
            var control = new MarketDepthControlWPF(symbol) { TimerBasedUpdate = true };
            // The five rows that timer mode fills, and the grid bound to them.
            control.Initialize();
            control.Binder = new MarketDepthBinder(feeds, symbol, control.ClearMarketDepthEntry, control.UpdateMarketDepthEntry);
            return control;
        }

        public IBidAskChartControl CreateBidAskChartControl(ISymbol symbol, ComponentSerializationInfo info)
        {
            var saved = info as ChartWPFSerializationInfo;
            var chart = saved != null ? new DxBidAskChartControlWPF(saved) : new DxBidAskChartControlWPF();
            chart.Symbol = symbol.ItemCode;
            chart.Binder = new SymbolTickBinder(symbol, chart);
            chart.LoadRealTimeChartAsync(chart.ChartLoadComplete);
            return chart;
        }
    }
}
