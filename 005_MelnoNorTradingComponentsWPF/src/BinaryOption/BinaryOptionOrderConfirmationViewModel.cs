using System;
using System.ComponentModel;
using System.Windows.Input;
using MelnoNor.Trading.BinaryOptions;
using MelnoNor.Trading.Data;

namespace MelnoNor.Trading.Components.WPF.BinaryOption
{
    /// <summary>
    /// The confirmation of a binary option order: the order, the contract's price as it moves and
    /// the time left until the expiry; OK places the order.
    /// </summary>
    public class BinaryOptionOrderConfirmationViewModel : INotifyPropertyChanged
    {
        private string currentPrice;
        private string timeToExpire;
        private bool isExpired;

        public BinaryOptionOrderConfirmationViewModel(BinaryOptionOrderPlaceInfo info)
        {
            if (info == null) throw new ArgumentNullException("info");
            Info = info;
            ISymbol symbol = info.BinaryOptionOrder.BinaryOptionContract.BinaryOptionInstrument.Symbol;
            currentPrice = symbol.FormattedBid;
        }

        public BinaryOptionOrderPlaceInfo Info { get; private set; }

        public BinaryOptionOrder Order { get { return Info.BinaryOptionOrder; } }

        /// <summary>Places the order; the cell that opens the confirmation sets it.</summary>
        public ICommand OkCommand { get; set; }

        /// <summary>The contract symbol's bid now.</summary>
        public string CurrentPrice
        {
            get { return currentPrice; }
            private set { currentPrice = value; OnPropertyChanged("CurrentPrice"); }
        }

        /// <summary>The time left until the expiry, or the text that tells it has passed.</summary>
        public string TimeToExpire
        {
            get { return timeToExpire; }
            private set { timeToExpire = value; OnPropertyChanged("TimeToExpire"); }
        }

        /// <summary>True once the contract has expired; the order can't be confirmed any more.</summary>
        public bool IsExpired
        {
            get { return isExpired; }
            private set { isExpired = value; OnPropertyChanged("IsExpired"); }
        }

        public void Symbol_PriceUpdated(object sender, PriceUpdateEventArgs e)
        {
            CurrentPrice = e.Symbol.FormattedBid;
        }

        public void timeToExpireTimer_Tick(TimeSpan timeRemaining, string expiryTime)
        {
            TimeToExpire = expiryTime;
            IsExpired = timeRemaining.TotalSeconds <= 1;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
