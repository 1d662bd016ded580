using MelnoNor.Trading.ComponentModel;
using System.Windows;

namespace MelnoNor.Trading.Components.WPF.Depth
{
    /// <summary>
    /// The UI that a market depth component hands to its host.
    /// </summary>
    public interface IMarketDepthControl
    {
        #region Properties

        /// <summary>
        /// This is the UI control to be fed to <see cref="MelnoNor.Trading.Components.WPF.DealingRates.DealingRateControl"/>
        /// </summary>
        FrameworkElement Control { get; }

        #endregion
    }
}
