using System;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    /// Alocates based on available <see cref="Account"/> available margin.
    /// </summary>
    public class AllocateOnMarginStrategy : PercentageCalculationStrategyBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AllocateOnMarginStrategy"/> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <remarks>
        /// <exception cref="ArgumentNullException"><paramref name="configuration"/> is <see langword="null" />.</exception>
        /// </remarks>
        public AllocateOnMarginStrategy(OrderTemplatesConfiguration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Calculates the required quantity.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <returns>Allocated quantity.</returns>
        protected override double CalculateInternal(TemplateOrder order)
        {
            var account = order.Account;
            var symbol = order.Symbol;
            // Group settings are looked up for this symbol's id, and the value returned may be
            // null.
            var groupSettings = account.Group.TryGetGroupSettings( symbol.Id );
            // if there's no group setting, we have no initial margin feedback
            if (groupSettings == null || (decimal)groupSettings.InitialMargin == 0) return 0;
            // initial margin is in per unit
            var result = PercentageOf(account.AvailableMargin, Configuration.Quantity, groupSettings.InitialMargin); 
            // Available margin is divided by the initial margin per unit. For example, 8000 at 25
            // percent with an initial margin of 50 gives 2000 / 50 = 40.
            return result;
        }
    }
}
