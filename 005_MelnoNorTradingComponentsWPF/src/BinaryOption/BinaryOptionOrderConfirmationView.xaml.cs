/*
 * Window code-behind whose only work is loading its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows;
namespace MelnoNor.Trading.Components.WPF.BinaryOption
{
    public partial class BinaryOptionOrderConfirmationView : Window
    {
        public BinaryOptionOrderConfirmationView()
        {
            InitializeComponent();

        }
    }
}
