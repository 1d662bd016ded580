/*
 * UserControl code-behind that only loads its XAML layout via InitializeComponent.
 */
using System.Windows.Controls;
namespace MelnoNor.Trading.Components.WPF.BinaryOption
{
    public partial class BinaryOptionControl : UserControl
    {
        public BinaryOptionControl()
        {
            InitializeComponent();
        }
    }
}
