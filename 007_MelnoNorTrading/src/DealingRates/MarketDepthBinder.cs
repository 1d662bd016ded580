using MelnoNor.Trading.Binders;
using MelnoNor.Trading.Connection;
using MelnoNor.Trading.Data;

namespace MelnoNor.Trading.DealingRates
{
    /// <summary>
    /// Feeds a symbol's market depth from the server to a depth grid: each time the server sends
    /// it, the grid is cleared, then handed a row per level, best first.
    /// </summary>
    public class MarketDepthBinder : IBinder
    {
        private readonly TradingServerFeeds feeds;
        private readonly ISymbol symbol;
        private readonly System.Action clear;
        private readonly System.Action<MarketDepthNotifier> update;

        public MarketDepthBinder(TradingServerFeeds feeds, ISymbol symbol, System.Action clear, System.Action<MarketDepthNotifier> update)
        {
            this.feeds = feeds;
            this.symbol = symbol;
            this.clear = clear;
            this.update = update;
            feeds.DepthUpdated += Feeds_DepthUpdated;
        }

        private void Feeds_DepthUpdated(object sender, MarketDepthEventArgs e)
        {
            if (e.Symbol != symbol) { return; }
            clear();
            for (int level = 0; level < e.Bids.Length; level++)
            {
                var row = new MarketDepthNotifier(symbol);
                row.BidSide.Assign(e.Bids[level]);
                row.OfferSide.Assign(e.Offers[level]);
                update(row);
            }
        }

        public void UnBind() { feeds.DepthUpdated -= Feeds_DepthUpdated; }

        public void Dispose() { UnBind(); }
    }
}
