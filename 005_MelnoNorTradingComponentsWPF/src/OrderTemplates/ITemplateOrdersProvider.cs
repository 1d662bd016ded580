using System.Collections.Generic;
using System.Linq;



namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    /// Interface which provides information about ordes which are available in this view model
    /// </summary>
    public interface ITemplateOrdersProvider
    {
        /// <summary>
        ///  List of TemplateOrders available in Order template service / configuration / window.
        ///  Call is equal to deep clone operation for each of order items / rows. Use in order execution logic
        /// </summary>
        IEnumerable<TemplateOrder> GetOrders();

        /// <summary>
        ///  List of RateOrderTemaplates available and configured for this window / view. Call is less heavy
        ///  becasue it returns immutable item so no deep cloneing is realized. Use from view models objects.
        /// </summary>
        IEnumerable<IOrderTemplateItemViewModel> GetOrderItems();
    }
}
