/*
 * UserControl code-behind whose only work is loading its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;
namespace MelnoNor.Trading.Components.WPF.BinaryOption
{
    public partial class BinaryOptionCellView : UserControl
    {
        public BinaryOptionCellView()
        {
            InitializeComponent();
        }
    }
}
