using System.ComponentModel;
using System.Windows;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates.Services
{
    /// <summary>
    /// Lets the user fill in a new template row in the add-order dialog; the row is taken only
    /// when the dialog is saved.
    /// </summary>
    public class ModifyTemplateItemService : IModifyTemplateItemService
    {
        private readonly IFactory<IDialogWindow> dialogFactory;

        public ModifyTemplateItemService(IFactory<IDialogWindow> dialogFactory)
        {
            this.dialogFactory = dialogFactory;
        }

        public ModifyTemplateItemService() : this(new AddOrderItemViewFactory())
        {
        }

        public IAddOrderItemViewModel GetValidatedOrderItemViewModel(IAddOrderItemViewModel addOrderItemViewModel)
        {
            IDialogWindow dialog = dialogFactory.Create();
            dialog.DataContext = addOrderItemViewModel;
            // Saving sets the view model's DialogResult, which closes the dialog.
            var notifier = addOrderItemViewModel as INotifyPropertyChanged;
            PropertyChangedEventHandler close = (s, e) =>
            {
                if (e.PropertyName == "DialogResult" && dialog is Window window) { window.Close(); }
            };
            if (notifier != null) notifier.PropertyChanged += close;
            try
            {
                dialog.ShowDialog();
            }
            finally
            {
                if (notifier != null) notifier.PropertyChanged -= close;
            }
            return addOrderItemViewModel.CanAdd ? addOrderItemViewModel : null;
        }

        private class AddOrderItemViewFactory : IFactory<IDialogWindow>
        {
            public IDialogWindow Create() { return new AddOrderItemView(); }
        }
    }
}
