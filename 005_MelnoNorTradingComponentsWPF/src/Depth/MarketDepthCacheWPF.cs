/*
 * Queue entry that pairs one depth row with the action to apply to it, so changes can be buffered
 * and replayed on a timer tick. A NewDepth entry carries no row.
 */
using MelnoNor.Trading.Data;
using MelnoNor.Trading.DealingRates;

namespace MelnoNor.Trading.Components.WPF.Depth
{
    public class MarketDepthCacheWPF
    {
        private MarketDepthNotifier depth = null;

        public MarketDepthNotifier Depth
        {
            get { return depth; }
            set { depth = value; }
        }

        private MarketDepthAction action;

        public MarketDepthAction Action
        {
            get { return action; }
            set { action = value; }
        }
    }
}
