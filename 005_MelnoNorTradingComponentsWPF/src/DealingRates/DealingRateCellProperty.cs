/*
 * A plain holder of switches and services for a dealing-rate cell. It has no logic and no checks,
 * so any property that the factory does not set stays false or null. The Buy and Sell click path
 * reads CanPlaceOrder and the two order commands from here.
 */
using System.Windows.Media;
using MelnoNor.Trading.Commands;
using MelnoNor.Trading.Components.WPF.Chart;
using MelnoNor.Trading.Components.WPF.Depth;
using MelnoNor.Trading.DealingRates;
using MelnoNor.Trading.Security;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// The switches of a dealing-rate cell, set per control mode by <see cref="DealingRateCellPropertyFactory"/>,
    /// and the factories, commands and services the control hands to its cells.
    /// </summary>
    public class DealingRateCellProperty : IDealingRateCellProperty
    {
        public bool IsTradable { get; set; }
        public bool CanShowOrderTriggerModeCombo { get; set; }
        public bool CanShowQuantityCombo { get; set; }
        public bool CanShowExpander { get; set; }
        /// <summary>
        /// When false, the trade command finds no command for the cell, so its Buy and Sell clicks
        /// cannot execute.
        /// </summary>
        public bool CanPlaceOrder { get; set; }
        public bool CanEnableOrderButton { get; set; }
        public bool CanChangeCellStyleLevel { get; set; }
        public bool CanShowCloseButton { get; set; }
        public Geometry ButtonPath { get; set; }
        public bool CanShowBuyCaptionInButton { get; set; }
        public bool CanShowSellCaptionInButton { get; set; }
        /// <summary>
        /// The factory sets this only for the two order-ticket modes that place orders.
        /// </summary>
        public bool IsOnlySingleClickAllowed { get; set; }
        public DealingRateControlMode Mode { get; set; }
        public IMarketDepthControlFactory MarketDepthFactory { get; set; }
        public IBidAskChartControlFactory BidAskChartFactory { get; set; }
        /// <summary>
        /// This is used unless the cell's PlaceOrderMode is Traditional. In that case
        /// TraditionalPlaceOrderCommand is taken instead, and a null in the chosen property also
        /// leaves the click disabled.
        /// </summary>
        public ICommand PlaceOrderCommand { get; set; }
        public ICommand TraditionalPlaceOrderCommand { get; set; }
        public IDisclaimerService DisclaimerService { get; set; }
        public DealingRatesCellStyleLevel EnabledCellStyleLevel { get; set; }
    }
}
