/*
 * Backs one binary-option trading cell: it tracks the chosen account, symbol, contract and stake,
 * derives the payout, and runs a one-second countdown to the contract's expiry against the server
 * clock. Price updates arrive through the selected symbol's PriceUpdated event, and a
 * DispatcherTimer drives the countdown; both are forwarded to the confirmation view-model while
 * one is open. The Up and Down commands validate the inputs and build an order. They then either
 * execute the injected place-order command directly or open a confirmation whose OK command
 * re-prices and places the order. Errors are shown through the message-box service and logged
 * through ErrorNotifier.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MelnoNor.Trading.BinaryOptions;
using MelnoNor.Trading.Commands;
using MelnoNor.Trading.Components.WPF.Chart;
using MelnoNor.Trading.Components.WPF.Commands;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Errors;
using MelnoNor.Trading.Exceptions;
using MelnoNor.Trading.Localization;
using MelnoNor.Trading.Settings;
using MelnoNor.Trading.Trade;
using DevExpress.Xpf.Charts;
using Math = System.Math;
using ICommand = System.Windows.Input.ICommand;
namespace MelnoNor.Trading.Components.WPF.BinaryOption
{
    public class BinaryOptionCellViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<IAccount> availableAccounts;
        private ObservableCollection<ISymbol> symbolsWithContracts;
        private ISymbol selectedSymbol;
        private ObservableCollection<BinaryOptionContract> availableContracts;
        private IAccount selectedAccount;
        private BinaryOptionContract currentContract;
        /// <summary>
        /// Ticks only after OnContractChanged starts it for an active, unexpired contract.
        /// RefreshPriceUpdation stops it on every symbol change, so the countdown resumes only when
        /// a contract is assigned again.
        /// </summary>
        private readonly DispatcherTimer timeToExpireTimer = new DispatcherTimer();
        /// <summary>
        /// The symbol the PriceUpdated handler is currently attached to, kept so the handler can be
        /// detached when the selection moves on.
        /// </summary>
        private ISymbol previousSymbol;
        private ObservableCollection<double> availableAmounts;
        private double selectedAmount;
        private double payoutPercentage;
        private double payoutAmount;
        private DateTime lastUpdatedTime = DateTime.MinValue;
        private string expirytime;
        private AppLocalizer localizer;
        private readonly IWindowService windowService;
        private readonly IMessageBoxService messageBoxService;
        private readonly MelnoNor.Trading.Commands.ICommand placeOrderCommand;
        private ICommand symbolChangedCommand;
        private ICommand accountChangedCommand;
        private ICommand placeUpCommand;
        private ICommand placeDownCommand;
        /// <summary>
        /// Non-null only while a confirmation is in progress; price updates and timer ticks are
        /// forwarded to it during that time.
        /// </summary>
        private BinaryOptionOrderConfirmationViewModel boOrderConfirmation;
        private Brush expiryTimeForeground;
        private ErrorNotifier errorNotifier;
        private DxBidAskChartViewModel chartVm;
        private int timerProgressValue;
        private int traderChoiceUp;
        private int traderChoiceDown;
        /// <summary>
        /// All four dependencies are required and are rejected with ArgumentNullException when
        /// null. The stake list starts as 50 and 100 while SelectedAmount stays 0, so ValidateOrder
        /// rejects orders until an amount is chosen.
        /// </summary>
        public BinaryOptionCellViewModel(AppLocalizer localizer, IWindowService windowService, IMessageBoxService messageBoxService, MelnoNor.Trading.Commands.ICommand placeOrderCommand)
        {
            if (localizer == null) { throw new ArgumentNullException(nameof(localizer)); };
            if (windowService == null) { throw new ArgumentNullException(nameof(windowService)); }
            if (messageBoxService == null) { throw new ArgumentNullException(nameof(messageBoxService)); }
            if (placeOrderCommand == null) { throw new ArgumentNullException(nameof(placeOrderCommand)); }
            this.localizer = localizer;
            this.windowService = windowService;
            this.messageBoxService = messageBoxService;
            this.placeOrderCommand = placeOrderCommand;
            AvailableAmounts = new ObservableCollection<double>() { 50.00, 100.00 };
            // The tick handler is attached once here; the timer itself is not started until a
            // contract is assigned.
            timeToExpireTimer.Tick += timeToExpireTimer_Tick;
            errorNotifier = new ErrorNotifier(GetType());
            PlaceUpOrderCommand = new RelayCommand(PlaceUpOrder);
            PlaceDownOrderCommand = new RelayCommand(PlaceDownOrder);
        }
        /// <summary>
        /// Leaves the dependencies, the Up/Down commands and the stake list null, and attaches no
        /// tick handler to the timer.
        /// </summary>
        protected BinaryOptionCellViewModel()
        {
        }
        public ObservableCollection<IAccount> AvailableAccounts
        {
            get { return availableAccounts; }
            set
            {
                // Every setter in this class returns early on an equal value, so assigning the
                // same reference or number raises no PropertyChanged and repeats no side effect.
                if (Equals(value, availableAccounts)) return;
                availableAccounts = value;
                OnPropertyChanged("AvailableAccounts");
            }
        }
        public ObservableCollection<ISymbol> SymbolsWithContracts
        {
            get { return symbolsWithContracts; }
            set
            {
                if (Equals(value, symbolsWithContracts)) return;
                symbolsWithContracts = value;
                OnPropertyChanged("SymbolsWithContracts");
            }
        }
        public ISymbol SelectedSymbol
        {
            get { return selectedSymbol; }
            set
            {
                if (Equals(value, selectedSymbol)) return;
                selectedSymbol = value;
                // Resubscribes the price handler and stops the countdown before observers hear of
                // the new symbol.
                RefreshPriceUpdation();
                OnPropertyChanged("SelectedSymbol");
            }
        }
        public ObservableCollection<BinaryOptionContract> AvailableContracts
        {
            get { return availableContracts; }
            set
            {
                if (Equals(value, availableContracts)) return;
                availableContracts = value;
                OnPropertyChanged("AvailableContracts");
            }
        }
        public IAccount SelectedAccount
        {
            get { return selectedAccount; }
            set
            {
                if (Equals(value, selectedAccount)) return;
                selectedAccount = value;
                OnPropertyChanged("SelectedAccount");
            }
        }
        public BinaryOptionContract CurrentContract
        {
            get { return currentContract; }
            set
            {
                if (Equals(value, currentContract)) return;
                currentContract = value;
                // Resets payout and countdown state for the new contract before CurrentContract is
                // announced; assigning null skips that work.
                OnContractChanged();
                OnPropertyChanged("CurrentContract");
            }
        }
        public ObservableCollection<double> AvailableAmounts
        {
            get { return availableAmounts; }
            set
            {
                if (Equals(value, availableAmounts)) return;
                availableAmounts = value;
                OnPropertyChanged("AvailableAmounts");
            }
        }
        public double SelectedAmount
        {
            get { return selectedAmount; }
            set
            {
                if (value.Equals(selectedAmount)) return;
                selectedAmount = value;
                // Both the stake and the percentage feed CalculatePayoutAmount, so changing either
                // one keeps PayoutAmount current.
                CalculatePayoutAmount();
                OnPropertyChanged("SelectedAmount");
            }
        }
        public double PayoutPercentage
        {
            get { return payoutPercentage; }
            set
            {
                if (value.Equals(payoutPercentage)) return;
                payoutPercentage = value;
                CalculatePayoutAmount();
                OnPropertyChanged("PayoutPercentage");
            }
        }
        public double PayoutAmount
        {
            get { return payoutAmount; }
            set
            {
                if (value.Equals(payoutAmount)) return;
                payoutAmount = value;
                OnPropertyChanged("PayoutAmount");
            }
        }
        /// <summary>
        /// Has no field of its own and reads straight from SelectedSymbol. It is refreshed by the
        /// FormattedBid notifications raised on each symbol change and each price update.
        /// </summary>
        public string FormattedBid
        {
            get { return SelectedSymbol.FormattedBid; }
        }
        /// <summary>
        /// Shared application settings. ServerMessageTime from here is the clock used by every
        /// expiry and lock-out comparison in this class, rather than local time.
        /// </summary>
        private ApplicationConstantsBase Constants
        {
            get
            {
                return ApplicationConstantsBase.Current;
            }
        }
        public string Expirytime
        {
            get { return expirytime; }
            set
            {
                if (value == expirytime) return;
                expirytime = value;
                OnPropertyChanged("Expirytime");
            }
        }
        /// <summary>
        /// The command properties raise no PropertyChanged, so a bound view is not told when one of
        /// them is replaced.
        /// </summary>
        public ICommand SymbolChangedCommand
        {
            get { return symbolChangedCommand; }
            set
            {

                if (value == symbolChangedCommand) return;
                symbolChangedCommand = value;

            }
        }
        public ICommand AccountChangedCommand
        {
            get { return accountChangedCommand; }
            set
            {

                if (value == accountChangedCommand) return;
                accountChangedCommand = value;

            }
        }
        public ICommand PlaceUpOrderCommand
        {
            get { return placeUpCommand; }
            set
            {

                if (value == placeUpCommand) return;
                placeUpCommand = value;

            }
        }
        public ICommand PlaceDownOrderCommand
        {
            get { return placeDownCommand; }
            set
            {

                if (value == placeDownCommand) return;
                placeDownCommand = value;

            }
        }
        /// <summary>
        /// Set and cleared by OnBinaryOptionPlaceOrder around the confirmation window, and also
        /// cleared by PlaceOrder; it raises no change notification.
        /// </summary>
        public BinaryOptionOrderConfirmationViewModel BoOrderConfirmation
        {
            get { return boOrderConfirmation; }
            set { boOrderConfirmation = value; }
        }
        public Brush ExpiryTimeForeground
        {
            get
            {
                return expiryTimeForeground;
            }
            set
            {
                if (Equals(value, expiryTimeForeground)) return;
                expiryTimeForeground = value;
                OnPropertyChanged("ExpiryTimeForeground");
            }
        }
        public DxBidAskChartViewModel ChartVM
        {
            get
            {
                return chartVm;
            }
            set
            {
                if (Equals(value, chartVm)) return;
                chartVm = value;
                OnPropertyChanged("ChartVM");
            }
        }
        /// <summary>
        /// The share of the instrument interval still left before expiry, recomputed on each timer
        /// tick.
        /// </summary>
        public int TimerProgressValue
        {
            get
            {
                return timerProgressValue;
            }
            set
            {
                if (value == timerProgressValue) return;
                timerProgressValue = value;
                OnPropertyChanged("TimerProgressValue");
            }
        }
        public int TraderChoiceUp
        {
            get
            {
                return traderChoiceUp;
            }
            set
            {
                if (value == traderChoiceUp) return;
                traderChoiceUp = value;
                OnPropertyChanged("TraderChoiceUp");
            }
        }
        public int TraderChoiceDown
        {
            get
            {
                return traderChoiceDown;
            }
            set
            {
                if (value == traderChoiceDown) return;
                traderChoiceDown = value;
                OnPropertyChanged("TraderChoiceDown");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Moves the PriceUpdated subscription from the previously selected symbol to the new one
        /// and stops the countdown. Removing before adding keeps this instance attached at most
        /// once, even when the same symbol is selected again.
        /// </summary>
        private void RefreshPriceUpdation()
        {
            if (previousSymbol != null)
            {
                previousSymbol.PriceUpdated -= Symbol_PriceUpdated;
            }
            if (SelectedSymbol != null)
            {
                SelectedSymbol.PriceUpdated -= Symbol_PriceUpdated;
                SelectedSymbol.PriceUpdated += Symbol_PriceUpdated;
            }
            previousSymbol = SelectedSymbol;
            OnPropertyChanged("FormattedBid");
            // The countdown stays idle from here until a contract is assigned through
            // CurrentContract, the only place the timer is started.
            timeToExpireTimer.Stop();
            timeToExpireTimer.IsEnabled = false;
        }
        /// <summary>
        /// Forwards an update to the open confirmation only when it is for the selected symbol and
        /// that symbol is also the current contract's underlying. FormattedBid is re-announced for
        /// every update, including when no contract is set.
        /// </summary>
        private void Symbol_PriceUpdated(object sender, PriceUpdateEventArgs e)
        {
            if (CurrentContract != null)
            {
                if (e.Symbol == SelectedSymbol && e.Symbol == CurrentContract.BinaryOptionInstrument.Symbol)
                {
                    if (DateTime.UtcNow.Subtract(lastUpdatedTime).Seconds > 0)
                    {
                        lastUpdatedTime = DateTime.UtcNow;
                    }
                    if (BoOrderConfirmation != null)
                    {
                        BoOrderConfirmation.Symbol_PriceUpdated(sender, e);
                    }
                }
            }
            OnPropertyChanged("FormattedBid");
        }
        /// <summary>
        /// Payout is the stake plus the percentage return, rounded to two decimal places: 80
        /// percent on a stake of 100 gives 0.8 * 100 + 100 = 180.00. A zero or negative percentage
        /// yields 0 rather than the bare stake.
        /// </summary>
        private void CalculatePayoutAmount()
        {
            if (PayoutPercentage > 0)
            {
                PayoutAmount = Math.Round((PayoutPercentage / 100) * SelectedAmount + SelectedAmount, 2);
            }
            else
            {
                PayoutAmount = 0;
            }
        }
        private void OnContractChanged()
        {
            if (CurrentContract != null)
            {
                // Both choice counters are reset to these fixed values on every non-null contract
                // change.
                TraderChoiceDown = 52;
                TraderChoiceUp = 48;
                // Goes through the property so that PayoutAmount is recomputed for the current
                // stake.
                PayoutPercentage = CurrentContract.PayoutPercentage;
                // Counts down only for an active contract whose expiry has not passed on the
                // server clock. Otherwise the cell shows the localized expired text in red at
                // once, and the timer is left as it was.
                if (CurrentContract.Status == BinaryOptionContractStatus.Active
                    && CurrentContract.ExpiryTime >= Constants.ServerMessageTime)
                {
                    timeToExpireTimer.Interval = TimeSpan.FromSeconds(1);
                    timeToExpireTimer.Start();
                }
                else
                {
                    ExpiryTimeForeground = Brushes.Red;
                    Expirytime = GetString(LocalizationId.BinaryOptionExpiredLTime);
                }
            }
        }
        /// <summary>
        /// AvailableContracts must have been assigned first; while it is still null, Add throws
        /// NullReferenceException.
        /// </summary>
        public void AddContract(BinaryOptionContract contract)
        {
            AvailableContracts.Add(contract);
        }
        public void RemoveContract(BinaryOptionContract contract)
        {
            AvailableContracts.Remove(contract);
        }
        /// <summary>
        /// Runs once a second. The remaining time is expiry minus server time, and
        /// TimerProgressValue is that time as a percentage of the instrument's Interval, truncated
        /// to int. With Interval 60 and 30 seconds left, 30 * 100 / 60 gives 50.
        /// </summary>
        private void timeToExpireTimer_Tick(object sender, EventArgs e)
        {
            if (CurrentContract != null)
            {
                TimeSpan timeRemaining = CurrentContract.ExpiryTime.Subtract(Constants.ServerMessageTime);
                int interval = CurrentContract.BinaryOptionInstrument.Interval;
                TimerProgressValue = (int)(timeRemaining.TotalSeconds * 100 / interval);
                // More than one second left shows an hh:mm:ss countdown, red for the last ten
                // seconds and green before that; one second or less shows the localized expired
                // text. At 75 seconds remaining the text is 00:01:15 in ForestGreen.
                if (timeRemaining.TotalSeconds > 1)
                {

                    Expirytime = timeRemaining.ToString("hh':'mm':'ss");
                    if (timeRemaining.TotalSeconds <= 10)
                    {
                        ExpiryTimeForeground = Brushes.Red;
                    }
                    else
                    {
                        ExpiryTimeForeground = Brushes.ForestGreen;
                    }
                }
                else
                {
                    Expirytime = GetString(LocalizationId.BinaryOptionExpiredLTime);
                    ExpiryTimeForeground = Brushes.Red;
                }
                // The confirmation receives the same remaining time and the text just computed, so
                // both views show one countdown.
                if (BoOrderConfirmation != null)
                {
                    BoOrderConfirmation.timeToExpireTimer_Tick(timeRemaining, Expirytime);
                }
            }
        }
        private string GetString(LocalizationId id)
        {
            return localizer.GetString(id);
        }
        private void PlaceDownOrder()
        {
            TryPlaceBinaryOptionOrder(BinaryOptionTradingMode.Down);
        }
        private void PlaceUpOrder()
        {
            TryPlaceBinaryOptionOrder(BinaryOptionTradingMode.Up);
        }
        /// <summary>
        /// No order is built unless validation passes. A failed check has already shown its
        /// message, so nothing further happens here.
        /// </summary>
        private void TryPlaceBinaryOptionOrder(BinaryOptionTradingMode mode)
        {
            if (ValidateOrder(mode))
            {
                BinaryOptionOrder order = GenerateBinaryOptionOrder(mode);
                BinaryOptionOrderPlaceInfo info = new BinaryOptionOrderPlaceInfo(order);
                info.ShowTradeConfirmation = true;
                OnBinaryOptionPlaceOrder(info);
            }
        }
        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, which shows a single
        /// localized message. The order is: contract, account, disposed account, symbol, positive
        /// stake, active contract, then the lock-out window. Any exception is logged and treated as
        /// invalid.
        /// </summary>
        private bool ValidateOrder(BinaryOptionTradingMode mode)
        {
            try
            {
                if (CurrentContract == null)
                {
                    OnValidationError(LocalizationId.BinaryOptionNotSelected);
                    return false;
                }
                if (SelectedAccount == null)
                {
                    OnValidationError(LocalizationId.AccountNotSelected);
                    return false;
                }
                if (SelectedAccount.IsDisposed)
                {
                    OnValidationError(LocalizationId.AccountIsDisposed);
                    return false;
                }
                if (SelectedSymbol == null)
                {
                    OnValidationError(LocalizationId.MarketNotSelected);
                    return false;
                }
                if (SelectedAmount <= 0)
                {
                    OnValidationError(LocalizationId.InvaildBOAmount);
                    return false;
                }
                if (CurrentContract.Status != BinaryOptionContractStatus.Active)
                {
                    OnValidationError(LocalizationId.BoContractIsClosed);
                    return false;
                }
                // Ordering closes once the time to expiry drops to LockOutInterval seconds or
                // less. With 20 seconds left and a lock-out of 30, 20 <= 30 rejects the order.
                if ((CurrentContract.ExpiryTime - Constants.ServerMessageTime).TotalSeconds <= CurrentContract.LockOutInterval)
                {
                    OnValidationError(LocalizationId.BoContractIsInLockOut);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                errorNotifier.HandleError("ValidateOrder", ex);
                return false;
            }
        }
        private void OnValidationError(LocalizationId id)
        {
            try
            {
                // Ids that LocalizationIdEx rejects produce no message box, so the user sees
                // nothing for that failure.
                if (LocalizationIdEx.IsValid(id))
                {
                    messageBoxService.ShowMessageBox(new MessageBoxInfo
                    {
                        Message = GetString(id),
                        Icon = System.Windows.Forms.MessageBoxIcon.Error,
                        Buttons = System.Windows.Forms.MessageBoxButtons.OK
                    });
                }
            }
            catch (Exception ex)
            {
                errorNotifier.HandleError("BinaryOptionOrderWindow_ValidationError :", ex);
            }
        }
        /// <summary>
        /// Returns null when no contract is selected. Otherwise the generator, built for
        /// SelectedAccount, receives the contract's current price and expiry together with the
        /// stake, direction and server time.
        /// </summary>
        protected BinaryOptionOrder GenerateBinaryOptionOrder(BinaryOptionTradingMode mode)
        {
            BinaryOptionContract contract = CurrentContract;
            if (contract == null) return null;
            DateTime expiryTime = contract.ExpiryTime;
            double price = contract.Price;
            BinaryOptionOrderGenerator orderGen = new BinaryOptionOrderGenerator(SelectedAccount);
            return orderGen.GenerateBinaryOptionOrder(contract, SelectedAmount, price, expiryTime, mode, Constants.ServerMessageTime);
        }
        /// <summary>
        /// Places the order at once when confirmations are disabled globally, when the info does
        /// not ask for one, or when it is a retry. Otherwise a confirmation view-model is built,
        /// but only if the place-order command can execute the order; its OK runs PlaceOrder. The
        /// view-model is stored in BoOrderConfirmation before the window opens, so price and timer
        /// ticks reach it, and is cleared after the window is closed.
        /// </summary>
        private void OnBinaryOptionPlaceOrder(BinaryOptionOrderPlaceInfo info)
        {
            try
            {
                if (!Constants.DontAskConfirmationB4PlaceOrder && info.AskConfirmationB4Placing && !info.Retry)
                {
                    if (placeOrderCommand.CanExecute(info.BinaryOptionOrder))
                    {
                        var boOrderConfirmation = new BinaryOptionOrderConfirmationViewModel(info);
                        boOrderConfirmation.OkCommand = new RelayCommand(PlaceOrder);
                        BoOrderConfirmation = boOrderConfirmation;
                        windowService.ShowConfirmation(boOrderConfirmation);
                        windowService.CloseWindow();
                        BoOrderConfirmation = null;
                    }
                }
                else
                {
                    placeOrderCommand.Execute(info.BinaryOptionOrder);
                }
            }
            catch (TraderException ex)
            {
                // A TraderException is shown by its localized id when that id is valid, otherwise
                // by its own message when that is non-empty, and is logged in every case. Other
                // exceptions are only logged.
                if (LocalizationIdEx.IsValid(ex.Id))
                {
                    messageBoxService.ShowMessageBox(new MessageBoxInfo
                    {
                        Message = GetString(ex.Id),
                        Icon = System.Windows.Forms.MessageBoxIcon.Error,
                        Buttons = System.Windows.Forms.MessageBoxButtons.OK
                    });
                }
                else if (!string.IsNullOrEmpty(ex.Message))
                {
                    messageBoxService.ShowMessageBox(new MessageBoxInfo
                    {
                        Message = ex.Message,
                        Icon = System.Windows.Forms.MessageBoxIcon.Error,
                        Buttons = System.Windows.Forms.MessageBoxButtons.OK
                    });
                }
                errorNotifier.HandleError("BinaryOptionOrderWindow_PlaceBinaryOptionOrder :", ex);
            }
            catch (Exception ex)
            {
                errorNotifier.HandleError("BinaryOptionOrderWindow_PlaceBinaryOptionOrder", ex);
            }
        }
        /// <summary>
        /// OK handler of the confirmation. It takes the order from the stored confirmation,
        /// refreshes the strike price to the contract's price at this moment, places the order and
        /// closes the window. If no confirmation is stored, the resulting exception is caught and
        /// logged and nothing is placed.
        /// </summary>
        private void PlaceOrder()
        {
            try
            {
                if (!Constants.DontAskConfirmationB4PlaceOrder)
                {
                }
                BinaryOptionOrderPlaceInfo orderInfo = BoOrderConfirmation.Info;
                orderInfo.BinaryOptionOrder = ResetOrderPrice(orderInfo.BinaryOptionOrder);
                placeOrderCommand.Execute(orderInfo.BinaryOptionOrder);
                windowService.CloseWindow();
                BoOrderConfirmation = null;
            }
            catch (Exception ex)
            {
                errorNotifier.HandleError("BOOrderConfirmationWindow_OkClicked :", ex);
            }
        }
        /// <summary>
        /// Changes the order in place and returns the same instance. The strike comes from the
        /// contract's Price as it stands when OK is pressed, not when the order was generated.
        /// </summary>
        private BinaryOptionOrder ResetOrderPrice(BinaryOptionOrder boOrder)
        {
            boOrder.StrikePrice = boOrder.BinaryOptionContract.Price;
            return boOrder;
        }
    }
}
