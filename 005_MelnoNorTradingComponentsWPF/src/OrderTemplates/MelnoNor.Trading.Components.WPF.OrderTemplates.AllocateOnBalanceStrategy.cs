using System;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    /// Alocates based on available <see cref="Account"/> balance.
    /// </summary>
    public class AllocateOnBalanceStrategy: PercentageCalculationStrategyBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AllocateOnBalanceStrategy"/> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <remarks>
        /// <exception cref="ArgumentNullException"><paramref name="configuration"/> is <see langword="null" />.</exception>
        /// </remarks>
        public AllocateOnBalanceStrategy( OrderTemplatesConfiguration configuration ) : base( configuration )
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
            // Configuration.Quantity is read as a percentage of balance and divided by the
            // contract size. For example, a balance of 10000 at 5 percent with a contract size of
            // 100 gives 500 / 100 = 5.
            var result = PercentageOf( account.Balance, Configuration.Quantity, symbol.ContractSize );
            return result;
        }
    }
}
