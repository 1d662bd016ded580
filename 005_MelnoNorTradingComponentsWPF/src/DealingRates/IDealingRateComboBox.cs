/*
 * Exposes the quantity control of a dealing rate combo box with its current value, which can be
 * set, and its selected item, which is read-only.
 */
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Data;
using System.Windows.Controls;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    public interface IDealingRateComboBox
    {
        #region Properties

        Control QuantityControl { get;  set; }
        object CurrentSelectedValue { get; set; }
        object SelectedItem { get; }

        #endregion
    }
}
