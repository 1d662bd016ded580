/*
 * Observable list of depth rows that the grid binds to. Null items are dropped on insert,
 * including through Add, and Dispose only empties the list.
 */
using MelnoNor.Trading.DealingRates;
using System.Collections.ObjectModel;

namespace MelnoNor.Trading.Components.WPF.Depth
{
    public class MarketDepthBindingSource : ObservableCollection<MarketDepthNotifier>
    {
        public MarketDepthBindingSource()
        {
        }

        protected override void InsertItem(int index, MarketDepthNotifier item)
        {
            if (item != null)
                base.InsertItem(index, item);
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
