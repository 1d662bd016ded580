using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using MelnoNor.Trading.Components.WPF.Annotations;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Notifications;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;

namespace MelnoNor.Trading.Components.WPF.PriceTicker
{
    /// <summary>
    /// A wrapper around the ISymbol interface which fires PropertyChanged notification for each property and some aditional ones
    /// to handle High/Low up down.
    /// </summary>
    public class TickerSymbol : INotifyPropertyChanged
    {
        #region Fields

        #region Constants

        /// <summary>
        /// The name of the FormattedBid property.
        /// </summary>
        private const string FormattedBidPropertyName = "FormattedBid";

        /// <summary>
        /// The name of the FormattedAsk property.
        /// </summary>
        private const string FormattedAskPropertyName = "FormattedAsk";

        /// <summary>
        /// The name of the Trend Color property.
        /// </summary>
        private const string TrendColorPropertyName = "TrendColor";

        /// <summary>
        /// The name of the IsTrendUp property.
        /// </summary>
        private const string IsTrendUpPropertyName = "IsTrendUp";

        /// <summary>
        /// The name of the FormattedChangePercentage property.
        /// </summary>
        private const string FormattedChangePercentageName = "FormattedChangePercentage";

        /// <summary>
        /// The highlight color name
        /// </summary>
        private const string HighlightColorName = "HighlightColor";
        
        /// <summary>
        /// The format string
        /// </summary>
        private const string FormatString = "{0:0.00;}%";

        /// <summary>
        /// The change percentage name
        /// </summary>
        private const string ChangePercentageName = "ChangePercentage";

        /// <summary>
        /// The is trend down name
        /// </summary>
        private const string IsTrendDownName = "IsTrendDown";

        /// <summary>
        /// The bid property name
        /// </summary>
        private const string BidPropertyName = "BidColor";

        #endregion
        
        #region Normal Fields

        /// <summary>
        /// The event handlers which listening for PropertyChanged event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The previous trend up
        /// </summary>
        private bool? previousTrendUp;

        /// <summary>
        /// The previous change percentage
        /// </summary>
        private double? previousChangePercentage;

        private double? previousBid;

        private double? previousAsk;

        /// <summary>
        /// The notification sampler
        /// </summary>
        private readonly NotificationSampler<ISymbol> notificationSampler;

        /// <summary>
        /// The HighLow owner.
        /// </summary>
        private TickerBindingDataContext owner;

        /// <summary>
        /// The ticker symbol.
        /// </summary>
        private ISymbol symbol;

        /// <summary>
        /// The trend color.
        /// </summary>
        private System.Windows.Media.Brush trendColor = System.Windows.Media.Brushes.Green;

        /// <summary>
        /// The highlight color
        /// </summary>
        private System.Windows.Media.Brush highlightColor;

        /// <summary>
        /// The bid color
        /// </summary>
        private System.Windows.Media.Brush bidColor = System.Windows.Media.Brushes.Green;

        /// <summary>
        /// The is trend up.
        /// </summary>
        private bool isTrendUp = true;

        /// <summary>
        /// A value indicating whether to show last column or not.
        /// </summary>
        private System.Windows.Visibility canShowLast = Visibility.Collapsed;

        /// <summary>
        /// A value indicating whether to show Name column or not.
        /// </summary>
        private System.Windows.Visibility canShowName = Visibility.Collapsed;

        /// <summary>
        /// The trend increase color.
        /// </summary>
        private System.Windows.Media.SolidColorBrush trendIncreaseColor =
            new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LimeGreen);

