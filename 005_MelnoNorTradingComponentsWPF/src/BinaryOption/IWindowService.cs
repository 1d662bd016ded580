/*
 * Declares the two window calls a binary option flow needs: show an order confirmation view model,
 * then close the window.
 */
namespace MelnoNor.Trading.Components.WPF.BinaryOption
{
    public interface IWindowService
    {
        #region Methods

        void ShowConfirmation(BinaryOptionOrderConfirmationViewModel viewModel);

        void CloseWindow();

        #endregion
    }
}
