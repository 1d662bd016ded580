/*
 * Opens the platform's WPF component windows and ties each one to the server feeds and to one
 * shared order placer. Each Open* method builds a ComponentForm through NewForm, which stores it
 * in the opening field. It then wires the component to feeds, commands and services and passes it
 * to Show, which adds it to the locked forms list and clears opening. If anything throws before
 * Show, the catching Open disposes the stored form. Events on server threads reach the windows
 * through ShowStatus, which sends text to every open window and to Status, or through form.Post.
 * GetLayout and Restore save and reopen the in-layout windows, keeping the items that failed to
 * open.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MelnoNor.Trading.BinaryOptions;
using MelnoNor.Trading.Binders;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Components.Common;
using MelnoNor.Trading.Components.Templates;
using MelnoNor.Trading.Components.Trade;
using MelnoNor.Trading.Components.WPF.BinaryOption;
using MelnoNor.Trading.Components.WPF.Chart;
using MelnoNor.Trading.Components.WPF.Commands;
using MelnoNor.Trading.Components.WPF.DealingRates;
using MelnoNor.Trading.Components.WPF.OrderTemplates;
using MelnoNor.Trading.Components.WPF.OrderTemplates.Services;
using MelnoNor.Trading.Components.WPF.PriceTicker;
using MelnoNor.Trading.Components.WPF.SkinSupport;
using MelnoNor.Trading.Components.WPF.ViewModels;
using MelnoNor.Trading.Connection;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Localization;
using MelnoNor.Trading.Platform.Controls;
using MelnoNor.Trading.Security;
using MelnoNor.Trading.Serialization;
using MelnoNor.Trading.Settings;
using MelnoNor.Trading.Templates;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Platform.Components
{
    /// <summary>
    /// The platform's WPF components (MelnoNor.Trading.Components.WPF), each opened in its own window
    /// from the main form's menu or from the layout, and fed by the trading server: dealing rates,
    /// price ticker, binary options and order templates. WPF needs Windows: a component that can't be
    /// loaded is reported and the program goes on. The methods that touch the components' types are
    /// apart from <see cref="Open"/>, so that it catches their load errors.
    /// </summary>
    public class TradingComponents
    {
        /// <summary>
        /// Parent of every shown window and of the load-error message box.
        /// </summary>
        private readonly Form owner;
        /// <summary>
        /// Guarded by its own lock: Show adds to it, FormClosed removes from it on the UI thread,
        /// and ShowStatus copies it on server threads.
        /// </summary>
        private readonly List<ComponentForm> forms = new List<ComponentForm>();
        /// <summary>
        /// A single notifier handed to every dealing-rate window. Its current Value is the first
        /// choice for a new window's account.
        /// </summary>
        private readonly ChangeNotifier<IAccount> accountNotifier = new ChangeNotifier<IAccount>();
        /// <summary>
        /// Layout items that Restore could not open. GetLayout puts them at the front of its
        /// result, so a later save does not lose them.
        /// </summary>
        private readonly List<LayoutItem> notOpened = new List<LayoutItem>();
        /// <summary>
        /// The form made by NewForm that Show has not yet registered. The two Open methods dispose
        /// it when building fails, so it is either null or holds one pending window.
        /// </summary>
        private ComponentForm opening;

        /// <summary>
        /// Both handlers below call ShowStatus from the threads that raise the placer's and the
        /// feed's events.
        /// </summary>
        public TradingComponents(Form owner, TradingServerFeeds feeds)
        {
            this.owner = owner;
            Feeds = feeds;
            Placer = new ServerOrderPlacer(feeds.Connection);
            Placer.Answered += (s, e) => ShowStatus(e.ToString());
            // The placeholders index the fields after the first two. So {0} is Fields[2], {3} is
            // Fields[5], {4} is Fields[6], {8} is Fields[10], {9} is Fields[11] and {10} is
            // Fields[12]. A settlement with fewer than 13 fields makes string.Format throw.
            feeds.BinaryOptionSettled += (s, e) => ShowStatus(string.Format("{4} {3} option {0}: {8} at {9}, paid {10}", e.Fields.Skip(2).ToArray()));
        }

        public TradingServerFeeds Feeds { get; }

        public ServerOrderPlacer Placer { get; }

        /// <summary>
        /// Read only when a dealing-rate window is created, so a replacement affects later windows
        /// only.
        /// </summary>
        public IDisclaimerService DisclaimerService { get; set; } = new DisclaimerService();

        /// <summary>The folder of the saved order templates.</summary>
        public string TemplatesFolder { get; set; } = Path.Combine(Path.GetDirectoryName(Layout.UserLayoutPath), "Templates");

        /// <summary>The windows open, in the order they were opened.</summary>
        public IList<ComponentForm> Forms { get { return forms.AsReadOnly(); } }

        /// <summary>Raised with each load error of a component, and each answer to an order.</summary>
        public event EventHandler<EventArgs<string>> Status;

        /// <summary>Shows the text in each window; called on the threads of the server's answers and pushes.</summary>
        private void ShowStatus(string text)
        {
            // Copying under the lock lets windows close while the loop runs, and keeps
            // form.ShowStatus from being called while the lock is held.
            ComponentForm[] open;
            lock (forms) { open = forms.ToArray(); }
            foreach (var form in open) { form.ShowStatus(text); }
            // Status is raised on the same background thread, after the windows have been updated.
            Status?.Invoke(this, new EventArgs<string>(text));
        }

        /// <summary>
        /// Gives window captions and the names used in load errors. A component with no entry here
        /// falls back to its enum name.
        /// </summary>
        public static string Caption(TradingComponent component)
        {
            switch (component)
            {
                case TradingComponent.DealingRateControlWin: return "Dealing rates";
                case TradingComponent.Ticker: return "Price ticker";
                case TradingComponent.BinaryOptionsSimple: return "Binary options";
                case TradingComponent.OrderTemplates: return "Order templates";
                default: return component.ToString();
            }
        }

        /// <summary>
        /// Opens the component in a new window, restored from the saved info if any; false when it
        /// can't be loaded, the error then shown in a message box (showError) and the status.
        /// </summary>
        public bool Open(TradingComponent component, ComponentSerializationInfo info, bool showError)
        {
            try
            {
                // A load failure of a component's assembly surfaces when OpenComponent or the
                // method it calls is compiled. That happens inside this try, so the failure lands
                // in the catch below.
                OpenComponent(component, info);
                return true;
            }
            catch (Exception ex)
            {
                // Disposes the window NewForm created for the failed component, so no unshown form
                // is left behind.
                opening?.Dispose();
                opening = null;
                // The arguments are out of order on purpose: {2} is the innermost exception's type
                // name and {1} its message. An example result is "Price ticker could not be opened
                // (...): FileNotFoundException: <message>".
                string text = string.Format("{0} could not be opened (the WPF components need Windows): {2}: {1}",
                    Caption(component), ex.GetBaseException().Message, ex.GetBaseException().GetType().Name);
                Status?.Invoke(this, new EventArgs<string>(text));
                // Restore passes false, so a layout with several broken components does not stop
                // on one dialog per item.
                if (showError) { MessageBox.Show(owner, text, ApplicationConfiguration.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error); }
                return false;
            }
        }

        /// <summary>
        /// NoInlining keeps the JIT from folding this method, and the component types it reaches,
        /// into Open, which would move the load error outside Open's try.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenComponent(TradingComponent component, ComponentSerializationInfo info)
        {
            switch (component)
            {
                case TradingComponent.DealingRateControlWin: OpenDealingRates(info); break;
                case TradingComponent.Ticker: OpenTicker(info); break;
                case TradingComponent.BinaryOptionsSimple: OpenBinaryOptions(); break;
                case TradingComponent.OrderTemplates: OpenOrderTemplates(); break;
                // An unknown component throws here, and Open reports it like any load error.
                default: throw new NotSupportedException(component.ToString());
            }
        }

        /// <summary>The windows of the layout and the saved info of their components; those of the restored layout that could not be opened stay in it.</summary>
        public LayoutItem[] GetLayout()
        {
            // Starts from the failed restored items, so they are saved unchanged and ahead of the
            // open windows.
            var items = new List<LayoutItem>(notOpened);
            // Windows created with inLayout false, such as detached cells and order tickets, are
            // left out. So are forms whose component was never set.
            foreach (var form in forms.Where(f => f.InLayout && f.Component != null))
            {
                // A component whose data can't be read is reported and skipped; the rest are still
                // saved.
                try { items.Add(new LayoutItem(form.Component.ComponentType, form.Component.GetSerializationData())); }
                catch (Exception ex) { ShowStatus(form.Text + " not saved: " + ex.Message); }
            }
            return items.ToArray();
        }

        /// <summary>Opens the components of a layout; those that can't be loaded are reported in the status.</summary>
        public void Restore(IEnumerable<LayoutItem> items)
        {
            // Opens each item without a message box. Every item whose Open returns false is kept
            // in notOpened.
            foreach (var item in items.Where(i => !Open(i.Component, i.Info, false))) { notOpened.Add(item); }
        }

        /// <summary>
        /// Stores the form in opening so that a failure before Show can dispose it.
        /// </summary>
        private ComponentForm NewForm(string caption, Size size, bool inLayout)
        {
            opening = new ComponentForm(caption, size, inLayout);
            return opening;
        }

        /// <summary>Registers the window of a component that has been made and shows it.</summary>
        private void Show(ComponentForm form, TradingUserControl component)
        {
            // CreateDealingRates has already set the component, so only the other components are
            // set here.
            if (form.Component == null) { form.SetComponent(component); }
            lock (forms) { forms.Add(form); }
            // The window removes itself from the list under the same lock when it closes.
            form.FormClosed += (s, e) => { lock (forms) { forms.Remove(form); } };
            // From here on the form is registered, so a later failure no longer disposes it.
            opening = null;
            form.Show(owner);
        }

        /// <summary>Runs the handler on the window's thread whenever a symbol enters another session, while the window is open.</summary>
        private void FollowSessions(ComponentForm form, Action<ISymbol> update)
        {
            // SessionChanged arrives on a server thread, so the update is posted to the window's
            // thread.
            EventHandler<EventArgs<ISymbol>> handler = (s, e) => form.Post(() => update(e.Data));
            Feeds.SessionChanged += handler;
            // Unsubscribing on close stops the feed from keeping the closed window alive and
            // updating it.
            form.FormClosed += (s, e) => Feeds.SessionChanged -= handler;
        }

        private ISymbol[] SavedSymbols(IEnumerable<string> itemCodes)
        {
            // Unknown codes are dropped. Null codes give null.
            var saved = itemCodes?.Select(c => (ISymbol)Feeds.Connection.FindSymbol(c)).Where(s => s != null).ToArray();
            // Falls back to every symbol of the connection when nothing was saved or no saved code
            // is known. For example, a layout listing only codes the server lacks opens with all
            // symbols.
            return saved != null && saved.Length > 0 ? saved : Feeds.Connection.Symbols.Cast<ISymbol>().ToArray();
        }

        #region Dealing rates

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenDealingRates(ComponentSerializationInfo info)
        {
            // Info of another type, or none, leaves saved null and the window opens with defaults.
            var saved = info as DealingRateSerializationInfo;
            var form = NewForm(Caption(TradingComponent.DealingRateControlWin), new Size(760, 420), true);
            var win = CreateDealingRates(form, DealingRateControlMode.PanelMode, new DealingRateOrderCommand(Placer), saved);
            // Flattens the saved groups into one list of cells, treating a null group list or a
            // null symbol list as empty.
            var cells = (saved?.DealingRateGroupsInfoCollections ?? new DealingRateGroupSerializationInfo[0])
                .SelectMany(g => g.DealingRateSymbolsInfo ?? new DealingRateSymbolSerializationInfo[0]).ToList();
            foreach (ISymbol symbol in SavedSymbols(cells.Select(c => c.ItemCode)))
            {
                var cell = win.AddDealingRateSymbol(symbol);
                // If a code was saved twice, the first entry wins. When the fallback gave all
                // symbols, no entry matches, and the cell keeps its defaults.
                var cellInfo = cells.FirstOrDefault(c => c.ItemCode == symbol.ItemCode);
                if (cellInfo == null) { continue; }
                // The saved quantity is the index of the lots chosen.
                cell.CurrentCellStyleLevel = cellInfo.CellStyleLevel;
                cell.SlideValue = cellInfo.SliderValue;
                cell.LotsIndex = cellInfo.Quantity;
            }
            // The saved cell style is applied after the cells exist.
            if (saved != null) { win.DealingRateControl.SetDealingRateCellStyle(saved.DealingRateCellStyleInfo); }
            // Runs through Open(Action), so a failure to open the detached window goes to the
            // status rather than out of the WPF event.
            win.DealingRateControl.OnDetachDealingRateCell += (s, e) => Open(() => OpenDetachedCell(e));
            win.ManageSymbols += (s, e) =>
            {
                var chosen = SymbolsDialog.Choose(form, Feeds.Connection.Symbols, win.GetCurrentSymbols());
                // A null result means the dialog was cancelled and the symbols stay as they are.
                if (chosen == null) { return; }
                // Symbols no longer chosen are removed first; then only the chosen symbols not
                // already shown are added.
                foreach (var symbol in win.GetCurrentSymbols().Except(chosen)) { win.RemoveDealingRateSymbol(symbol); }
                foreach (var symbol in chosen.Where(x => !win.ContainsSymbol(x))) { win.AddDealingRateSymbol(symbol); }
            };
            Show(form, win);
        }

        /// <summary>Runs an action that opens a window from a component, showing why it failed.</summary>
        private void Open(Action open)
        {
            // Unlike the public Open, this shows no message box and returns no result.
            try { open(); }
            catch (Exception ex)
            {
                // Disposes any form that NewForm made for the failed window.
                opening?.Dispose();
                opening = null;
                ShowStatus(ex.Message);
            }
        }

        /// <summary>A dealing-rate control joined to the platform: orders, depth and chart, disclaimer, accounts, trigger mode, skin and sessions.</summary>
        private DealingRateControlWin CreateDealingRates(ComponentForm form, DealingRateControlMode mode, Commands.ICommand placeOrder, ComponentSerializationInfo info)
        {
            // Every dealing-rate window, whether panel, detached cell or order ticket, is built
            // through this method with its own form and order command.
            var win = new DealingRateControlWin(mode, form);
            // In its dock panel from the start: the panel's caption counts the symbols.
            form.SetComponent(win);
            // One factory object serves both market depth and the bid/ask chart.
            var factories = new ComponentFactories(Feeds);
            var control = win.DealingRateControl;
            control.PlaceOrderCommand = placeOrder;
            // If the command parameter is not a TradeCommandParameter, the cell is null and
            // OpenOrderTicket does nothing.
            control.TraditionalPlaceOrder = new ActionCommand(p => Open(() => OpenOrderTicket((p as MelnoNor.Trading.Components.WPF.DealingRates.Commands.TradeCommandParameter)?.CellViewModel)));
            control.MarketDepthFactory = factories;
            control.BidAskChartFactory = factories;
            win.DisclaimerService = DisclaimerService;
            win.AccountChangeNotifier = accountNotifier;
            // Saved settings are applied before Initialize and Localize, in that order.
            if (info != null) { win.SetSerializationData(info); }
            win.Initialize();
            win.Localize();
            win.PopulateAccounts(Feeds.Accounts);
            // Uses the account last shared through the notifier, otherwise the first account, or
            // null when there are no accounts.
            win.Account = accountNotifier.Value ?? Feeds.Accounts.FirstOrDefault();
            win.OrderTriggerMode = ApplicationConstantsBase.Current.PlaceOrderTriggerMode;
            SkinSupportManager.Register(control);
            // Registered with the skin manager for as long as the window is open.
            form.FormClosed += (s, e) => SkinSupportManager.UnRegister(control);
            FollowSessions(form, win.UpdateDealingRateSymbolSession);
            return win;
        }

        /// <summary>A cell dragged out of the panel: its own window in window mode, as the cell was.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenDetachedCell(DetachDealingRateCellEventArgs e)
        {
            // A code the connection doesn't know opens nothing.
            var symbol = Feeds.Connection.FindSymbol(e.ItemCode);
            if (symbol == null) { return; }
            // false keeps detached cells out of the saved layout.
            var form = NewForm(symbol.ItemCode, new Size(280, 200), false);
            // Built in window mode with no saved info; the dragged cell's state is copied onto it
            // below.
            var win = CreateDealingRates(form, DealingRateControlMode.WindowMode, new DealingRateOrderCommand(Placer), null);
            win.DealingRateControl.SetDealingRateCellStyle(e.CellStyle);
            var cell = win.AddDealingRateSymbol(symbol);
            cell.CurrentCellStyleLevel = e.CurrentCellStyleLevel;
            cell.LotsIndex = e.LotsValue;
            cell.SlideValue = e.SliderValue;
            // Copies the place-order mode the dragged cell had.
            cell.SetPlaceOrderModeWithoutDisclaimer(e.PlaceOrderMode);
            form.StartPosition = FormStartPosition.Manual;
            // The dropped window location is truncated to whole pixels and used as the form's
            // position.
            form.Location = new Point((int)e.WindowLocation.X, (int)e.WindowLocation.Y);
            Show(form, win);
        }

        /// <summary>The traditional way to trade: a click on a price opens the symbol's order ticket, where the order is placed.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenOrderTicket(DealingRateCellViewModel from)
        {
            // A null cell, such as one from a parameter of another type, opens nothing.
            if (from == null) { return; }
            var form = NewForm(from.ItemCode + " order", new Size(300, 260), false);
            // The command reads cell through the lambda when it runs, so it uses this ticket's own
            // cell, which is assigned two lines below.
            DealingRateCellViewModel cell = null;
            var win = CreateDealingRates(form, DealingRateControlMode.OrderTicketAdvanceMode, new DealingRateOrderCommand(Placer, () => cell), null);
            cell = win.AddDealingRateSymbol(from.Symbol);
            // The ticket starts with the clicked cell's account and lots.
            cell.Account = from.Account;
            cell.LotsIndex = from.LotsIndex;
            Show(form, win);
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenTicker(ComponentSerializationInfo info)
        {
            // Any other info type gives null, and the ticker opens with all symbols and defaults.
            var saved = info as TickerSerializationInfo;
            var form = NewForm(Caption(TradingComponent.Ticker), new Size(760, 70), true);
            var win = new TickerControlWin();
            if (saved != null) { win.SetSerializationData(saved); }
            win.Initialize();
            win.Localize();
            // A null info or null symbol list becomes null codes, which SavedSymbols turns into
            // every symbol.
            foreach (ISymbol symbol in SavedSymbols(saved?.TickerSymbolsInfo?.Select(s => s.ItemCode))) { win.AddTickerSymbol(symbol); }
            // A font size of zero or less is ignored.
            if (saved != null && saved.SymbolFontSize > 0) { win.TickerControl.SetControlFontSize(saved.SymbolFontSize); }
            win.TickerControl.ManageSymbols += (s, e) =>
            {
                var chosen = SymbolsDialog.Choose(form, Feeds.Connection.Symbols, win.GetCurrentSymbols());
                if (chosen == null) { return; }
                foreach (var symbol in win.GetCurrentSymbols().Except(chosen)) { win.RemoveTickerSymbol(symbol); }
                // Adds only the chosen symbols the ticker does not already show.
                foreach (var symbol in chosen.Except(win.GetCurrentSymbols())) { win.AddTickerSymbol(symbol); }
            };
            FollowSessions(form, win.UpdateTickerSymbolSession);
            Show(form, win);
        }

        #region Binary options

        /// <summary>
        /// No saved info is used: the window is rebuilt from the contracts the feed holds when it
        /// opens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenBinaryOptions()
        {
            var form = NewForm(Caption(TradingComponent.BinaryOptionsSimple), new Size(760, 420), true);
            var win = new BinaryOptionControlWin();
            win.Initialize();
            var command = new PlaceBinaryOptionOrderCommand(Placer);
            // Each symbol with at least one contract gets exactly one cell, in first-seen order.
            var symbols = Feeds.Contracts.Select(c => c.BinaryOptionInstrument.Symbol).Distinct().ToList();
            foreach (ISymbol symbol in symbols)
            {
                var cell = new BinaryOptionCellViewModel(AppLocalizer.Default, new WindowService(), new MessageBoxService(), command);
                cell.AvailableAccounts = new ObservableCollection<IAccount>(Feeds.Accounts);
                cell.SymbolsWithContracts = new ObservableCollection<ISymbol>(symbols);
                // The first account, or null when there are none.
                cell.SelectedAccount = cell.AvailableAccounts.FirstOrDefault();
                // Changing a cell's symbol reloads its contracts and chart.
                cell.SymbolChangedCommand = new RelayCommand(() => SelectBinaryOptionSymbol(cell));
                cell.SelectedSymbol = symbol;
                // Called directly so that each new cell starts with its contracts and chart.
                SelectBinaryOptionSymbol(cell);
                win.AddCell(cell);
            }
            // New contracts are posted to the window's thread and added to every cell showing
            // their symbol. A new contract becomes current when the cell has none or its current
            // one is not Active.
            EventHandler<EventArgs<BinaryOptionContract>> opened = (s, e) => form.Post(() =>
            {
                foreach (var cell in win.GetBinaryOptionCells().Where(c => c.SelectedSymbol == e.Data.BinaryOptionInstrument.Symbol))
                {
                    cell.AddContract(e.Data);
                    if (cell.CurrentContract == null || cell.CurrentContract.Status != BinaryOptionContractStatus.Active) { cell.CurrentContract = e.Data; }
                }
            });
            // A closed contract is removed from each cell that lists it.
            EventHandler<EventArgs<BinaryOptionContract>> closed = (s, e) => form.Post(() =>
            {
                foreach (var cell in win.GetBinaryOptionCells().Where(c => c.AvailableContracts != null && c.AvailableContracts.Contains(e.Data)))
                {
                    cell.RemoveContract(e.Data);
                }
            });
            Feeds.ContractOpened += opened;
            Feeds.ContractClosed += closed;
            // Unhooking on close stops the feed from updating a closed window.
            form.FormClosed += (s, e) =>
            {
                Feeds.ContractOpened -= opened;
                Feeds.ContractClosed -= closed;
                // The cells' charts stop following their symbols' prices, and their timers, with the window.
                foreach (var cell in win.GetBinaryOptionCells()) { (cell.ChartVM?.Binder)?.Dispose(); cell.ChartVM?.Dispose(); }
            };
            Show(form, win);
        }

        /// <summary>The contracts and the chart of the cell's symbol.</summary>
        private void SelectBinaryOptionSymbol(BinaryOptionCellViewModel cell)
        {
            var symbol = cell.SelectedSymbol;
            // With no symbol chosen, the cell keeps its contracts and chart.
            if (symbol == null) { return; }
            // Sorted by expiry, so the current contract becomes the earliest to expire.
            cell.AvailableContracts = new ObservableCollection<BinaryOptionContract>(
                Feeds.Contracts.Where(c => c.BinaryOptionInstrument.Symbol == symbol).OrderBy(c => c.ExpiryTime));
            cell.CurrentContract = cell.AvailableContracts.FirstOrDefault();
            (cell.ChartVM?.Binder)?.Dispose();
            cell.ChartVM?.Dispose();
            // Uses the dispatcher of the calling thread, which is the UI thread when called from
            // OpenBinaryOptions or the cell's command.
            var chart = new DxBidAskChartViewModel(System.Windows.Threading.Dispatcher.CurrentDispatcher);
            chart.Binder = new SymbolTickBinder(symbol, chart);
            chart.Symbol = symbol.ItemCode;
            cell.ChartVM = chart;
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenOrderTemplates()
        {
            var form = NewForm(Caption(TradingComponent.OrderTemplates), new Size(760, 460), true);
            var accounts = Feeds.Accounts;
            var symbols = Feeds.Connection.Symbols;
            // One command object is passed as both of the list's command arguments.
            var command = new TemplateOrderCommand(Placer);
            var list = new OrderTemplateListViewModel(accounts, symbols, command, command, new ModifyTemplateItemService());
            var configurator = new TemplateOrdersConfigurator(new OrderTemplateQuantityCalculator(new TemplateQuantityCalcualationStrategyFactory()));
            var win = new OrderTemplateControlWin(new OrderTemplateViewModel(new OrderConfigureViewModel(accounts, symbols, list, configurator), list));
            win.Initialize();
            // Uses TemplatesFolder as it is when the window opens.
            var manager = new DataTemplatesManager(TemplatesFolder);
            var controller = new OrderTemplatesDataTemplatesController(manager, win);

            var menu = new MenuStrip();
            var templates = new ToolStripMenuItem("Templates");
            var load = new ToolStripMenuItem("Load");
            templates.DropDownItems.Add("Save as...", null, (s, e) =>
            {
                // A null name means the prompt was cancelled and nothing is saved.
                string name = SymbolsDialog.AskName(form, "Template name");
                if (name != null) { controller.SaveTemplate(name); form.ShowStatus("Template " + name + " saved"); }
            });
            templates.DropDownItems.Add(load);
            // The Load submenu is rebuilt each time the menu opens, so newly saved templates
            // appear, and it is disabled when there are none.
            templates.DropDownOpening += (s, e) =>
            {
                load.DropDownItems.Clear();
                foreach (string name in manager.GetTemplateNames(DataTemplateType.OrderTemplates))
                {
                    // Each item captures its own name from this loop.
                    load.DropDownItems.Add(name, null, (s2, e2) => LoadTemplate(win, manager, name));
                }
                load.Enabled = load.DropDownItems.Count > 0;
            };
            menu.Items.Add(templates);
            form.Controls.Add(menu);
            // Set as the form's main menu strip.
            form.MainMenuStrip = menu;
            Show(form, win);
        }

        /// <summary>
        /// A missing template, or a loaded object that is not an order template, leaves the window
        /// unchanged.
        /// </summary>
        private static void LoadTemplate(OrderTemplateControlWin win, DataTemplatesManager manager, string name)
        {
            var template = manager.Load(DataTemplateType.OrderTemplates, name) as OrderTemplatesDataTemplate;
            if (template != null) { win.LoadTemplate(template); }
        }
    }
}
