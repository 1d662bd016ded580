/*
 * Hosts a WPF DealingRateControl inside a WinForms ElementHost and drives it from a DevExpress
 * menu bar. The constructor runs InitializeComponent and then InitializeChildControls, which
 * builds the child control and tags the menu items with enum values; OnBarItemClicked then routes
 * each click by the type of its tag. An account reaches the cell view models either directly or
 * through AccountChangeNotifier, whose Changed event Initialize subscribes to. Localize replays
 * caption closures built for the order trigger mode items, and GetSerializationData records the
 * current groups and cell style.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using MelnoNor.Trading.Components.Common;
using MelnoNor.Trading.Components.ComponentModel;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Localization;
using MelnoNor.Trading.Components.Commands;
using MelnoNor.Trading.Commands;
using MelnoNor.Trading.Helpers;
using MelnoNor.Trading.Trade;
using MelnoNor.Trading.Components.WPF.Properties;
using MelnoNor.Trading.Security;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Serialization;
using MelnoNor.Trading.Components.Trade;
using MelnoNor.Trading.DealingRates;
using MelnoNor.Trading.Components.Actions;
using MelnoNor.Trading.Extensions;
using MelnoNor.Trading.Components.Common.Actions;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    public partial class DealingRateControlWin : TradingUserControl, IOrderTriggerMode
    {
        #region Fields

        /// <summary>
        /// Stays null when InitializeChildControls returns early, either because Constants is
        /// missing or in design mode; only CanShowMenuBar checks it for null.
        /// </summary>
        private DealingRateControl dealingRateControl;
        private DealingRateCaptionController dealingRateHighlighter;
        /// <summary>
        /// Last value given to Account; AddDealingRateSymbol copies it onto new cells and
        /// PopulateAccounts selects it in the combo.
        /// </summary>
        private IAccount account;
        /// <summary>
        /// Holds one caption-refresh closure per order trigger mode item, added by
        /// InitializeOrderTriggerMode and replayed on every Localize call.
        /// </summary>
        private readonly System.Collections.ObjectModel.Collection<Action> localizationactions = new System.Collections.ObjectModel.Collection<Action>();

        #endregion

        #region Contructor

        /// <summary>
        /// InitializeComponent must run first, because InitializeChildControls sets properties on
        /// host and on the bar items that it creates.
        /// </summary>
        public DealingRateControlWin(DealingRateControlMode controlMode, Form form)
        {
            InitializeComponent();

            this.InitializeChildControls(controlMode, form);
        }

        #endregion

        #region Properties

        public DealingRateControl DealingRateControl
        {
            get { return dealingRateControl; }
        }
        public Form OwnerWindow
        {
            get { return DealingRateControl.OwnerWindow; }
            set { DealingRateControl.OwnerWindow = value; }
        }
        public MelnoNor.Trading.Components.Trade.ChangeNotifier<MelnoNor.Trading.Trade.IAccount> AccountChangeNotifier { get; set; }
        public DealingRateBindingDataContext BindingDataContext
        {
            get { return DealingRateControl.BindingDataContext; }
        }
        public DealingRateControlMode ControlContainerMode
        {
            get { return this.DealingRateControl.ControlContainerMode; }
        }
        public DealingRatesCellStyleLevel EnabledCellStyleLevel
        {
            get { return this.DealingRateControl.EnabledCellStyleLevel; }
        }
        /// <summary>
        /// Returns false whenever the child control is missing or not in PanelMode, whatever the
        /// base setting says.
        /// </summary>
        protected override bool MenuBarVisible
        {
            get
            {
                if (this.CanShowMenuBar())
                    return base.MenuBarVisible;
                return false;
            }
        }
        public override TradingComponent ComponentType
        {
            get { return TradingComponent.DealingRateControlWin; }
        }
        public DealingRateSerializationInfo DealingRateSerializedInfo
        {
            get { return this.serializedInfo as DealingRateSerializationInfo; }
        }
        /// <summary>
        /// Without a notifier the value goes straight to every current cell. With one, cells change
        /// only when the notifier raises Changed, which is handled once Initialize has subscribed.
        /// </summary>
        public IAccount Account
        {
            get { return this.account; }
            set
            {
                this.account = value;
                if (this.AccountChangeNotifier == null)
                {
                    this.SetAccount(this.account);
                    return;
                }

                this.AccountChangeNotifier.Set(this.account);
            }
        }
        /// <summary>
        /// Maps the accounts editor's visibility to and from a bool through the ToBoolean and
        /// ToVisibility extensions.
        /// </summary>
        public bool ShowAccounts
        {
            get { return this.beiAccounts.Visibility.ToBoolean(); }
            set { this.beiAccounts.Visibility = value.ToVisibility(); }
        }

        #endregion

        #region Methods

        #region Override Methods

        /// <summary>
        /// The closures refresh the dynamically created order trigger mode items, which the fixed
        /// caption assignments above do not cover.
        /// </summary>
        public override void Localize()
        {
            this.bbiManageDealingRateSymbols.Caption = this.GetString(LocalizationId.ManageSymbols);
            this.bbiSetPlaceOrderMode.Caption = this.GetString(LocalizationId.OrderPlacementMode);
            foreach (Action action in this.localizationactions)
            {
                action();
            }

            this.DealingRateControl.Localize();
            base.Localize();
        }

        /// <summary>
        /// SetDealingRateItemSource runs before Initialize, and OwnerWindow is assigned through the
        /// property, which forwards to the child control, so the control must be constructed before
        /// that line.
        /// </summary>
        private void InitializeChildControls(DealingRateControlMode controlMode, Form form)
        {
            if (this.Constants == null || this.Constants.DesignMode)
                return;

            this.dealingRateControl = new DealingRateControl(controlMode);
            this.DealingRateControl.SetDealingRateItemSource();
            this.OwnerWindow = form;
            this.dealingRateControl.Initialize();

            //IDisposable
            this.dealingRateHighlighter = new DealingRateCaptionController(this);

            this.host.Dock = DockStyle.Fill;
            this.host.Child = this.dealingRateControl;

            // These tags let OnBarItemClicked pick the action from the tag's type rather than from
            // the identity of each item.
            this.bbiCellStyle1.Tag = DealingRateCellStyle.Simple;
            this.bbiCellStyle2.Tag = DealingRateCellStyle.Colored;
            this.bbiCellStyle3.Tag = DealingRateCellStyle.ColoredWithValue;
            this.bbiCellStyle4.Tag = DealingRateCellStyle.ColoredWithValueAndProfitLoss;
            this.bbiCellStyle5.Tag = DealingRateCellStyle.ColoredWithBuySellButton;

            this.bbiCellStyleLevel1.Tag = DealingRatesCellStyleLevel.Style1;
            this.bbiCellStyleLevel2.Tag = DealingRatesCellStyleLevel.Style2;
            this.bbiCellStyleLevel3.Tag = DealingRatesCellStyleLevel.Style3;

            this.bbiSymbolGroupByItemType.Tag = SymbolGroupingMode.GroupByItemType;
            this.bbiSymbolClearGrouping.Tag = SymbolGroupingMode.None;

            // In a non-tradable application the order placement submenu stays hidden.
            if (!this.Constants.IsTradableApplication)
            {
                this.bbiSetPlaceOrderMode.Visibility = BarItemVisibility.Never;
            }
        }
        /// <summary>
        /// Exceptions raised during cleanup are reported through HandleError rather than thrown,
        /// and the finally block still disposes components and the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.AccountChangeNotifier != null)
                    this.AccountChangeNotifier.Changed -= this.AccountChangeNotifier_Changed;

                if (this.binder != null)
                {
                    this.binder.Dispose();
                }

                this.dealingRateControl.ClearSymbols();

                this.dealingRateHighlighter.Dispose();
            }
            catch (Exception ex)
            {
                this.HandleError(ex.Message, ex);
            }
            finally
            {
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }

                base.Dispose(disposing);
            }
        }
        /// <summary>
        /// Order trigger mode items are created only while IsInitialized is false, so repeated
        /// calls do not duplicate them; the child control's Initialize runs on every call, in
        /// addition to its call in InitializeChildControls.
        /// </summary>
        public override void Initialize()
        {
            if (!this.IsInitialized)
            {
                this.InitializeOrderTriggerMode();
            }

            this.dealingRateControl.Initialize();

            base.Initialize();

            this.ApplySkin();

            // The handler is detached before it is attached, so repeat calls keep a single
            // subscription to the notifier.
            if (this.AccountChangeNotifier != null)
            {
                this.AccountChangeNotifier.Changed -= this.AccountChangeNotifier_Changed;
                this.AccountChangeNotifier.Changed += this.AccountChangeNotifier_Changed;
            }
        }
        void AccountChangeNotifier_Changed(object sender, EventArgs<IAccount> e)
        {
            this.SetAccount(e.Data);
        }
        /// <summary>
        /// The manage-symbols button is matched by identity first. Every other item is matched by
        /// the type of its Tag. For example, clicking "Style 3" carries ColoredWithValue and calls
        /// SetDealingRateCellStyle with that value. Items with no recognised tag, such as the order
        /// trigger mode items, fall through to the base handler.
        /// </summary>
        protected override void OnBarItemClicked(CancellableItemClickEventArgs e)
        {
            if (e.Item == this.bbiManageDealingRateSymbols)
            {
                this.OnManageSymbols(EventArgs.Empty);
            }
            else if (e.Item.Tag is DealingRateCellStyle)
            {
                this.dealingRateControl.SetDealingRateCellStyle((DealingRateCellStyle)e.Item.Tag);
            }
            else if (e.Item.Tag is DealingRatesCellStyleLevel)
            {
                this.dealingRateControl.SetCellStyleLevelToDealingRateControl((DealingRatesCellStyleLevel)e.Item.Tag);
            }
            else if (e.Item.Tag is SymbolGroupingMode)
            {
                this.dealingRateControl.SortSymbolsBasedOnGrouping((SymbolGroupingMode)e.Item.Tag);
            }
            else
                base.OnBarItemClicked(e);
        }

        #endregion

        #region Public Methods

        public event EventHandler ManageSymbols;
        
        #endregion

        #region Protected Methods

        /// <summary>
        /// With no subscribers this does nothing. A handler's exception is passed to HandleError
        /// and not rethrown to the menu click.
        /// </summary>
        protected virtual void OnManageSymbols(EventArgs e)
        {
            try
            {
                if (this.ManageSymbols != null)
                {
                    this.ManageSymbols(this, e);
                }
            }
            catch (Exception ex)
            {
                this.HandleError("OnManageSymbols :", ex);
            }
        }
        public bool ContainsSymbol(ISymbol symbol)
        {
            return this.dealingRateControl.ContainsSymbol(symbol);
        }
        /// <summary>
        /// The new cell gets the current account so that it matches cells set earlier. This may
        /// assign null, unlike SetAccount, which skips null.
        /// </summary>
        public DealingRateCellViewModel AddDealingRateSymbol(ISymbol symbol)
        {
            DealingRateCellViewModel viewModel = this.dealingRateControl.AddDealingRateSymbol(symbol);
            viewModel.Account = this.Account;
            return viewModel;
        }
        public void RemoveDealingRateSymbol(ISymbol symbol)
        {
            this.dealingRateControl.RemoveDealingRateSymbol(symbol);
        }
        public ISymbol[] GetCurrentSymbols()
        {
            return this.dealingRateControl.GetCurrentSymbols();
        }
        public void ClearSymbols()
        {
            this.dealingRateControl.ClearSymbols();
        }
        protected override ComponentSerializationInfo CreateSerializationInfo()
        {
            return new DealingRateSerializationInfo();
        }
        /// <summary>
        /// Builds a fresh info object through CreateSerializationInfo rather than reading
        /// serializedInfo. It holds one group entry per group, in the order the binding context
        /// returns them, plus the current cell style.
        /// </summary>
        public override ComponentSerializationInfo GetSerializationData()
        {
            DealingRateSerializationInfo serializedInfo = this.CreateSerializationInfo() as DealingRateSerializationInfo;

            System.Collections.Generic.List<DealingRateGroupSerializationInfo> serializedGroupInfoList = new System.Collections.Generic.List<DealingRateGroupSerializationInfo>();
            foreach (DealingRateGroup group in this.dealingRateControl.BindingDataContext.GetDealingRateGroupCollection())
            {
                DealingRateGroupSerializationInfo serializedGroupInfo = new DealingRateGroupSerializationInfo(group);
                serializedGroupInfoList.Add(serializedGroupInfo);
            }
            serializedInfo.DealingRateGroupsInfoCollections = serializedGroupInfoList.ToArray();
            serializedInfo.DealingRateCellStyleInfo = this.dealingRateControl.BindingDataContext.CellStyle;

            return serializedInfo;
        }
        
        public void AddDealingRateGroup(DealingRateGroup dealingRateGroup)
        {
            this.dealingRateControl.AddDealingRateGroup(dealingRateGroup);
        }
        public DealingRateGroup[] GetCurrentDealingRateGroups()
        {
            return this.dealingRateControl.GetCurrentDealingRateGroups();
        }
		public void UpdateDealingRateSymbolSession(ISymbol symbol)
        {
            this.dealingRateControl.UpdateDealingRateSymbolSession(symbol);
        }
        /// <summary>
        /// Hides all five submenus. The manage-symbols button and the accounts editor are left as
        /// they are.
        /// </summary>
        public void HideTickerUnRelatedButtons()
        {
            this.bbiCellStyleLevel.Visibility = BarItemVisibility.Never;
            this.bbiScrollMode.Visibility = BarItemVisibility.Never;
            this.bbiSetCellStyle.Visibility = BarItemVisibility.Never;
            this.bbiSetPlaceOrderMode.Visibility = BarItemVisibility.Never;
            this.bbiManageGroups.Visibility = BarItemVisibility.Never;
        }
        /// <summary>
        /// Moves the menu bar to another dock edge; the host keeps filling the remaining space.
        /// </summary>
        public void SetMenuBarDockStyle(BarDockStyle style)
        {
            this.menuBar.DockStyle = style;
        }

        #endregion

        #endregion

        #region HotFixes

        public IDisclaimerService DisclaimerService
        {
            get { return this.DealingRateControl.DisclaimerService; }
            set { this.DealingRateControl.DisclaimerService = value; }
        }
        /// <summary>
        /// The getter returns None whatever was last set. The setter forwards the mode to the child
        /// control's SetPlaceOrderTriggerMode.
        /// </summary>
        public OrderTriggerMode OrderTriggerMode
        {
            get
            {
                return OrderTriggerMode.None;
            }
            set
            {
                this.DealingRateControl.SetPlaceOrderTriggerMode(value);
            }
        }
        /// <summary>
        /// Both flags are read from the child control's Property object, so they need the child
        /// control to exist.
        /// </summary>
        public bool IsElligibleToSerialize
        {
            get { return this.dealingRateControl.Property.IsElligibleToSerialize; }
        }
        public bool CanPopulateSymbolsFromTemplate
        {
            get { return this.dealingRateControl.Property.CanPopulateSymbolsFromTemplate; }
        }

        /// <summary>
        /// Adds one item per OrderTriggerMode value. Each item and its localizationId are locals of
        /// the loop body, so each closure in localizationactions updates its own item's caption.
        /// The command gets the mode as CommandParameter.
        /// </summary>
        private void InitializeOrderTriggerMode()
        {
            foreach (OrderTriggerMode mode in EnumHelper.GetValues<OrderTriggerMode>())
            {
                LocalizationId localizationId = mode.ToLocalization();
                var item = this.CreateBarButtonItem(this.GetString(localizationId));
                item.Glyph = this.GetOrderPlaceModeImage(mode);
                item.Command = new ChangeOrderTriggerModeCommand(this);
                item.CommandParameter = mode;
                this.localizationactions.Add(() => item.Caption = this.GetString(localizationId));
                this.bbiSetPlaceOrderMode.AddItem(item);
            }
        }
        /// <summary>
        /// Modes without a case return null, which leaves the item without a glyph.
        /// </summary>
        private System.Drawing.Image GetOrderPlaceModeImage(OrderTriggerMode orderTriggerMode)
        {
            switch (orderTriggerMode)
            {
                case OrderTriggerMode.None:
                    return Resources.OrderPlaceMode_None_16;
                case OrderTriggerMode.Single:
                    return Resources.OrderPlaceMode_Single_16;
                case OrderTriggerMode.Double:
                    return Resources.OrderPlaceMode_Double_16;
                case OrderTriggerMode.Traditional:
                    return Resources.OrderPlaceMode_Traditioanal_16;
                default:
                    return null;
            }
        }
        /// <summary>
        /// A null account is ignored, so the cells keep their previous account. Otherwise every
        /// current cell view model gets the same account.
        /// </summary>
        private void SetAccount(IAccount account)
        {
            if (account == null)
                return;

            var cellViewModels = this.dealingRateControl.GetCurrentCellViewModels();
            foreach (var symbol in cellViewModels)
            {
                symbol.Account = account;
            }
        }

        #endregion

        #region Menu stuffs

        /// <summary>
        /// The null check covers queries of MenuBarVisible that come before the child control
        /// exists or when it was never built.
        /// </summary>
        private bool CanShowMenuBar()
        {
            return this.dealingRateControl != null && this.ControlContainerMode == DealingRateControlMode.PanelMode;
        }

        #endregion

        /// <summary>
        /// The handler is detached while the list is refilled and the selection is set, so
        /// assigning EditValue does not feed back into Account. A null or empty array leaves the
        /// list empty, and the current Account is selected even if it is not in the list.
        /// </summary>
        public virtual void PopulateAccounts(MelnoNor.Trading.Trade.IAccount[] accounts)
        {
            this.riAccounts.Items.Clear();

            this.beiAccounts.EditValueChanged -= this.beiAccounts_EditValueChanged;
            if (accounts != null && accounts.Length > 0)
            {
                this.riAccounts.Items.AddRange(accounts);
            }

            this.beiAccounts.EditValue = this.Account;
            this.beiAccounts.EditValueChanged += this.beiAccounts_EditValueChanged;
        }

        /// <summary>
        /// A value that is not an IAccount becomes null through "as", and Account then stores null.
        /// </summary>
        private void beiAccounts_EditValueChanged(object sender, EventArgs e)
        {
            this.Account = this.beiAccounts.EditValue as IAccount;
        }
    }
}
