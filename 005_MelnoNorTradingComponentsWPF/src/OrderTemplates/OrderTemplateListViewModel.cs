/*
 * Keeps the editable list of order template rows and the commands that act on them. Rows come from
 * the add dialog or from saved data, and every row shares the same account list, symbol list and
 * two placement commands. As rows enter the collection, the list subscribes to their property
 * changes, so a change to IsOrderSelected re-raises SelectAllOrders. That property reports and
 * sets the selection of all rows at once. GetOrders and GetOrderItems expose the rows to other
 * components.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using MelnoNor.Trading.Commands;
using MelnoNor.Trading.Components.WPF.Commands;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Trade;
using MelnoNor.Trading.Components.WPF.OrderTemplates.Services;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public class OrderTemplateListViewModel : IOrderTemplateListViewModel,ITemplateOrdersProvider, INotifyPropertyChanged
    {
        private readonly ICommand placeOrdercustomCommand;
        private readonly ICommand placePendingOrdercustomCommand;
        /// <summary>
        /// Accounts and symbols are copied once into observable collections, and every row and
        /// every add dialog is handed these same instances.
        /// </summary>
        private readonly ObservableCollection<Symbol> symbols;
        private readonly ObservableCollection<Account> accounts;


        private readonly IModifyTemplateItemService modifyTemplateItemService;
        public OrderTemplateListViewModel(
            IEnumerable<Account> accounts,
            IEnumerable<Symbol> symbols,
            ICommand placeOrdercustomCommand,
            ICommand placePendingOrdercustomCommand,
            IModifyTemplateItemService modifyTemplateItemService)
        {
            this.placeOrdercustomCommand = placeOrdercustomCommand;
            this.placePendingOrdercustomCommand = placePendingOrdercustomCommand;
            this.modifyTemplateItemService = modifyTemplateItemService;
            this.accounts=new ObservableCollection<Account>(accounts);
            this.symbols = new ObservableCollection<Symbol>(symbols);
            OrderTemplateItems = new ObservableCollection<IOrderTemplateItemViewModel>();
            // Adding a row is always enabled; the work is done only if the dialog service returns
            // a validated result.
            AddNewRow = new RelayCommand(CreateAndAddOrderTemplateItem, CanCreateAndAddOrderTemplateItem);
            PlaceAllOrders = new RelayCommand(OnPlaceAllOrders, CanPlaceAllOrders);
            // Rows added to the collection after this point get a PropertyChanged subscription
            // through this handler.
            OrderTemplateItems.CollectionChanged += OrderTemplateItems_CollectionChanged;
        }
        /// <summary>
        /// Subscribes to the rows named in the change: new items for Add, old items for Remove, and
        /// the whole collection for any other action.
        /// </summary>
        private void OrderTemplateItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IList<IOrderTemplateItemViewModel> targetCollection;

            if (e.Action==NotifyCollectionChangedAction.Add)
            {
                targetCollection = e.NewItems.Cast<IOrderTemplateItemViewModel>().ToList();
            }
            else if (e.Action== NotifyCollectionChangedAction.Remove)
            {
                targetCollection = e.OldItems.Cast<IOrderTemplateItemViewModel>().ToList();
            }
            else
            {
                targetCollection = OrderTemplateItems;
            }
            foreach (var item in targetCollection.OfType<INotifyPropertyChanged>())
            {
                item.PropertyChanged += item_PropertyChanged;
            }
        }
        /// <summary>
        /// Only a change to IsOrderSelected matters here, because it is the one row property that
        /// SelectAllOrders aggregates.
        /// </summary>
        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName== "IsOrderSelected")
            {
                OnPropertyChanged("SelectAllOrders");
            }
        }
        /// <summary>
        /// Checks every row, selected or not, so one row that cannot place an order disables the
        /// command; with no rows All returns true.
        /// </summary>
        private bool CanPlaceAllOrders()
        {
            return OrderTemplateItems.All(orderTemplateItem => orderTemplateItem.CanPlaceOrder());
        }
        private void OnPlaceAllOrders()
        {
            // Only selected rows are placed, one after another in collection order.
            var selectedOrderTemplateItems = OrderTemplateItems.Where(x=>x.IsOrderSelected);
            foreach (var orderTemplateItem in selectedOrderTemplateItems)
            {
                orderTemplateItem.PlaceOrder();
            }
        }
        #region IOrderTemplateListViewModel

        public ObservableCollection<IOrderTemplateItemViewModel> OrderTemplateItems
        {
            get;
            private set;
        }
        public System.Windows.Input.ICommand AddNewRow
        {
            get;
            private set;
        }
        public System.Windows.Input.ICommand PlaceAllOrders
        {
            get;
            private set;
        }
        public bool? SelectAllOrders
        {
            get
            {
                // Groups rows by selection, e.g. three rows with two selected give {true:2} and
                // {false:1}; no group matches the total count, so the result is null. With no rows
                // there are no groups, and the result is also null.
                var selectionStatus = OrderTemplateItems.GroupBy(x => x.IsOrderSelected)
                    .Select(x => new
                    {
                        Selected = x.Key,
                        Count = x.Count()
                    }).ToList();
                foreach (var grouping in selectionStatus)
                {
                    if (grouping.Selected && grouping.Count == OrderTemplateItems.Count)
                    {
                        return true;
                    }
                    if (!grouping.Selected && grouping.Count == OrderTemplateItems.Count)
                    {
                        return false;
                    }
                }
                return null;
            }
            set
            {
                // A null value (indeterminate) changes nothing, so every row keeps its own
                // selection.
                if (!value.HasValue)
                    return;
                foreach (var item in OrderTemplateItems)
                {
                    item.IsOrderSelected = value.Value;
                }
                // Raised once after the loop, in addition to the per-row notifications that
                // item_PropertyChanged relays.
                OnPropertyChanged("SelectAllOrders");
            }
        }
        /// <summary>
        /// Rebuilds a row from saved data. Account and symbol are matched by AccountId and
        /// ItemCode, and stay null when no match is found.
        /// </summary>
        public void AddSerialziedOrderTemplateItem(OrderTemplateItemSerializationInfo serializationInfo)
        {
            // The nested TemplateOrder initializer has no new, so it sets members on the
            // TemplateOrder instance the row view model already holds.
            var orderTemplateItemViewModel = new OrderTemplateItemViewModel
            {
                Accounts = accounts,
                Symbols = symbols,
                PlaceOrderCustomCommand=placeOrdercustomCommand,
                PlacePendingOrderCommand=placePendingOrdercustomCommand,
                TemplateOrder =
                {
                    Account = accounts.FirstOrDefault(x => x.AccountId == serializationInfo.AccountId),
                    Symbol = symbols.FirstOrDefault(x => x.ItemCode == serializationInfo.Symbol),
                    OrderSide = serializationInfo.OrderSide,
                    OrderType = serializationInfo.OrderType
                },
                IsOrderSelected = serializationInfo.IsSelected
            };
            orderTemplateItemViewModel.TemplateOrder.OrderPrice = serializationInfo.OrderPrice;
            orderTemplateItemViewModel.TemplateOrder.BaseQuantity = serializationInfo.BaseQuantity;
            OrderTemplateItems.Add(orderTemplateItemViewModel);
        }
        private bool CanCreateAndAddOrderTemplateItem()
        {
            return true;
        }
        private void CreateAndAddOrderTemplateItem()
        {
            // A null return means the dialog produced no order, and no row is added.
            var addOrderItemViewModel=modifyTemplateItemService.GetValidatedOrderItemViewModel(new AddOrderItemViewModel(accounts,symbols));
            if (addOrderItemViewModel==null)
                return;
            // A row made here keeps the default price, base quantity and selection.
            var itemViewModel = new OrderTemplateItemViewModel
            {
                Accounts = accounts,
                Symbols = symbols,
                PlaceOrderCustomCommand = placeOrdercustomCommand,
                PlacePendingOrderCommand = placePendingOrdercustomCommand,
                TemplateOrder =
                {
                    Account = addOrderItemViewModel.SelectedAccount,
                    Symbol = addOrderItemViewModel.SelectedSymbol,
                    OrderSide = addOrderItemViewModel.SelectedOrderSide,
                    OrderType = addOrderItemViewModel.SelectedOrderType
                }
            };
            OrderTemplateItems.Add(itemViewModel);
        }
        #endregion
        #region ITemplateOrdersProvider Members
        /// <summary>
        /// Deferred projection over the live collection, so each enumeration reflects the rows
        /// present at that moment.
        /// </summary>
        public IEnumerable<TemplateOrder> GetOrders()
        {
            return OrderTemplateItems.Select(x => x.TemplateOrder);
        }
        #endregion
        public IEnumerable<IOrderTemplateItemViewModel> GetOrderItems()
        {
            return OrderTemplateItems;
        }
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
