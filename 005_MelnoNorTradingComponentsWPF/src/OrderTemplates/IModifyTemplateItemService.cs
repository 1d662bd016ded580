/*
 * Hands an add-order item view model to GetValidatedOrderItemViewModel and gets one back.
 */
namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public interface IModifyTemplateItemService
    {
        #region Methods

        IAddOrderItemViewModel GetValidatedOrderItemViewModel(IAddOrderItemViewModel addOrderItemViewModel);

        #endregion
    }
}
