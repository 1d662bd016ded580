/*
 * Describes the settings a dealing rate cell exposes. These cover which parts of its UI show or
 * are enabled, its control mode, and the factories for the market depth and bid/ask chart controls
 * it can embed. They also cover the two order placement commands, the disclaimer service and the
 * enabled cell style level.
 */
using System.Windows;
using System.Windows.Media;
using MelnoNor.Trading.Components.WPF.Chart;
using MelnoNor.Trading.Components.WPF.Depth;
using MelnoNor.Trading.Security;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Commands;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.DealingRates;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    public interface IDealingRateCellProperty
    {
        #region Properties

        /// <summary>
        /// Read-only here, like IsOnlySingleClickAllowed, while the display switches below can be
        /// set by callers.
        /// </summary>
        bool IsTradable { get; }

        bool CanShowOrderTriggerModeCombo { get; set; }

        bool CanShowQuantityCombo { get; set; }

        bool CanShowExpander { get; set; }

        bool CanPlaceOrder { get; set; }

        bool CanEnableOrderButton { get; set; }

        bool CanChangeCellStyleLevel { get; set; }

        bool CanShowCloseButton { get; set; }

        System.Windows.Media.Geometry ButtonPath { get;  set; }

        bool CanShowBuyCaptionInButton { get; set; }

        bool CanShowSellCaptionInButton { get; set; }

        bool IsOnlySingleClickAllowed { get; }

        DealingRateControlMode Mode { get; set; }
        
        /// <summary>
        /// The depth factory returns null for a symbol without market depth support, so a cell must
        /// allow for having no depth control.
        /// </summary>
        IMarketDepthControlFactory MarketDepthFactory { get; set; }

        IBidAskChartControlFactory BidAskChartFactory { get; set; }

        ICommand PlaceOrderCommand { get; set; }

        ICommand TraditionalPlaceOrderCommand { get; set; }
        
        IDisclaimerService DisclaimerService { get; set; }
        
        DealingRatesCellStyleLevel EnabledCellStyleLevel { get; set; }
        #endregion
    }
}
