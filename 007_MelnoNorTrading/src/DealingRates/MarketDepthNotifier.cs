using System.ComponentModel;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Data;

namespace MelnoNor.Trading.DealingRates
{
    /// <summary>One side of a market depth level: a price and the quantity offered at it.</summary>
    public class MarketDepthSide
    {
        public double Price { get; set; }
        public double Quantity { get; set; }

        /// <summary>True when the level holds a quantity.</summary>
        public bool Valid { get { return Quantity > 0; } }

        public void Assign(MarketDepthSide side)
        {
            Price = side.Price;
            Quantity = side.Quantity;
        }

        public void Clear()
        {
            Price = 0;
            Quantity = 0;
        }
    }

    /// <summary>A row of a symbol's market depth, the bid and the offer at one level, shown in a grid.</summary>
    public class MarketDepthNotifier : INotifyPropertyChanged
    {
        public MarketDepthNotifier(ISymbol symbol) { Symbol = symbol; }

        [HiddenProperty]
        public ISymbol Symbol { get; }

        [HiddenProperty]
        public MarketDepthSide BidSide { get; } = new MarketDepthSide();

        [HiddenProperty]
        public MarketDepthSide OfferSide { get; } = new MarketDepthSide();

        public double BidQuantity { get { return BidSide.Quantity; } }
        public double BidPrice { get { return BidSide.Price; } }
        public double OfferPrice { get { return OfferSide.Price; } }
        public double OfferQuantity { get { return OfferSide.Quantity; } }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Tells the grid that every value of the row may have changed.</summary>
        public void NotifyPropertyUpdate()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }

        public void Clear()
        {
            BidSide.Clear();
            OfferSide.Clear();
            NotifyPropertyUpdate();
        }
    }
}
