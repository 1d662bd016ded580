using System;
using System.Collections.Generic;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Docking;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Components.Actions;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.Chart
{
    /// <summary>How a chart sets its Y range: to the data's span, widened by MaxPercentage of it at each end.</summary>
    public class DxChartRangeOptions
    {
        public bool OverrideYRange { get; set; } = true;
        public double MaxPercentage { get; set; } = 10;
    }
}

namespace MelnoNor.Trading.Components.Docking
{
    /// <summary>What a dock panel shows: its caption before any count is added.</summary>
    public class PanelInfo
    {
        public string Text { get; set; }
    }

    public class DockPanelEx : DockPanel
    {
        public PanelInfo PanelInfo { get; } = new PanelInfo();
    }
}

namespace MelnoNor.Trading.Components.Helpers
{
    public static class ComboBoxHelper
    {
        /// <summary>
        /// The quantities from min to max in steps of step (computed in decimal so that 0.1 steps
        /// stay exact); includeMax adds max when the steps don't reach it exactly.
        /// </summary>
        public static List<double> PopulateQuantityComboboxItems(double min, double max, double step, bool includeMax)
        {
            var items = new List<double>();
            decimal dmax = (decimal)max, dstep = (decimal)step;
            if (dstep <= 0) { return items; }
            decimal q = (decimal)min;
            for (; q <= dmax; q += dstep) { items.Add((double)q); }
            if (includeMax && (items.Count == 0 || (decimal)items[items.Count - 1] != dmax)) { items.Add(max); }
            return items;
        }
    }
}

namespace MelnoNor.Trading.Components.Actions
{
    /// <summary>A component whose order trigger mode can be changed.</summary>
    public interface IOrderTriggerMode
    {
        OrderTriggerMode OrderTriggerMode { get; set; }
    }
}

namespace MelnoNor.Trading.Components.Commands
{
    /// <summary>Sets the order trigger mode given as the parameter on a component.</summary>
    public class ChangeOrderTriggerModeCommand : System.Windows.Input.ICommand
    {
        private readonly IOrderTriggerMode target;

        public ChangeOrderTriggerModeCommand(IOrderTriggerMode target) { this.target = target; }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) { return parameter is OrderTriggerMode; }

        public void Execute(object parameter) { target.OrderTriggerMode = (OrderTriggerMode)parameter; }
    }
}

namespace MelnoNor.Trading.Components.Trade
{
    /// <summary>Shares a value between components: setting it tells every listener.</summary>
    public class ChangeNotifier<T>
    {
        public T Value { get; private set; }

        public event EventHandler<EventArgs<T>> Changed;

        public void Set(T value)
        {
            Value = value;
            Changed?.Invoke(this, new EventArgs<T>(value));
        }
    }
}

namespace MelnoNor.Trading.Components.SkinSupport
{
    public static class SkinSupportManager
    {
        /// <summary>The name of the WinForms skin in use.</summary>
        public static string CurrentSkinName { get { return UserLookAndFeel.Default.SkinName; } }
    }
}
