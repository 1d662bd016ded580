using System;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    /// Alocates based on available <see cref="Account"/> equity.
    /// </summary>
    public class AllocateOnEquityStrategy: PercentageCalculationStrategyBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AllocateOnEquityStrategy"/> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <remarks>
        /// <exception cref="ArgumentNullException"><paramref name="configuration"/> is <see langword="null" />.</exception>
        /// </remarks>
        public AllocateOnEquityStrategy( OrderTemplatesConfiguration configuration ) : base( configuration )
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
            // This works like the balance strategy but is based on equity. For example, equity of
            // 20000 at 10 percent with a contract size of 1000 gives 2000 / 1000 = 2.
            var result = PercentageOf(account.Equity, Configuration.Quantity, symbol.ContractSize);
            return result;
        }
    }
}
