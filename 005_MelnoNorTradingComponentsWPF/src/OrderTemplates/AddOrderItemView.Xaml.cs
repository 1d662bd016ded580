/*
 * A DevExpress DXWindow that implements IDialogWindow explicitly by forwarding DataContext, Owner
 * and ShowDialog to the window's own members.
 */
namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    using DevExpress.Xpf.Core;

    public partial class AddOrderItemView : DXWindow, IDialogWindow
    {
        #region constructors 

        public AddOrderItemView()
        {
            // Loads the XAML content declared for this window.
            this.InitializeComponent();
        }
        #endregion

        #region IDialogWindow properties

        /// <summary>
        /// Explicit implementations are reachable only through an IDialogWindow reference, and each
        /// of them passes straight through to the base window.
        /// </summary>
        object IDialogWindow.DataContext
        {
            get
            {
                return base.DataContext;
            }

            set
            {
                base.DataContext = value;
            }
        }

        System.Windows.Window IDialogWindow.Owner
        {
            get
            {
                return base.Owner;
            }

            set
            {
                base.Owner = value;
            }
        }
        #endregion

        #region IDialogWindow methods

        bool? IDialogWindow.ShowDialog()
        {
            return base.ShowDialog();
        }
        #endregion
    }
}
