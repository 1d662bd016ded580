/*
 * Holds a named, collapsible group of dealing-rate cell view models in an observable collection
 * that UI bindings can watch. A new group starts expanded with an empty list. Adding skips a view
 * model that is already present. Removing and clearing also dispose the view models, so the group
 * ends the lifetime of whatever it drops.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    #region

    using System.Collections.ObjectModel;

    #endregion

    /// <summary>
    /// Class used to keep track of the symbols in a group
    /// </summary>
    public class DealingRateGroup
    {
        #region Fields

        /// <summary>
        /// The group name.
        /// </summary>
        private string groupName;

        /// <summary>
        /// Whether the group is expanded or not
        /// </summary>
        private bool isExpanded;

        /// <summary>
        /// List of all symbols in this group.
        /// </summary>
        private ObservableCollection<DealingRateCellViewModel> dealingRateSymbols = null;

        #endregion

        #region Constructors and Destructors

        public DealingRateGroup()
        {
            // The setter is private, so the collection instance stays the same for the group's
            // life. Callers change its contents, never the instance, and bindings to it stay
            // attached.
            this.DealingRateSymbols = new ObservableCollection<DealingRateCellViewModel>();
            this.IsExpanded = true;
        }

        #endregion

        #region Public Properties

        public string GroupName
        {
            get
            {
                return this.groupName;
            }

            set
            {
                this.groupName = value;
            }
        }

        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }

            set
            {
                this.isExpanded = value;
            }
        }

        public ObservableCollection<DealingRateCellViewModel> DealingRateSymbols
        {
            get
            {
                return this.dealingRateSymbols;
            }

            private set
            {
                this.dealingRateSymbols = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        public void ClearDealingRateSymbols()
        {
            // Every view model is disposed first, then Clear empties the list, which
            // ObservableCollection reports as a single Reset notification.
            foreach (var symbol in this.DealingRateSymbols) {
                symbol.Dispose();
            }
            this.DealingRateSymbols.Clear();
        }

        public void AddDealingRateSymbol(DealingRateCellViewModel cellViewModel)
        {
            // Contains compares with Equals, so adding the same instance twice leaves exactly one
            // entry.
            if (!this.DealingRateSymbols.Contains(cellViewModel)) {
                this.DealingRateSymbols.Add(cellViewModel);
            }
        }

        public void RemoveDealingRateSymbol(DealingRateCellViewModel cellViewModel)
        {
            // Dispose runs whether or not Remove found the item, because Remove's result is not
            // checked. A null argument throws NullReferenceException at the Dispose call.
            this.DealingRateSymbols.Remove(cellViewModel);
            cellViewModel.Dispose();
        }

        public int SymbolsCount()
        {
            return this.DealingRateSymbols.Count;
        }

        #endregion
    }
}
