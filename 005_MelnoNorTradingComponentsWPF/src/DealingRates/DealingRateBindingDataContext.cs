/*
 * Keeps the dealing rate cells of a view in named groups and in one flat list of every cell, so
 * that views can bind to both. The group and name delegates decide where a new cell goes.
 * SetUngroupProperty puts all cells in one group and SetDefaultGroupByProperty groups them by
 * ItemType. AddDealingRateSymbols finds the first matching group or creates a new one, and the
 * remove methods undo this and then drop groups left empty. SortSymbolsBasedOnGrouping takes a
 * copy of the cells, clears everything and adds the cells back under the new rule. The groups
 * list, the name-to-group dictionary and the flat list must be changed together, so the add,
 * remove and clear methods here update all three.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Linq;
using MelnoNor.Trading;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.DealingRates;
using MelnoNor.Trading.Settings;
using MelnoNor.Trading.Chart;
using MelnoNor.Trading.Components.WPF.Chart;
using MelnoNor.Trading.Components.WPF.Depth;
using MelnoNor.Trading.Commands;
using MelnoNor.Trading.Security;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// DealingRateBindingDataContext is the driver class binding our controls to the Dealing Rate Symbol and DealingRate Group
    /// data collections.
    /// </summary>
    public class DealingRateBindingDataContext : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised as the property name when CellStyle changes, so it has to stay equal to the
        /// property's name or bindings to CellStyle will not refresh.
        /// </summary>
        const string CellStyleName = "CellStyle";

        /// <summary>
        /// Event fires if any symbols in the collection changes
        /// </summary>
        public event NotifyCollectionChangedEventHandler SymbolCollectionChanged
        {
            // Handlers are attached straight to the flat cell collection, so subscribers see its
            // Add, Remove and Reset notifications, with the collection as the sender.
            add
            {
                dealingRateSymbolCollection.CollectionChanged += value;
            }
            remove
            {
                dealingRateSymbolCollection.CollectionChanged -= value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Fields
        /// <summary>
        /// Index from group name to group, kept in step with DealingRateGroups. Dictionary.Add
        /// throws on a repeated name, so at most one group can exist for each name.
        /// </summary>
        private readonly Dictionary<string, DealingRateGroup> dealingRateGroupCollection;
        /// <summary>
        /// Every cell in every group. Duplicate checks, counts, style updates and chart lookups all
        /// read this list and not the groups.
        /// </summary>
        private readonly ObservableCollection<DealingRateCellViewModel> dealingRateSymbolCollection;
        private DealingRateCellStyle cellStyle;
        /// <summary>
        /// When null, new cells keep the style level they were created with and are not overridden.
        /// </summary>
        private DealingRatesCellStyleLevel? defaultCellStyleLevel;

        /// <summary>
        /// Decides whether a cell belongs in a given group. It is tried against the groups in list
        /// order, and the first group that matches wins.
        /// </summary>
        private Func<DealingRateCellViewModel, DealingRateGroup, bool> groupMatchPredicate;
        private Func<ISymbol, string> groupNameSelector;
        private IMarketDepthControlFactory marketDepthFactory;
        private IBidAskChartControlFactory bidAskChartFactory;
        private ICommand placeOrderCommand;
        private ICommand traditionalPlaceOrderCommand;
        private IDisclaimerService disclaimerService;
        private ObservableCollection<DealingRateGroup> dealingRateGroups;
        private DealingRateControlMode controlMode;
        #endregion

        private Func<DealingRateCellViewModel, DealingRateGroup, bool> GroupMatchPredicate
        {
            get { return groupMatchPredicate; }
            set { groupMatchPredicate = value; }
        }

        private Func<ISymbol, string> GroupNameSelector
        {
            get { return groupNameSelector; }
            set { groupNameSelector = value; }
        }

        /// <summary>
        /// Starts with empty collections and ungrouped mode, so the first cell added creates a
        /// single group whose name is the empty string.
        /// </summary>
        public DealingRateBindingDataContext(DealingRateControlMode mode)
        {
			ControlMode = mode;
            this.dealingRateSymbolCollection = new ObservableCollection<DealingRateCellViewModel>();
            this.DealingRateGroups = new ObservableCollection<DealingRateGroup>();

            this.dealingRateGroupCollection = new Dictionary<string, DealingRateGroup>();
            // Goes through the setter, so PropertyChanged is raised even during construction.
            this.CellStyle = ApplicationConstantsBase.Current.DefaultDealingRateCellStyle;

            this.SetUngroupProperty();
        }

        /// <summary>
        /// Configuration setting determines the maximum cell style level user can activate.
        /// </summary>
        public DealingRatesCellStyleLevel EnabledCellStyleLevel
        {
            get
            {
                // Read from configuration on every get. CreateCellProperty copies it into each new
                // cell's property object.
                return ApplicationConfiguration.EnabledDealingRatesCellStyleLevel;
            }
        }

        /// <summary>
        /// Default cell style level used when creating new Dealing Rate cell.
        /// If null, the maximum available cell style level will be used.
        /// </summary>
        public DealingRatesCellStyleLevel? DefaultCellStyleLevel
        {
            get { return defaultCellStyleLevel; }
            set { defaultCellStyleLevel = value; }
        }

        /// <summary>
        /// Contain all CellStyle Setting.
        /// </summary>
        public DealingRateCellStyle CellStyle
        {
            get
            {
                return cellStyle;
            }
            set
            {
                cellStyle = value;

                // Raised on every assignment, even when the same style is assigned again.
                this.OnPropertyChanged(CellStyleName);
            }
        }

        /// <summary>
        /// This factory and the command and service properties below are only copied into cells by
        /// CreateCellProperty. Setting them later has no effect on cells that already exist.
        /// </summary>
        public IMarketDepthControlFactory MarketDepthFactory
        {
            get
            {
                return marketDepthFactory;
            }
            set
            {
                marketDepthFactory = value;
            }
        }

        public IBidAskChartControlFactory BidAskChartFactory
        {
            get
            {
                return bidAskChartFactory;
            }
            set
            {
                bidAskChartFactory = value;
            }
        }

        public ICommand PlaceOrderCommand
        {
            get
            {
                return placeOrderCommand;
            }
            set
            {
                placeOrderCommand = value;
            }
        }

        public ICommand TraditionalPlaceOrderCommand
        {
            get
            {
                return traditionalPlaceOrderCommand;
            }
            set
            {
                traditionalPlaceOrderCommand = value;
            }
        }

        public IDisclaimerService DisclaimerService
        {
            get
            {
                return disclaimerService;
            }
            set
            {
                disclaimerService = value;
            }
        }

        /// <summary>
        /// The setter is private, so callers can change the contents of the collection but cannot
        /// replace the instance that views bind to.
        /// </summary>
        public ObservableCollection<DealingRateGroup> DealingRateGroups
        {
            get
            {
                return dealingRateGroups;
            }
            private set
            {
                dealingRateGroups = value;
            }
        }

        public DealingRateControlMode ControlMode
        {
            get
            {
                return controlMode;
            }
            private set
            {
                controlMode = value;
            }
        }

        /// <summary>
        /// Methods use when adding a new dealing rate symbols.
        /// </summary>
        public void SetDefaultGroupByProperty()
        {
            // A cell goes into the group whose name equals its ItemType, and a new group is named
            // after the symbol's ItemType. For example, a cell whose ItemType is "A" joins group
            // "A" if that group exists, and otherwise a new group "A" is created.
            this.SetGroupByBasedProperty(
            (s, g) => s.ItemType == g.GroupName
            , s => s.ItemType);
        }

        /// <summary>
        /// Methods use when adding a new dealing rate symbols.
        /// </summary>
        public void SetGroupByBasedProperty(Func<DealingRateCellViewModel, DealingRateGroup, bool> groupMatchPredicate, Func<ISymbol, string> groupNameSelector)
        {
            // Affects only cells added or removed from now on. Cells already placed stay where
            // they are until SortSymbolsBasedOnGrouping re-adds them.
            GroupMatchPredicate = groupMatchPredicate;
            GroupNameSelector = groupNameSelector;
        }

        /// <summary>
        /// Adds a dealing rate cell to the first matching group, or to a new group.
        /// </summary>  
        public void AddDealingRateSymbols(DealingRateCellViewModel dealingRateCellViewModel)
        {
            // Compares the cell itself against the flat list, so adding the same object twice does
            // nothing.
            if (Contains(dealingRateCellViewModel))
            {
                return;
            }

            bool foundGroup = false;
            foreach (var dealingRateGroup in this.DealingRateGroups)
            {
                 
                // In ungrouped mode the predicate always returns true, so every cell goes into the
                // first group in the list.
                if (GroupMatchPredicate(dealingRateCellViewModel, dealingRateGroup))
                {
                    dealingRateGroup.AddDealingRateSymbol(dealingRateCellViewModel);
                    this.AddDealingRateSymbolToCollection(dealingRateCellViewModel);
                    foundGroup = true;
                    break;
                }
            }

            if (!foundGroup)
            {
                // No group matched, which includes the case where there are no groups at all.
                // AddDealingRateGroup then registers the group's name and puts its cells into the
                // flat list.
                var newGroup = new DealingRateGroup();
                newGroup.GroupName = GroupNameSelector(dealingRateCellViewModel.Symbol);
                newGroup.AddDealingRateSymbol(dealingRateCellViewModel);
                this.AddDealingRateGroup(newGroup);
            }
        }
        /// <summary>
        /// Guards against duplicate entries in the flat list, because this is also called for each
        /// cell of a group that is being added.
        /// </summary>
        private void AddDealingRateSymbolToCollection(DealingRateCellViewModel dealingRateCellViewModel)
        {
            if (!Contains(dealingRateCellViewModel))
            {
                dealingRateSymbolCollection.Add(dealingRateCellViewModel);
            }
        }

        /// <summary>
        /// Copies every cell of a newly added group into the flat list. The check in the
        /// single-cell overload skips cells that are already there.
        /// </summary>
        private void AddDealingRateSymbolToCollection(DealingRateGroup dealingRateGroup)
        {
            foreach (var drs in dealingRateGroup.DealingRateSymbols)
            {
                this.AddDealingRateSymbolToCollection(drs);
            }
        }

        /// <summary>
        /// Get the current set of groups.
        /// </summary>
        /// <returns>new array of groups</returns>
        public DealingRateGroup[] GetDealingRateGroupCollection()
        {
            // Returns a copy of the groups, so the caller can loop over it while groups are being
            // added or removed.
            if (this.DealingRateGroups != null)
            {
                return this.DealingRateGroups.ToArray();
            }else return null;
        }

        /// <summary>
        /// The cells are copied into an array before ClearDealingRateGroups runs, because that call
        /// empties the flat list. The same cell objects are then added back, so each cell keeps its
        /// state and only its group changes. Any grouping mode other than ByItemType falls back to
        /// a single ungrouped group.
        /// </summary>
        public void SortSymbolsBasedOnGrouping(SymbolGroupingMode mode)
        {
            // get the currently added symbols..
            var curSymbols = this.GetCurrentDealingRateSymbols().ToArray();

            // clear the current groups...
            this.ClearDealingRateGroups();

            // The rule has to be set before the cells are re-added, because AddDealingRateSymbols
            // places each cell using the current predicate.
            if (mode == SymbolGroupingMode.ByItemType)
            {
                this.SetDefaultGroupByProperty();
            }
            else
            {
                this.SetUngroupProperty();
            }

            // Cells are re-added in their old flat-list order. Because the groups were cleared
            // first, the new groups are created in the order in which their first cell appears.
            foreach (var s in curSymbols)
            {
                AddDealingRateSymbols(s);
            }
        }

        /// <summary>
        /// Sets the predicate to put all symbols in the same group.
        /// </summary>
        private void SetUngroupProperty()
        {
            // With these delegates every cell matches the first group, and any new group is named
            // with the empty string.
            Func<DealingRateCellViewModel, DealingRateGroup, bool> predicate = (s, g) => true;
            Func<ISymbol, string> nameSelector = symbol => string.Empty;

            this.SetGroupByBasedProperty(predicate, nameSelector);
        }

        /// <summary>
        /// Methods for adding single dealing requestSymbol. Used by the addNewSymbol control.
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        public DealingRateCellViewModel AddDealingRateSymbols(ISymbol symbol)
        {
            // Duplicates are found by ItemCode, so a second symbol object with the same code is
            // rejected and null is returned.
            if (this.Contains(symbol))
            {
                return null;
            }

            var cellProperty = this.CreateCellProperty();

            DealingRateCellViewModel drs = new DealingRateCellViewModel(symbol, cellProperty);
            // A stored default level, for example one set through
            // SetCellStyleLevelToGroupCollection, is applied before the cell is added, so it is
            // already placed in a group with that level set.
            if (this.defaultCellStyleLevel.HasValue)
            {
                drs.CurrentCellStyleLevel = this.defaultCellStyleLevel.Value;
            }

            this.AddDealingRateSymbols(drs);

            return drs;
        }

        /// <summary>
        /// Builds the per-cell settings object for the control mode and copies this context's
        /// current factories, commands, disclaimer service and enabled style level into it.
        /// </summary>
        public IDealingRateCellProperty CreateCellProperty()
        {
            var cellProperty = DealingRateCellPropertyFactory.GetCellProperty(this.ControlMode);

            cellProperty.MarketDepthFactory = MarketDepthFactory;
            cellProperty.BidAskChartFactory = this.BidAskChartFactory;
            cellProperty.PlaceOrderCommand = this.PlaceOrderCommand;
            cellProperty.TraditionalPlaceOrderCommand = this.TraditionalPlaceOrderCommand;

            cellProperty.DisclaimerService = this.DisclaimerService;
            cellProperty.EnabledCellStyleLevel = this.EnabledCellStyleLevel;
            return cellProperty;
        }

        /// <summary>
        /// Methods for removing single dealing requestSymbol.
        /// </summary>
        /// <param name="dealingRateCellViewModel"></param>
        public void RemoveDealingRateSymbol(DealingRateCellViewModel dealingRateCellViewModel)
        {
            // A null cell is ignored. Otherwise the group is found with the current predicate and
            // not by checking which group holds the cell, and only the first group that matches is
            // used.
            if (dealingRateCellViewModel != null)
            {
                foreach (var dealingRateGroup in this.DealingRateGroups)
                {
                    if (this.GroupMatchPredicate(dealingRateCellViewModel, dealingRateGroup))
                    {
                        dealingRateGroup.RemoveDealingRateSymbol(dealingRateCellViewModel);
                        this.RemoveDealingRateSymbolFromCollection(dealingRateCellViewModel);
                        this.RemoveEmptyDealingRateGroups();
                        break;
                    }
                }
            }

        }

        private void RemoveDealingRateSymbolFromCollection(DealingRateCellViewModel dealingRateCellViewModel)
        {
            dealingRateSymbolCollection.Remove(dealingRateCellViewModel);
        }

        public DealingRateCellViewModel GetDealingRateSymbol(ISymbol symbol)
        {
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            // Looks the cell up by ItemCode and returns null if no cell has that code.
            return this.dealingRateSymbolCollection.FirstOrDefault(x => x.ItemCode == symbol.ItemCode);
        }

        /// <summary>
        /// Methods for removing single dealing requestSymbol.
        /// </summary>
        /// <param name="symbol"></param>
        public void RemoveDealingRateSymbol(ISymbol symbol)
        {
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            // Finds the group by computing its name with the current name selector. If no group
            // has that name, nothing is removed.
            var groupName = GroupNameSelector(symbol);

            if (dealingRateGroupCollection.ContainsKey(groupName))
            {
                var drg = dealingRateGroupCollection[groupName];

                // The cell is found by ItemCode, so a different symbol object with the same code
                // still removes the stored cell.
                var drs = this.GetDealingRateSymbol(symbol);
                drg.RemoveDealingRateSymbol(drs);
                this.RemoveDealingRateSymbolFromCollection(drs);
                this.RemoveEmptyDealingRateGroups();
            }
        }

        public int SymbolsCount
        {
            get { return dealingRateSymbolCollection.Count; }
        }

        /// <summary>
        /// Methodsution to clear single <cref see ="DealingRateSymbol"/> from all <cref see ="DealingRateGroup"/> items
        /// </summary>
        public void ClearSymbols()
        {
            // Each group's cells are cleared first, and then the groups, the name index and the
            // flat list are all emptied.
            foreach (var drg in this.DealingRateGroups)
            {
                drg.ClearDealingRateSymbols();
            }

            ClearDealingRateGroups();
        }

        public void RemoveEmptyDealingRateGroups()
        {
            // Goes backwards, so removing an entry does not shift the indexes that are still to be
            // visited.
            for (int i = this.DealingRateGroups.Count - 1; i >= 0; i--)
            {
                var group = this.DealingRateGroups[i];
                if (group.SymbolsCount() == 0)
                {
                    this.RemoveDealingRateGroup(group);
                }
            }
        }

        public void RemoveDealingRateGroup(DealingRateGroup dealingRateGroup)
        {
            // Groups not in the list are ignored. The name entry is removed only after the group
            // has been removed from the list.
            if (this.DealingRateGroups.Contains(dealingRateGroup))
            {
                this.DealingRateGroups.Remove(dealingRateGroup);
                if (dealingRateGroupCollection.ContainsKey(dealingRateGroup.GroupName))
                {
                    dealingRateGroupCollection.Remove(dealingRateGroup.GroupName);
                }
            }
        }


       

                /// <summary>
        /// Methodsution to add a <cref see ="DealingRateGroup"/> 
        /// </summary>
        public void AddDealingRateGroup(DealingRateGroup group)
        {
            // The group's name is added to the dictionary right after the list. Dictionary.Add
            // throws if that name is already in use, and the group has then already been added to
            // the list.
            this.DealingRateGroups.Add(group);
            dealingRateGroupCollection.Add(group.GroupName, group);
            this.AddDealingRateSymbolToCollection(group);

            // A group with an empty name switches this context to ungrouped placement, so all
            // later cells go into the first group.
            if (group.GroupName == string.Empty)
            {
                Func<DealingRateCellViewModel, DealingRateGroup, bool> predicate = (s, g) => true;
                Func<ISymbol, string> nameSelector = symbol => string.Empty;

                this.SetGroupByBasedProperty(predicate, nameSelector);
            }
        }

        /// <summary>
        /// Uses the collection's default equality for the cell. The ISymbol overload below matches
        /// by ItemCode instead.
        /// </summary>
        internal bool Contains(DealingRateCellViewModel dealingRateCellViewModel)
        {
            return this.dealingRateSymbolCollection.Contains(dealingRateCellViewModel);
        }

        internal bool Contains(ISymbol symbol)
        {
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            return this.dealingRateSymbolCollection.Any(x => x.ItemCode == symbol.ItemCode);
        }

        public ISymbol[] GetSymbols()
        {
            // Both getters return new collections, so callers can keep or change them without
            // touching the stored cells.
            return dealingRateSymbolCollection.Select(x => x.Symbol).ToArray();
        }
        public List<DealingRateCellViewModel> GetCurrentDealingRateSymbols()
        {
            return this.dealingRateSymbolCollection.ToList();
        }

        public void ClearDealingRateGroups()
        {
            // Empties the name index, the group list and the flat list. The cells inside the
            // groups are left as they are.
            this.dealingRateGroupCollection.Clear();
            this.DealingRateGroups.Clear();
            this.RemoveEmptyDealingRateGroups();
            this.dealingRateSymbolCollection.Clear();
        }

        public void SetCellStyleLevelToGroupCollection(DealingRatesCellStyleLevel styleLevel)
        {
            // Storing the level as the default makes cells created later get it too. The loop
            // updates every cell that already exists.
            defaultCellStyleLevel = styleLevel;
            foreach (var symbol in this.dealingRateSymbolCollection)
            {
                symbol.CurrentCellStyleLevel = styleLevel;
            }
        }

        private void OnPropertyChanged(string info)
        {
            // The handler is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null call. Any exception from a handler goes to
            // HandleError and is not passed to the caller of the CellStyle setter.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            try
            {
                if (propertyChanged != null)
                {
                    propertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
            catch (Exception ex)
            {
                this.HandleError(ex);
            }
        }

        /// <summary>
        /// Set place order trigger mode to all symbols in the collection.
        /// </summary>
        /// <param name="mode"></param>
        public void SetPlaceOrderTriggerMode(OrderTriggerMode mode)
        {
            foreach (var s in this.dealingRateSymbolCollection)
            {
                // Applies the mode to every cell through SetPlaceOrderModeWithoutDisclaimer.
                s.SetPlaceOrderModeWithoutDisclaimer(mode);
            }
        }

        /// <summary>
        /// Get the building list of charts from "loaded" cells.
        /// </summary>
        /// <returns></returns>
        public List<IFinancialChart> GetCurrentCharts()
        {
            // Cells whose Chart is still null are left out, so the list contains only charts that
            // have already been created.
            return this.dealingRateSymbolCollection.Where(x => x.Chart != null).Select(x => x.Chart).ToList();
        }

        private void HandleError(Exception ex)
        {

        }
    }
}