        /// <summary>
        /// The trend decrease color.
        /// </summary>
        private System.Windows.Media.SolidColorBrush trendDecreaseColor =
            new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);

        #endregion

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TickerSymbol"/> class.
        /// </summary>
        /// <param name="symbol">
        /// The ticker symbol.
        /// </param>
        /// <param name="owner">
        /// The highLow owner.
        /// </param>
        public TickerSymbol(ISymbol symbol, TickerBindingDataContext owner)
        {
            // Both arguments are required. Every property reads through symbol, and owner is
            // exposed as is.
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            this.symbol = symbol;
            this.owner = owner;
            // Price updates go through the sampler, which calls UpdateTickerSymbolProperties on a
            // scheduler taken from the constructing thread's synchronization context.
            // FromCurrentSynchronizationContext throws InvalidOperationException on a thread
            // without one, so construct this on the UI thread.
            this.notificationSampler =
               new NotificationSampler<ISymbol>(
                    new RelayNotificationService<ISymbol>(_ => UpdateTickerSymbolProperties()),
                    500,
                    TaskScheduler.FromCurrentSynchronizationContext());

            // Subscribe first, then publish the starting values. The first update always notifies
            // because previousTrendUp and previousChangePercentage start as null.
            this.Intialize();
            this.UpdateTickerSymbolProperties();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the owner.
        /// </summary>
        public TickerBindingDataContext Owner
        {
            get
            {
                return this.owner;
            }
        }

        /// <summary>
        /// Gets or sets the symbol.
        /// </summary>
        public ISymbol Symbol
        {
            get
            {
                return this.symbol;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Symbol cannot be null");
                }

                // The old symbol is unsubscribed before it is replaced, so its PriceUpdated no
                // longer reaches this wrapper.
                this.UnBind();
                this.symbol = value;
                this.Intialize();
                this.UpdateTickerSymbolProperties();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is trend up.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is trend up; otherwise, <c>false</c>.
        /// </value>
        public bool IsTrendUp
        {
            get
            {
                return this.isTrendUp;
            }

            set
            {
                // Raises no notification, and the next CalculatePriceUpDown overwrites the value.
                this.isTrendUp = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is trend down.
        /// </summary>
        public bool IsTrendDown
        {
            get
            {
                // Always the negation of IsTrendUp, so the strip shows at most one of its two
                // arrows.
                return !this.isTrendUp;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether you can show trend.
        /// </summary>
        public Visibility CanShowTrend { get; set; }

        /// <summary>
        /// Gets TrendColor.
        /// </summary>
        public Brush TrendColor
        {
            get
            {
                if (this.isTrendUp)
                {
                    return trendIncreaseColor;
                }

                return this.trendDecreaseColor;
            }
        }

        /// <summary>
        ///  Gets ChangePercentage
        /// </summary>
        public double ChangePercentage
        {
            get
            {
                // Change from the previous close, using LastOrBid. Example: previous close 50 and
                // last 51 give (51 - 50) / 50 * 100 = 2. A previous close of exactly 0 returns 1
                // instead of dividing.
                if (this.PreviousClose != 0.0)
                {
                    return (this.LastOrBid - this.PreviousClose) / PreviousClose * 100.0;
                }

                return 1;
            }
        }

        /// <summary>
        ///  FormattedChangePercentage
        /// </summary>
        public string FormattedChangePercentage
        {
            get
            {
                // Math.Abs makes the value non-negative, so the text carries no sign; direction
                // comes from the arrow and TrendColor. Example: -2.5 becomes "2.50%".
                return string.Format(FormatString, Math.Abs(ChangePercentage));
            }
        }

        /// <summary>
        ///  BidColor
        /// </summary>
        public Brush BidColor
        {
            get
            {
                return this.bidColor;
            }

            set
            {
                // Notifies only when the brush reference changes. Setting null clears the bid
                // label background.
                if (this.bidColor != value)
                {
                    this.bidColor = value;
                    this.OnPropertyChanged(BidPropertyName);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether you can show percentage change.
        /// </summary>
        public Visibility CanShowChangePercentage { get; set; }

        /// <summary>
        /// Gets ItemCode
        /// </summary>
        public string ItemCode
        {
            get
            {
                return this.symbol.ItemCode;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether you can show ItemCode.
        /// </summary>
        public Visibility CanShowItemCode { get; set; }

        /// <summary>
        /// Gets FormattedBid
        /// </summary>
        public string FormattedBid
        {
            get
            {
                return this.symbol.FormattedBid;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether you can show Bid.
        /// </summary>
        public Visibility CanShowBid { get; set; }

        /// <summary>
        /// Gets FormattedAsk
        /// </summary>
        public string FormattedAsk
        {
            get
            {
                return this.symbol.FormattedAsk;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether you can show Ask.
        /// </summary>
        public Visibility CanShowAsk { get; set; }

        /// <summary>
        /// Gets FormattedLast
        /// </summary>
        public string FormattedLast
        {
            get
            {
                return this.symbol.FormattedLast;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether you can show last.
        /// </summary>
        public Visibility CanShowLast
        {
            get
            {
                return this.canShowLast;
            }

            set
            {
                this.canShowLast = value;
            }
        }

        /// <summary>
        ///  FormattedHigh
        /// </summary>
        public string FormattedHigh
        {
            get
            {
                return this.symbol.FormattedHigh;
            }
        }

        /// <summary>
        /// FormattedLow
        /// </summary>
        public string FormattedLow
        {
            get
            {
                return this.symbol.FormattedLow;
            }
        }

        /// <summary>
        /// Bid
        /// </summary>
        public double Bid
        {
            get
            {
                return this.symbol.Bid;
            }
        }

        /// <summary>
        /// Ask
        /// </summary>
        public double Ask
        {
            get
            {
                return this.symbol.Ask;
            }
        }

        /// <summary>
        /// Open
        /// </summary>
        public double Open
        {
            get
            {
                return this.symbol.Open;
            }
        }

        /// <summary>
        /// PreviousClose
        /// </summary>
        public double PreviousClose
        {
            get
            {
                return this.symbol.PreviousClose;
            }
        }

        /// <summary>
        /// Last
        /// </summary>
        public double Last
        {
            get
            {
                return this.symbol.Last;
            }
        }

        /// <summary>
        /// LastOrBid
        /// </summary>
        public double LastOrBid
        {
            get
            {
                // A last of exactly 0 counts as no trade, and the bid is used instead.
                return this.symbol.Last == 0 ? this.Bid : this.symbol.Last;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether you can show Name.
        /// </summary>
        public Visibility CanShowName
        {
            get
            {
                return this.canShowName;
            }

            set
            {
                this.canShowName = value;
            }
        }
        
        /// <summary>
        /// Gets Name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.symbol.Name;
            }
        }

        /// <summary>
        /// Gets ItemType.
        /// </summary>
        public string ItemType
        {
            get
            {
                return this.symbol.ItemType;
            }
        }

        /// <summary>
        /// Gets CurrencyId.
        /// </summary>
        public int CurrencyId
        {
            get
            {
                return this.symbol.CurrencyId;
            }
        }

        /// <summary>
        /// Gets a value indicating whether Enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.symbol.Enabled;
            }
        }

        /// <summary>
        /// Gets PreviousBid.
        /// </summary>
        public double PreviousBid
        {
            get
            {
                return this.symbol.PreviousBid;
            }
        }

        /// <summary>
        /// Gets PreviousAsk.
        /// </summary>
        public double PreviousAsk
        {
            get
            {
                return this.symbol.PreviousAsk;
            }
        }

        /// <summary>
        /// Gets the trend increase color.
        /// </summary>
        public SolidColorBrush TrendIncreaseColor
        {
            get
            {
                return this.trendIncreaseColor;
            }

            set
            {
                this.trendIncreaseColor = value;
                // Only TrendColor is raised. It resolves to whichever of the two brushes matches
                // the current trend.
                this.OnPropertyChanged(TrendColorPropertyName);
            }
        }

        /// <summary>
        /// Gets the trend decrease color.
        /// </summary>
        public SolidColorBrush TrendDecreaseColor
        {
            get
            {
                return this.trendDecreaseColor;
            }

            set
            {
                this.trendDecreaseColor = value;
                // Only TrendColor is raised. It resolves to whichever of the two brushes matches
                // the current trend.
                this.OnPropertyChanged(TrendColorPropertyName);
            }
        }

        /// <summary>
        /// Gets the highlight color.
        /// </summary>
        public Brush HighlightColor
        {
            get
            {
                // With no session, or when its colour is empty, the background is transparent and
                // nothing is cached.
                var session = this.symbol.Session;
                if (session == null || session.Color.IsColorEmpty())
                {
                    return Brushes.Transparent;
                }

                if (this.highlightColor == null)
                {
                    var sessionColor = session.Color;
                    // The brush is built once from the session colour and reused until
                    // SessionUpdated clears it.
                    this.highlightColor = new SolidColorBrush(
                        new System.Windows.Media.Color
                            {
                                A = sessionColor.A, 
                                B = sessionColor.B, 
                                G = sessionColor.G, 
                                R = sessionColor.R
                            });
                }

                return this.highlightColor;
            }
        }
        
        /// <summary>
        /// Gets the dot position.
        /// </summary>
        public byte DotPosition
        {
            get
            {
                return this.symbol.DotPosition;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Sessions the updated.
        /// </summary>
        public void SessionUpdated()
        {
            // The cached brush is dropped before notifying, so the re-read builds a new one from
            // the current session colour.
            this.highlightColor = null;
            this.OnPropertyChanged(HighlightColorName);
        }

        /// <summary>
        /// Initilalize.
        /// </summary>
        public void Intialize()
        {
            this.Bind();
        }

        /// <summary>
        /// Call this method to subscribe to data events.
        /// </summary>
        public void Bind()
        {
            // Removing before adding means repeated Bind calls leave one subscription. Removing a
            // handler that is not attached does nothing.
            this.symbol.PriceUpdated -= this.Symbol_PriceUpdated;
            this.symbol.PriceUpdated += this.Symbol_PriceUpdated;
        }

        /// <summary>
        /// Call this method to unsubscribe from data events.
        /// </summary>
        public void UnBind()
        {
            this.symbol.PriceUpdated -= this.Symbol_PriceUpdated;
        }

        /// <summary>
        /// Call this method to clean up your class.
        /// </summary>
        public void Dispose()
        {
            // Unsubscribe first so that no price update reaches the sampler after it is disposed.
            this.UnBind();

            this.notificationSampler.Dispose();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Handles the PriceUpdated event of the Symbol.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="PriceUpdateEventArgs"/> instance containing the event data.
        /// </param>
        private void Symbol_PriceUpdated(object sender, PriceUpdateEventArgs e)
        {
            // This handler only feeds the sampler. Property notifications then run through the
            // sampler's scheduler, not on the thread raising PriceUpdated.
            this.notificationSampler.Notify(this.Symbol);
        }

        /// <summary>
        ///  Updates all the TickerSymbol's properties.
        /// </summary>
        public void UpdateTickerSymbolProperties()
        {
            // Trend and BidColor are settled before the Bid, Ask and percentage notifications
            // below.
            this.CalculatePriceUpDown();

            // Bid and Ask are compared with the values stored here at the end of the last call.
            if (this.previousBid != this.Bid)
            {
                this.OnPropertyChanged(FormattedBidPropertyName);
            }

            if (this.previousAsk != this.Ask)
            {
                this.OnPropertyChanged(FormattedAskPropertyName);
            }

            this.OnPropertyChanged("FormattedLast");
            this.OnPropertyChanged("FormattedHigh");
            this.OnPropertyChanged("FormattedLow");

            // A null previousChangePercentage never equals a double, so the first call always
            // notifies. Later calls compare exact double values.
            if (this.previousChangePercentage != this.ChangePercentage)
            {
                this.OnPropertyChanged(FormattedChangePercentageName);
                
                // Assign previous change percentage.
                this.previousChangePercentage = this.ChangePercentage;
            }

            this.previousBid = this.Bid;
            this.previousAsk = this.Ask;
        }

        /// <summary>
        /// Calculates the TrendColor and IsTrendUp.
        /// </summary>
        private void CalculatePriceUpDown()
        {
            // Up only when strictly above the previous close. Example: previous close 100 and
            // LastOrBid 100 count as down and use the decrease colour.
            this.isTrendUp = this.PreviousClose < this.LastOrBid;
            if (this.previousTrendUp != this.isTrendUp)
            {
                this.OnPropertyChanged(TrendColorPropertyName);
                this.OnPropertyChanged(IsTrendUpPropertyName);
                this.OnPropertyChanged(IsTrendDownName);
                // The raw ChangePercentage is raised only when the trend flips. The formatted text
                // is raised separately in UpdateTickerSymbolProperties.
                this.OnPropertyChanged(ChangePercentageName);

                // Assign previous trend up.
                this.previousTrendUp = this.isTrendUp;
            }

            // A moved bid takes the increase or decrease brush. An unchanged bid sets null, which
            // removes the bid label background.
            if (this.Bid != this.PreviousBid)
            {
                this.BidColor = this.Bid > this.PreviousBid ? this.TrendIncreaseColor : this.TrendDecreaseColor;
            }
            else
            {
                this.BidColor = null;
            }
        }

        /// <summary>
        /// Converts the TickerSymbol to string
        /// </summary>
        /// <returns>
        /// TickerSymbol in string format
        /// </returns>
        public override string ToString()
        {
            // Never returns null: a missing item code becomes an empty string.
            return this.symbol.ItemCode ?? string.Empty;
        }

        /// <summary>
        /// The method which fires the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">
        /// Name of the property which has changed.
        /// </param>
        [NotifyPropertyChangedInvocator]
        protected void OnPropertyChanged(string propertyName)
        {
            // Exceptions from handlers go to HandleError, so a failing binding does not abort the
            // caller's sequence of notifications. Handlers after the failing one in the same
            // invocation list are skipped for that call.
            try
            {
                // take a copy of the current handlers, so that if one of the items removed as part of the event,
                // it won't make the system blow up.
                var copiedHandlers = this.PropertyChanged;
                if (copiedHandlers != null)
                {
                    copiedHandlers(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            catch (Exception exception)
            {
                this.HandleError("OnPropertyChanged:", exception);
            }
        }

        /// <summary>
        /// The handle error.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <param name="ex">
        /// The exception.
        /// </param>
        private void HandleError(string message, Exception ex)
        {
        }

        #endregion
    }
}
