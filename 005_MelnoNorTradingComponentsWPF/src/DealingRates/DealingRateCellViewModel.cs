/*
 * Presents one symbol's live quote as bindable properties for a dealing rate cell. The constructor
 * stores the symbol and the cell properties, then Intialize subscribes to the symbol's
 * PriceUpdated event, splits ask and bid into display parts, fills the quantity choices and picks
 * the place-order trigger mode. Price events are passed to a NotificationSampler whose callback
 * runs UpdateDealingRateSymbolProperties, which recomputes the price parts and raises
 * PropertyChanged only for values that moved since its previous run. Setting PlaceOrderMode may
 * first consult the cell's disclaimer service. Dispose unsubscribes from the symbol and disposes
 * the sampler.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Threading.Tasks;
    using System.Windows.Media;
    using MelnoNor.Trading.Chart;
    using MelnoNor.Trading.Commands;
    using MelnoNor.Trading.Components.Helpers;
    using MelnoNor.Trading.Data;
    using MelnoNor.Trading.DealingRates;
    using MelnoNor.Trading.Notifications;
    using MelnoNor.Trading.Security;
    using MelnoNor.Trading.Settings;
    using MelnoNor.Trading.Trade;
    using MelnoNor.Trading.Utilities;


    public class DealingRateCellViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Every constant here except LanguageChanged names a property of this class, so raising it
        /// makes WPF bindings on that property read the value again.
        /// </summary>
        private const string TimePropertyName = "FormattedTime";

        private const string LowPropertyName = "FormattedLow";

        private const string HighPropertyName = "FormattedHigh";

        private const string FormattedBidPropertyName = "FormattedBid";

        private const string FormattedAskPropertyName = "FormattedAsk";

        private const string BuyHighSignificantPropertyName = "BuyHighSignificant";

        private const string BuyPrefixPropertyName = "BuyPrefix";

        private const string BuyLessSignificantPropertyName = "BuyLessSignificant";

        private const string SellHighSignificantPropertyName = "SellHighSignificant";

        private const string SellLessSignificantPropertyName = "SellLessSignificant";
        private const string SellPrefixPropertyName = "SellPrefix";

        private const string SpreadPropertyName = "Spread";

        private const string IsAskPriceUpName = "IsAskPriceUp";

        private const string IsBidPriceUpName = "IsBidPriceUp";

        private const string QuantityCollectionName = "QuantityCollection";

        private const string HighlightColorName = "HighlightColor";

        public const string PlaceOrderModeName = "PlaceOrderMode";

        private const string CurrentCellStyleLevelName = "CurrentCellStyleLevel";

        private const string SlideValueName = "SlideValue";

        private const string LotsIndexName = "LotsIndex";

        private const string QuantityStepValueName = "QuantityStepValue";

        /// <summary>
        /// No property of this class has this name; NotifyLanguageChanged raises it on its own.
        /// </summary>
        private const string LanguageChanged = "LanguageChanged";

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Last low, high, spread, ask and bid seen by UpdateDealingRateSymbolProperties. They
        /// start as null, and a null nullable compares unequal to any number, so the first run
        /// treats every value as changed and raises every price notification.
        /// </summary>
        private double? previousLow;

        private double? previousHigh;

        private double? previousSpread;

        private double? previousAsk;

        private double? previousBid;

        /// <summary>
        /// Holds the ask split into prefix and digit groups by FormatPrice. The Buy* properties
        /// read it, so they show the parts from the last FormatPrice that got this far.
        /// </summary>
        public PriceData BuyPriceData;

        /// <summary>
        /// Bid counterpart of BuyPriceData, read by the Sell* properties.
        /// </summary>
        public PriceData SellPriceData;

        /// <summary>
        /// Assigned once in the constructor after Intialize has run; Dispose disposes it.
        /// </summary>
        private readonly NotificationSampler<ISymbol> notificationSampler;

        private OrderTriggerMode placeOrderMode;

        private DealingRatesCellStyleLevel currentCellStyleLevel;

        private double slideValue;
        private int lotsIndex;

        private ISymbol symbol;

        /// <summary>
        /// Cached brush built from the session color. SessionUpdated clears it so that the next
        /// read of HighlightColor builds a new one.
        /// </summary>
        private Brush highlightColor;

        private double quantityStepValue;

        private List<double> quantityCollection;

        private bool isBidPriceUp;

        private bool isAskPriceUp;

        private IAccount account;

        private IDealingRateCellProperty cellProperty;

        private IFinancialChart chart;

        private string dealingRateAsk;

        private string dealingRateBid;

        public DealingRateCellViewModel(ISymbol symbol, IDealingRateCellProperty cellProperty)
        {
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            // CellProperty must be set before Intialize, which reads IsTradable and
            // IsOnlySingleClickAllowed through it; a null cellProperty fails there with a
            // NullReferenceException.
            this.symbol = symbol;
            this.CellProperty = cellProperty;
            this.currentCellStyleLevel = this.DefaultCellStyle;
            // Intialize subscribes to PriceUpdated before notificationSampler is assigned, so an
            // event raised in between reaches Symbol_PriceUpdated with a null sampler; that
            // handler checks for null.
            this.Intialize();
            // TaskScheduler.FromCurrentSynchronizationContext throws InvalidOperationException on
            // a thread without a synchronization context, so the view model has to be constructed
            // on a thread that has one, such as the WPF dispatcher thread. The scheduler handed to
            // the sampler is bound to that thread's context.
            this.notificationSampler =
               new NotificationSampler<ISymbol>(
                  new RelayNotificationService<ISymbol>(
                     _ => this.UpdateDealingRateSymbolProperties()), 500,
                  TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// exposes the remaining dealingRateProperties.
        /// </summary>
        public IDealingRateCellProperty CellProperty
        {
            get
            {
                return this.cellProperty;
            }

            private set
            {
                this.cellProperty = value;
            }
        }

        /// <summary>
        /// Exposes the Chart control.
        /// </summary>
        public IFinancialChart Chart
        {
            get
            {
                return this.chart;
            }

            set
            {
                this.chart = value;
            }
        }

        public OrderTriggerMode PlaceOrderMode
        {
            get
            {
                return this.placeOrderMode;
            }

            set
            {
                // Assignments pass through the tradable and disclaimer checks, so the value read
                // back can differ from the value that was set.
                this.ValidateAndSetOrderTriggerMode(value);
            }

        }

        public DealingRatesCellStyleLevel CurrentCellStyleLevel
        {
            get
            {
                return this.currentCellStyleLevel;
            }

            set
            {
                this.currentCellStyleLevel = value;
                this.OnPropertyChanged(CurrentCellStyleLevelName);
            }
        }

        public double SlideValue
        {
            get
            {
                return this.slideValue;
            }

            set
            {
                this.slideValue = value;
                this.OnPropertyChanged(SlideValueName);
            }
        }

        public int LotsIndex
        {
            get
            {
                return this.lotsIndex;
            }

            set
            {
                this.lotsIndex = value;
                this.OnPropertyChanged(LotsIndexName);
            }
        }

        public DealingRatesCellStyleLevel DefaultCellStyle
        {
            get
            {
                // Read from the application constants on each access; the constructor copies it
                // into CurrentCellStyleLevel once.
                return
                    ApplicationConstantsBase.Current.DefaultDealingRatesCellStyleLevel;
            }
        }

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
                    throw new ArgumentNullException();
                }

                // The old symbol is unsubscribed before the field is replaced, because Intialize
                // only binds this.symbol; without UnBind the old symbol would keep invoking
                // Symbol_PriceUpdated.
                this.UnBind();
                this.symbol = value;
                this.Intialize();
            }
        }

        /// <summary>
        /// System Colors don't go well with the grid View. so highlight item string 
        /// won't change. This was handled by using string Color directly. 
        /// </summary>
        public Brush HighlightColor
        {
            get
            {
                SessionSetting sessionSetting = symbol.Session;

                // A missing session or an empty color returns Transparent without filling the
                // cache, so a color that appears later is picked up on the next read.
                if (sessionSetting == null ||
                    sessionSetting.Color.IsColorEmpty())
                {
                    return Brushes.Transparent;
                }

                // The brush is built once and reused until SessionUpdated clears the cache, so a
                // changed session color is not seen before then.
                if (highlightColor == null)
                {
                    var sessionColor = sessionSetting.Color;
                    highlightColor = new SolidColorBrush(Color.FromArgb(
                        sessionColor.A, sessionColor.R,
                        sessionColor.G, sessionColor.B));
                }

                return highlightColor;
            }
        }

        public double QuantityStepValue
        {
            // Set only by PopulateQuantityCollection from the group's OrderQuantityStep. It starts
            // at 0 and the fallback path leaves it unchanged.
            get
            {
                return this.quantityStepValue;
            }
        }

        /// <summary>
        /// Contains the combo items of the Quantity
        /// </summary>
        public List<double> QuantityCollection
        {
            get
            {
                return this.quantityCollection;
            }

            set
            {
                this.quantityCollection = value;
            }
        }

        /// <summary>
        /// These setters raise no PropertyChanged. CalculatePriceUpDown writes the backing fields
        /// directly, and UpdateDealingRateSymbolProperties raises the names when the matching price
        /// moved.
        /// </summary>
        public bool IsBidPriceUp
        {
            get
            {
                return this.isBidPriceUp;
            }

            set
            {
                this.isBidPriceUp = value;
            }
        }

        public bool IsAskPriceUp
        {
            get
            {
                return this.isAskPriceUp;
            }

            set
            {
                this.isAskPriceUp = value;
            }
        }

        public string BuyPrefix
        {
            get
            {
                // BuyPriceData is built from the ask price, so the Buy* parts show the ask and the
                // Sell* parts show the bid.
                return this.BuyPriceData.PrefixPrice;
            }
        }

        public string BuyHighSignificant
        {
            get
            {
                return this.BuyPriceData.MostSignificantDigits;

            }
        }

        public string BuyLessSignificant
        {
            get
            {
                return this.BuyPriceData.LeastSignificantDigits;

            }
        }

        public string SellPrefix
        {
            get
            {
                return this.SellPriceData.PrefixPrice;
            }
        }

        public string SellHighSignificant
        {
            get
            {
                return this.SellPriceData.MostSignificantDigits;

            }
        }

        public string SellLessSignificant
        {
            get
            {
                return this.SellPriceData.LeastSignificantDigits;

            }
        }

        public string ItemCode
        {
            get
            {
                return this.symbol.ItemCode;
            }
        }

        public string FormattedBid
        {
            get
            {
                return this.symbol.FormattedBid;
            }
        }

        public string FormattedAsk
        {
            get
            {
                return this.symbol.FormattedAsk;
            }
        }

        public string FormattedLast
        {
            get
            {
                return this.symbol.FormattedLast;
            }
        }

        public string FormattedHigh
        {
            get
            {
                return this.symbol.FormattedHigh;
            }
        }

        public string FormattedLow
        {
            get
            {
                return this.symbol.FormattedLow;
            }
        }

        public double Bid
        {
            get
            {
                return this.symbol.Bid;
            }
        }

        public double Spread
        {
            get
            {
                return this.symbol.Spread;
            }
        }

        public double Ask
        {
            get
            {
                return this.symbol.Ask;
            }
        }

        public double Last
        {
            get
            {
                return this.symbol.Last;
            }
        }

        public double High
        {
            get
            {
                return this.symbol.High;
            }
        }

        public double Low
        {
            get
            {
                return this.symbol.Low;
            }
        }

        public double Open
        {
            get
            {
                return this.symbol.Open;
            }
        }

        public double PreviousClose
        {
            get
            {
                return this.symbol.PreviousClose;
            }
        }

        public DateTime Time
        {
            get
            {
                return this.symbol.Time;
            }
        }

        public string FormattedTime
        {
            get
            {
                // In a custom format ':' is replaced by the culture's time separator, so 2:05:09
                // PM shows as 14:05:09 with the usual separator.
                return this.symbol.Time.ToString("HH:mm:ss");
            }
        }

        public double Volume
        {
            get
            {
                return this.symbol.Volume;
            }
        }

        public string Name
        {
            get
            {
                return this.symbol.Name;
            }
        }

        public int Id
        {
            get
            {
                return this.symbol.Id;
            }
        }

        public int TypeId
        {
            get
            {
                return this.symbol.TypeId;
            }
        }

        public string ItemType
        {
            get
            {
                return this.symbol.ItemType;
            }
        }

        public int CurrencyId
        {
            get
            {
                return this.symbol.CurrencyId;
            }
        }

        public bool Enabled
        {
            get
            {
                return this.symbol.Enabled;
            }
        }

        public double PreviousBid
        {
            get
            {
                return this.symbol.PreviousBid;
            }
        }

        public double PreviousAsk
        {
            get
            {
                return this.symbol.PreviousAsk;
            }
        }

        public double Tick
        {
            get
            {
                return this.symbol.Tick;
            }
        }

        public byte DotPosition
        {
            get
            {
                return this.symbol.DotPosition;
            }
        }

        /// <summary>
        /// Gets the formatted DealingAskPrice
        /// </summary>
        public string DealingRateAsk
        {
            get
            {
                return this.dealingRateAsk;
            }

            set
            {
                this.dealingRateAsk = value;
            }
        }

        /// <summary>
        /// Gets the formatted DealingBidPrice
        /// </summary>
        public string DealingRateBid
        {
            get
            {
                return this.dealingRateBid;
            }

            set
            {
                this.dealingRateBid = value;
            }
        }

        public IAccount Account
        {
            get
            {
                return this.account;
            }

            set
            {
                // The collection is rebuilt before the notifications are raised, so bindings read
                // the new QuantityCollection and QuantityStepValue when those notifications
                // arrive.
                this.account = value;
                this.PopulateQuantityCollection();

                // if group changes then symbol settings for this symbol has been updated.
                this.UpdateInitialSymbolProperties();
            }
        }

        public string AccountString
        {
            get
            {
                // Only a cell in WindowMode shows the account id, and a null account gives an
                // empty string.
                if (this.IsDetachedCell())
                {
                    return this.Account != null ? this.Account.AccountId.ToString() : string.Empty;
                }

                //Note that this cell is attached to the quoteBoard and there is no need to show the account 
                return string.Empty;
            }
        }

        public void Intialize()
        {
            // Bind comes first so price updates are received from the start. FormatPrice then
            // fills BuyPriceData and SellPriceData before any binding reads the Buy* or Sell*
            // properties.
            this.Bind();
            this.FormatPrice();
            this.PopulateQuantityCollection();
            this.UpdateInitialSymbolProperties();

            // A cell that allows only single click ignores the application-wide trigger mode. The
            // mode is set without a disclaimer, so initialising or changing the symbol does not
            // prompt the user.
            OrderTriggerMode orderTriggerMode = this.CellProperty.IsOnlySingleClickAllowed ?
                OrderTriggerMode.SingleClick : ApplicationConstantsBase.Current.PlaceOrderTriggerMode;

            this.SetPlaceOrderModeWithoutDisclaimer(orderTriggerMode);
        }

        public void Bind()
        {
            // Removing before adding keeps exactly one subscription even when Bind runs more than
            // once on the same symbol.
            this.symbol.PriceUpdated -= this.Symbol_PriceUpdated;
            this.symbol.PriceUpdated += this.Symbol_PriceUpdated;
        }

        public void UnBind()
        {
            this.symbol.PriceUpdated -= this.Symbol_PriceUpdated;
        }

        public void Dispose()
        {
            this.UnBind();
            this.notificationSampler.Dispose();
        }

        /// <summary>
        /// Formats bid and ask and splits each price into the prefix price,
        /// the most significant digits and the least significant digits.
        /// </summary>
        private void FormatPrice()
        {
            try
            {
                // Specifies that the fixed-format numberformat exactly that of Dotposition
                string formattedStringDotPosition = StringConstants.FixedNumberformat(this.DotPosition);
                this.DealingRateAsk = this.Ask.ToString(formattedStringDotPosition);
                this.DealingRateBid = this.Bid.ToString(formattedStringDotPosition);

                //Get the least significant digit value
                var dotPositionPlusTwo = this.symbol.LeastSignificantDigitLength;
                var totalNoOfDigit = this.symbol.MostSignificantDigitLength;

                // The parser receives the formatted text together with the symbol's most and least
                // significant digit lengths and returns the prefix and the two digit groups. Ask
                // feeds BuyPriceData and bid feeds SellPriceData.
                this.BuyPriceData = this.parser.Parse(this.DealingRateAsk, totalNoOfDigit, dotPositionPlusTwo);
                this.SellPriceData = this.parser.Parse(this.DealingRateBid, totalNoOfDigit, dotPositionPlusTwo);
            }
            catch (Exception ex)
            {
                this.HandleError("FormatPrice", ex);
            }
        }

        /// <summary>
        /// Note that this collection would be used when a trader doesn't have an
        /// account.Ideally this would mean that trader can't trade at all.But in the
        /// event where streamer is missing we have to allow the traders to see the result.
        /// </summary>
        private void PopulateQuantityCollection()
        {
            // A non-tradable cell keeps whatever collection it had, which is null if no tradable
            // population has happened yet.
            if (!this.CellProperty.IsTradable) return;

            // Group settings are used only when the account's group contains this symbol id; a
            // null account or a null group falls through to the fallback list.
            if (this.Account != null && this.Account.Group != null && this.Account.Group.Contains(this.symbol.Id))
            {
                SymbolSetting symbolSetting = this.Account.Group.GetGroupSettings(this.symbol.Id);

                this.quantityStepValue = symbolSetting.OrderQuantityStep;
                // ComboBoxHelper builds the items from the group's minimum and maximum order
                // quantity and its step.
                this.quantityCollection = ComboBoxHelper.PopulateQuantityComboboxItems(symbolSetting.MinOrderQuantity, symbolSetting.MaxOrderQuantity,
                    symbolSetting.OrderQuantityStep, true);
            }
            else
            {
                // The fallback holds the whole numbers 0 through 50, which is 51 entries, and
                // QuantityStepValue is not changed on this path.
                this.quantityCollection = new List<double>();
                for (var i = 0; i <= 50; i++)
                {
                    this.quantityCollection.Add(i);
                }
            }

        }

        /// <summary>
        /// We don't want anybody to write code in user interface thread of this application. but 
        /// we have to update UI after receiving the quote. so we are using the notificationSampler
        /// to tick 500 milliseconds
        /// </summary>
        private void Symbol_PriceUpdated(object sender, PriceUpdateEventArgs e)
        {
            if (this.notificationSampler != null)
            {
                // The update is not done here; the event's symbol goes to the sampler, and the
                // sampler's callback ignores that argument and reads this.symbol instead.
                this.notificationSampler.Notify(e.Symbol);
            }
        }

        private void UpdateInitialSymbolProperties()
        {
            // Raised after the account or symbol changes so that bindings read the highlight
            // brush, the quantity items and the step again.
            this.OnPropertyChanged(HighlightColorName);
            this.OnPropertyChanged(QuantityCollectionName);
            this.OnPropertyChanged(QuantityStepValueName);
        }

        public void NotifyLanguageChanged()
        {
            this.OnPropertyChanged(LanguageChanged);
        }

        public void UpdateDealingRateSymbolProperties()
        {
            // Direction and digit parts are recomputed before any notification, so bound getters
            // read the new values when the events arrive.
            this.CalculatePriceUpDown();
            this.FormatPrice();

            // Ask, bid, low, high and spread changes are detected against the values stored in
            // this cell at the end of the last call.
            if (this.previousAsk != this.Ask)
            {
                // The formatted ask, its direction and its three digit parts all come from the
                // same price, so they are raised together.
                this.OnPropertyChanged(FormattedAskPropertyName);
                this.OnPropertyChanged(IsAskPriceUpName);
                this.OnPropertyChanged(BuyPrefixPropertyName);
                this.OnPropertyChanged(BuyHighSignificantPropertyName);
                this.OnPropertyChanged(BuyLessSignificantPropertyName);
            }

            if (this.previousBid != this.Bid)
            {
                this.OnPropertyChanged(FormattedBidPropertyName);
                this.OnPropertyChanged(IsBidPriceUpName);
                this.OnPropertyChanged(SellPrefixPropertyName);
                this.OnPropertyChanged(SellHighSignificantPropertyName);
                this.OnPropertyChanged(SellLessSignificantPropertyName);
            }

            if (this.previousLow != this.Low)
            {
                this.OnPropertyChanged(LowPropertyName);
            }

            if (this.previousHigh != this.High)
            {
                this.OnPropertyChanged(HighPropertyName);
            }

            if (this.previousSpread != this.Spread)
            {
                this.OnPropertyChanged(SpreadPropertyName);
            }

            // Time and ItemCode are raised on every run, whether or not any price moved.
            this.OnPropertyChanged(TimePropertyName);

            this.OnPropertyChanged("ItemCode");

            // Stored last so the next run compares against this run's values. For example, an ask
            // of 1.2345 stored here suppresses the ask notifications on the next run if the ask is
            // still 1.2345.
            this.previousLow = this.Low;
            this.previousHigh = this.High;
            this.previousSpread = this.Spread;
            this.previousAsk = this.Ask;
            this.previousBid = this.Bid;

        }

        // to call the UI which has set CellPlaceOrder to true and doesn't require a disclaimer to show.
        // to avoid the circular call and return the request back to DisclaimerService we have to inform cell
        // about whether or not this request is coming from GUI.
        public void SetPlaceOrderModeWithoutDisclaimer(OrderTriggerMode mode)
        {
            // showDisclaimer is false only during this one assignment, so
            // ValidateAndSetOrderTriggerMode skips the disclaimer check for it alone.
            this.showDisclaimer = false;
            this.PlaceOrderMode = mode;
            this.showDisclaimer = true;
        }

        /// <summary>
        /// Finds the disclaimer that belongs to the given place order mode.
        /// </summary>
        private DisclaimerMode GetDisclaimerMode(OrderTriggerMode mode)
        {
            // Modes other than SingleClick and DoubleClick map to None, which the validator treats
            // as needing no disclaimer.
            switch (mode)
            {
                case OrderTriggerMode.SingleClick:
                    return DisclaimerMode.FromCellPlaceOrderMode;

                case OrderTriggerMode.DoubleClick:
                    return DisclaimerMode.FromCellDoubleClickPlaceOrderMode;

                default:
                    return DisclaimerMode.None;
            }
        }

        private void CalculatePriceUpDown()
        {
            // Compares with the symbol's own PreviousBid and PreviousAsk, not with this cell's
            // stored values. A bid of 1.2346 over a previous 1.2345 counts as up, and an equal bid
            // counts as not up.
            this.isBidPriceUp = this.Bid > this.PreviousBid;
            this.isAskPriceUp = this.Ask > this.PreviousAsk;
        }

        public void SessionUpdated()
        {
            // Clearing the cache makes the next read of HighlightColor build a brush from the
            // current session color.
            this.highlightColor = null;
            this.OnPropertyChanged(HighlightColorName);
        }

        public override string ToString()
        {
            // A null item code becomes an empty string.
            return this.symbol.ItemCode ?? string.Empty;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            try
            {
                // Copying the delegate to a local means an unsubscribe on another thread between
                // the null check and the call cannot leave a null delegate to invoke.
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }

            }
            catch (Exception ex)
            {
                // Exceptions thrown by subscribers are caught here, so they do not reach
                // UpdateDealingRateSymbolProperties or the property setters.
                this.HandleError("OnPropertyChanged:", ex);
            }

        }

        private void HandleError(string message, Exception ex)
        {
        }

        private void ValidateAndSetOrderTriggerMode(OrderTriggerMode mode)
        {
            // A non-tradable cell is forced to None, and PlaceOrderModeName is not raised in that
            // case.
            if (!this.CellProperty.IsTradable)
            {
                this.placeOrderMode = OrderTriggerMode.None;
                return;
            }

            DisclaimerMode disclaimerMode = this.GetDisclaimerMode(mode);

            // For example, DoubleClick maps to FromCellDoubleClickPlaceOrderMode. If
            // ShowDisclaimer returns false, the old mode stays, but PropertyChanged is still
            // raised so a bound control reads and shows the unchanged mode.
            if (this.showDisclaimer && disclaimerMode != DisclaimerMode.None &&
                !this.CellProperty.DisclaimerService.ShowDisclaimer(disclaimerMode))
            {
                this.OnPropertyChanged(PlaceOrderModeName);
                return;
            }

            this.placeOrderMode = mode;
            this.OnPropertyChanged(PlaceOrderModeName);
        }

        /// <summary>
        /// True except during SetPlaceOrderModeWithoutDisclaimer.
        /// </summary>
        private bool showDisclaimer = true;

        /// <summary>
        /// Field initialisers run before the constructor body, so the parser already exists when
        /// Intialize calls FormatPrice. One instance serves both ask and bid.
        /// </summary>
        private readonly PriceDataParser parser = new PriceDataParser();

        private Char DecimalSeparator = Convert.ToChar(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

        /// <summary>
        /// WindowMode is the only mode treated as detached, and AccountString depends on this
        /// check.
        /// </summary>
        public bool IsDetachedCell()
        {
            return this.CellProperty.Mode == DealingRateControlMode.WindowMode ;
        }
    }
}
