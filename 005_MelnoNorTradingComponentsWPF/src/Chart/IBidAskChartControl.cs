/*
 * Pairs the financial chart contract with the WPF element that displays it, so the chart can be
 * placed in a visual tree.
 */
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Chart;
using System.Windows;

namespace MelnoNor.Trading.Components.WPF.Chart
{
    public interface IBidAskChartControl : IFinancialChart
    {
        #region Properties

        FrameworkElement Control { get; }

        #endregion
    }
}
