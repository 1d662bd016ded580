/*
 * Builds a minimal TradingUserControl subclass and clicks a menu item bound to
 * ChangeOrderTriggerModeCommand. The test checks that the caption comes from the localized string,
 * that the command sets the panel's trigger mode from CommandParameter, and that the same click
 * also reaches the control's OnBarItemClicked override.
 */
using System.Collections.Generic;
using DevExpress.XtraBars;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Components.Actions;
using MelnoNor.Trading.Components.Commands;
using MelnoNor.Trading.Components.Common;
using MelnoNor.Trading.Components.Common.Actions;
using MelnoNor.Trading.Localization;
using MelnoNor.Trading.Trade;
using Xunit;

namespace MelbeLor.Tests.Components
{
    // Creates a WinForms control: it runs with the other window tests, not beside them.
    [Collection("Platform")]
    public class TradingUserControlTests
    {
        /// <summary>
        /// Implements IOrderTriggerMode so the command has a mode to set, and records each clicked
        /// item's Tag so the test can see which clicks reached the control.
        /// </summary>
        private class Panel : TradingUserControl, IOrderTriggerMode
        {
            public readonly List<object> Clicked = new List<object>();
            public readonly BarSubItem Modes = new BarSubItem();

            public Panel()
            {
                // Linking Modes into the inherited menuBar is what puts items added to Modes on
                // the control's menu.
                menuBar.LinksPersistInfo.AddRange(new[] { new LinkPersistInfo(Modes) });
            }

            public override TradingComponent ComponentType { get { return TradingComponent.Ticker; } }
            public OrderTriggerMode OrderTriggerMode { get; set; }

            protected override void OnBarItemClicked(CancellableItemClickEventArgs e) { Clicked.Add(e.Item.Tag); }
        }

        [Fact]
        public void AMenuItemRunsItsCommandAndReachesTheComponent()
        {
            using (var panel = new Panel())
            {
                BarButtonItem item = panel.CreateBarButtonItem(panel.GetString(LocalizationId.OrderTriggerModeDouble));
                item.Tag = "double";
                item.Command = new ChangeOrderTriggerModeCommand(panel);
                item.CommandParameter = OrderTriggerMode.Double;
                panel.Modes.AddItem(item);

                item.PerformClick();

                Assert.Equal("Double click", item.Caption);
                Assert.Equal(OrderTriggerMode.Double, panel.OrderTriggerMode);
                // Exactly one recorded tag shows that the single click reached the override once.
                Assert.Equal(new object[] { "double" }, panel.Clicked);
            }
        }
    }
}
