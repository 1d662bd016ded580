/*
 * Shows the confirmation of a binary option order as a modal window, and shows messages in boxes
 * captioned with the application title. WindowService keeps the open window in a field so that
 * CloseWindow can close it while ShowDialog is still running. Once the dialog returns, the field
 * is cleared, so a later CloseWindow does nothing.
 */
using System.Windows;
using System.Windows.Forms;
using MelnoNor.Trading.Settings;

namespace MelnoNor.Trading.Components.WPF.BinaryOption
{
    /// <summary>Shows the confirmation of a binary option order as a modal window.</summary>
    public class WindowService : IWindowService
    {
        private Window window;

        public void ShowConfirmation(BinaryOptionOrderConfirmationViewModel viewModel)
        {
            window = new BinaryOptionOrderConfirmationView
            {
                Title = ApplicationConfiguration.ApplicationTitle,
                DataContext = viewModel,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            window.ShowDialog();
            window = null;
        }

        public void CloseWindow()
        {
            window?.Close();
        }
    }

    /// <summary>Shows messages in WinForms message boxes titled by the application.</summary>
    public class MessageBoxService : IMessageBoxService
    {
        public DialogResult ShowMessageBox(MessageBoxInfo info)
        {
            // A null Caption falls back to the application title; a non-null one, even an empty
            // one, is used as given.
            return System.Windows.Forms.MessageBox.Show(info.Message, info.Caption ?? ApplicationConfiguration.ApplicationTitle, info.Buttons, info.Icon);
        }
    }
}
