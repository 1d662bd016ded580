/*
 * Keeps the caption and tab text of the docking panel that hosts a dealing-rate window in step
 * with how many symbols the window shows. The constructor attaches two handlers, but only in panel
 * mode: one to the symbol collection's change event and one to the window's Localized event. Both
 * handlers end in the parameterless caption reset. That reset rebuilds the caption from the
 * panel's base text, adding the symbol count in parentheses. Dispose detaches both handlers again.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    using System.Collections.Specialized;
    using System.Windows.Forms;
    using DevExpress.XtraBars.Docking;
    using MelnoNor.Trading.Components.Docking;
    using System;

    public class DealingRateCaptionController
    {
        private DealingRateControlWin dealingRateConrtolWin;
        private DealingRateControl dealingRateControl;
        public DealingRateCaptionController(DealingRateControlWin dealingRate)
        {
            this.dealingRateConrtolWin = dealingRate;
            this.dealingRateControl = dealingRate.DealingRateControl;
            this.Attach();
        }

        private void Attach()
        {
            // Other modes get no caption updates. For them Dispose's unsubscribing does nothing,
            // because removing a handler that was never added is a no-op for C# events.
            if (this.dealingRateConrtolWin.ControlContainerMode == DealingRateControlMode.PanelMode) {
                // Removing before adding means a repeated Attach cannot subscribe the same handler
                // twice.
                this.dealingRateControl.BindingDataContext.SymbolCollectionChanged -= this.BindingDataContext_SymbolCollectionChanged;
                this.dealingRateControl.BindingDataContext.SymbolCollectionChanged += this.BindingDataContext_SymbolCollectionChanged;

                this.dealingRateConrtolWin.Localized -= this.dealingRateConrtolWin_Localized;
                this.dealingRateConrtolWin.Localized += this.dealingRateConrtolWin_Localized;
            }
        }

        private void dealingRateConrtolWin_Localized(object sender, EventArgs e)
        {
            this.ResetParentControlCaption();
        }

        private void BindingDataContext_SymbolCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.ResetParentControlCaption(sender, e);
        }

        private void ResetParentControlCaption(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove are treated as count changes; Replace, Move and Reset
            // notifications leave the caption as it is.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Remove) {
                this.ResetParentControlCaption();
            }
        }

        private void ResetParentControlCaption()
        {
            // A null parent passes the cast and is skipped by the check below. A non-null parent
            // of another type makes the direct cast throw InvalidCastException.
            DockPanelEx panel = (DockPanelEx)this.dealingRateConrtolWin.ParentControl;
            if (panel != null) {
                int symCount = this.dealingRateControl.SymbolsCount;
                string text;
                // Example: with base text "Rates" and 3 symbols, Text and TabText both become
                // "Rates (3)". With 0 symbols the suffix is dropped and plain "Rates" is shown.
                if (symCount == 0) {
                    panel.Text = panel.TabText = text = panel.PanelInfo.Text;
                } else {
                    panel.Text = panel.TabText = text = string.Format("{0} ({1})", panel.PanelInfo.Text, symCount);
                }
            }
        }

        public void Dispose()
        {
            this.dealingRateControl.BindingDataContext.SymbolCollectionChanged -= this.BindingDataContext_SymbolCollectionChanged;
            this.dealingRateConrtolWin.Localized -= this.dealingRateConrtolWin_Localized;
        }
    }
}
