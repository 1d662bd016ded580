using System.Windows.Media;


namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    /// Interface which represents WPF view for Order Template
    /// </summary>
    public interface IOrderTemplateViewModel
    {
        /// <summary>
        /// View Model which provides features for Order Template Configuration such as account, currency pair, qunatity type etc.
        /// </summary>
        IOrderConfigureViewModel ConfigureViewModel { get; }

        /// <summary>
        /// View Model which provides features of list of orders displayed in form of such as account, currency pair, qunatity type etc.
        /// </summary>
        IOrderTemplateListViewModel OrderTemplateList { get; }

        /// <summary>
        /// Icon shown on the order template window.
        /// </summary>
        ImageSource WindowIcon { get; }
    }
}
