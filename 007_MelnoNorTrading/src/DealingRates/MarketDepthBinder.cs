using MelnoNor.Trading.Binders;
using MelnoNor.Trading.Connection;
using MelnoNor.Trading.Data;

namespace MelnoNor.Trading.DealingRates
{
    /// <summary>
    /// Feeds a symbol's market depth from the server to a depth grid: one row per level, handed to
    /// add the first time it holds a quantity and to update afterwards.
    /// </summary>
    public class MarketDepthBinder : IBinder
    {
        private readonly TradingServerFeeds feeds;
        private readonly ISymbol symbol;
        private readonly System.Action<MarketDepthNotifier> add, update;
        private MarketDepthNotifier[] rows = new MarketDepthNotifier[0];

        public MarketDepthBinder(TradingServerFeeds feeds, ISymbol symbol, System.Action<MarketDepthNotifier> add, System.Action<MarketDepthNotifier> update)
        {
            this.feeds = feeds;
            this.symbol = symbol;
            this.add = add;
            this.update = update;
            feeds.DepthUpdated += Feeds_DepthUpdated;
        }

        private void Feeds_DepthUpdated(object sender, MarketDepthEventArgs e)
        {
            if (e.Symbol != symbol) { return; }
            for (int level = 0; level < e.Bids.Length; level++)
            {
                bool added = level >= rows.Length;
                if (added)
                {
                    System.Array.Resize(ref rows, level + 1);
                    rows[level] = new MarketDepthNotifier(symbol);
                }
                rows[level].BidSide.Assign(e.Bids[level]);
                rows[level].OfferSide.Assign(e.Offers[level]);
                if (added) { add(rows[level]); }
                else { update(rows[level]); }
            }
        }

        public void UnBind() { feeds.DepthUpdated -= Feeds_DepthUpdated; }

        public void Dispose() { UnBind(); }
    }
}
