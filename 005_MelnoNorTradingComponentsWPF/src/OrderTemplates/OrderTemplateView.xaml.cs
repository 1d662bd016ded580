/*
 * Code-behind for the order template control, whose constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public partial class OrderTemplateView : UserControl
    {
        public OrderTemplateView()
        {
            InitializeComponent();
        }
    }
}
