using System;
using System.Drawing;
using System.Threading;
using MelnoNor.Trading.Chart;
using MelnoNor.Trading.DealingRates;
using MelnoNor.Trading.Localization;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Settings
{
    /// <summary>
    /// The values the platform's components read while they run. The program assigns its own
    /// constants to <see cref="Current"/>; until then the platform's defaults apply.
    /// </summary>
    public abstract class ApplicationConstantsBase
    {
        private static ApplicationConstantsBase current;

        public static ApplicationConstantsBase Current
        {
            get { return current ?? (current = new ApplicationConstants()); }
            set { current = value; }
        }

        public abstract Icon ApplicationIcon { get; }

        /// <summary>The context of the UI thread, where the components update their views.</summary>
        public abstract SynchronizationContext Synchronizer { get; }

        public abstract IChartHistoryService ChartHistoryService { get; }

        /// <summary>The trading server's time now.</summary>
        public abstract DateTime ServerMessageTime { get; }

        public abstract bool DontAskConfirmationB4PlaceOrder { get; }

        public abstract AppLocalizer Localizer { get; }

        public abstract DealingRatesCellStyleLevel DefaultDealingRatesCellStyleLevel { get; }

        public abstract DealingRateCellStyle DefaultDealingRateCellStyle { get; }

        /// <summary>How a click on a price places an order, unless a cell allows single clicks only.</summary>
        public abstract OrderTriggerMode PlaceOrderTriggerMode { get; }

        /// <summary>True while the components are shown in a designer.</summary>
        public abstract bool DesignMode { get; }

        /// <summary>False for a quotes-only application, where no order can be placed.</summary>
        public abstract bool IsTradableApplication { get; }
    }

    /// <summary>The platform's constants; the program sets those it changes at its start.</summary>
    public class ApplicationConstants : ApplicationConstantsBase
    {
        private SynchronizationContext synchronizer;

        public override Icon ApplicationIcon { get { return ApplicationConfiguration.Images.ApplicationIcon; } }

        /// <summary>The context of the thread that first asks for it: the UI thread.</summary>
        public override SynchronizationContext Synchronizer
        {
            get { return synchronizer ?? (synchronizer = SynchronizationContext.Current ?? new SynchronizationContext()); }
        }

        /// <summary>The history the charts load, e.g. a <see cref="TickHistoryService"/> over the server's symbols.</summary>
        public IChartHistoryService HistoryService { get; set; }
        public override IChartHistoryService ChartHistoryService { get { return HistoryService; } }

        /// <summary>The difference between the server's clock and this machine's.</summary>
        public TimeSpan ServerTimeOffset { get; set; }
        public override DateTime ServerMessageTime { get { return DateTime.UtcNow + ServerTimeOffset; } }

        public override bool DontAskConfirmationB4PlaceOrder { get { return false; } }

        public override AppLocalizer Localizer { get { return AppLocalizer.Default; } }

        public override DealingRatesCellStyleLevel DefaultDealingRatesCellStyleLevel { get { return DealingRatesCellStyleLevel.Level1; } }

        public override DealingRateCellStyle DefaultDealingRateCellStyle { get { return DealingRateCellStyle.Original; } }

        public OrderTriggerMode TriggerMode { get; set; } = OrderTriggerMode.Double;
        public override OrderTriggerMode PlaceOrderTriggerMode { get { return TriggerMode; } }

        public override bool DesignMode { get { return false; } }

        public override bool IsTradableApplication { get { return true; } }
    }
}
