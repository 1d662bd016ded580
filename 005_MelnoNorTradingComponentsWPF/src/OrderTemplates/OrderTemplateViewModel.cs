/*
 * Combines the configuration view model and the template list view model into one object for the
 * order template window, and adds the window icon. Both parts are required at construction and
 * cannot be replaced afterwards.
 */
using System;
using MelnoNor.Trading.Components.WPF.Common;
using System.Windows.Media;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates {
    public class OrderTemplateViewModel:IOrderTemplateViewModel
    {
        public OrderTemplateViewModel(IOrderConfigureViewModel configureViewModel, IOrderTemplateListViewModel orderTemplateList)
        {
            if (configureViewModel == null) throw new ArgumentNullException("configureViewModel");
            if (orderTemplateList == null) throw new ArgumentNullException("orderTemplateList");
            ConfigureViewModel = configureViewModel;
            OrderTemplateList = orderTemplateList;
        }
        public IOrderConfigureViewModel ConfigureViewModel { get; private set; }
        public IOrderTemplateListViewModel OrderTemplateList { get; private set; }
        public ImageSource WindowIcon
        {
            get
            {
                // The icon is fetched from ApplicationIcon on every read rather than stored.
                return ApplicationIcon.GetImageSource();
            }
        }
    }
}
