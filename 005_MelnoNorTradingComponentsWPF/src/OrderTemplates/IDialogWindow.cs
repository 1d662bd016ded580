/*
 * Mirrors the WPF Window members a modal dialog needs: data context, owner and ShowDialog with its
 * nullable result.
 */
using System.Windows;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public interface IDialogWindow
    {
        #region Properties

        object DataContext { get; set; }

        Window Owner { get; set; }

        #endregion

        #region Methods

        bool? ShowDialog();

        #endregion
    }
}
