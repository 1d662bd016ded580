using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;


namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    ///  Interface which represents Order Template List (table with added rows) in WPF view.
    /// Do not inherits IEnumerable since it slightly confuses
    /// </summary>
    public interface IOrderTemplateListViewModel : ITemplateOrdersProvider
    {
        /// <summary>
        /// List of Order Template Items currently visible (enlisted in table) in view
        /// </summary>
        ObservableCollection<IOrderTemplateItemViewModel> OrderTemplateItems { get; }   

        /// <summary>
        /// Command which adds new row / item to list
        /// </summary>
        ICommand AddNewRow { get; }

        /// <summary>
        /// Command which places all orders. If one order can not be placed operation is immediately terminated!
        /// </summary>
        ICommand PlaceAllOrders { get; }

        /// <summary>
        /// Bool value which aggregates selected property for set of order templates items. If false none orders are selected,
        /// if null some orders are selected, if true all orders are selected
        /// </summary>
        bool? SelectAllOrders { get; set; }

        /// <summary>
        /// Adds serialization info to list of Order Template Items
        /// </summary>
        /// <param name="serializationInfo"></param>
        void AddSerialziedOrderTemplateItem(OrderTemplateItemSerializationInfo serializationInfo);
    }
}
