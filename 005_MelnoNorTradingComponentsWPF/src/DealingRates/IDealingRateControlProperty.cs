/*
 * Flags a dealing rate control reads: whether to show a vertical scrollbar, fill symbols from a
 * template, and allow serialization.
 */
using System.Windows;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    public interface IDealingRateControlProperty
    {
        #region Properties

        bool CanShowVerticalScrollbar { get; set; }

        bool CanPopulateSymbolsFromTemplate { get; set; }

        bool IsElligibleToSerialize { get; set; }

        #endregion
    }
}
