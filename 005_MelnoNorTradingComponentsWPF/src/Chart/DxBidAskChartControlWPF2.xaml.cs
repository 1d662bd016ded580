/*
 * A second bid/ask chart view whose code-behind only listens, once loaded, for RangeUpdated from a
 * DxBidAskChartViewModel DataContext and applies each reported min/max to the Y axis.
 */
using System;
using MelnoNor.Trading.Components.Chart;
using MelnoNor.Trading.Components.WPF.Common;
using DevExpress.Xpf.Charts;

namespace MelnoNor.Trading.Components.WPF.Chart
{
    /// <summary>
    /// Interaction logic for DxBidAskChartControlWPF2.xaml
    /// </summary>
    public partial class DxBidAskChartControlWPF2 : TradingUserControlWPF
    {
        public DxBidAskChartControlWPF2()
        {
            InitializeComponent();

            Loaded += DxBidAskChartControlWPF2_Loaded;
        }

        private void DxBidAskChartControlWPF2_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // If the DataContext is not that view model when the control loads, no range updates
            // are received.
            var viewModel = this.DataContext as DxBidAskChartViewModel;
            if (viewModel != null)
            {
                viewModel.RangeUpdated += RangeUpdated;
            }
        }

        private void RangeUpdated(object sender, ChartRangeEventArgs e)
        {
            // Fixes the visible Y range to the bounds carried by the event.
            DiagramWPF.AxisY.Range.SetMinMaxValues(e.MinValue, e.MaxValue);
        }


    }
}
