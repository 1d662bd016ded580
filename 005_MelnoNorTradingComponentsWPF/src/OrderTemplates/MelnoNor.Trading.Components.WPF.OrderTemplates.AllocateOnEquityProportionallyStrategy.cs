using System;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    /// Allocates the order proportionally to account's equity.
    /// </summary>
    /// <remarks>
    /// <para>
    /// If you have three accounts with equity value of 50'000, 100'000 and 150'000 and want to place order with quantity
    /// of 100 lots, the algorithm will allocate 17, 33 and 50 lots to each account respectively.
    /// </para>
    /// </remarks>
    public class AllocateOnEquityProportionallyStrategy: ITemplateQuantityCalcualationStrategy
    {
        private readonly OrderTemplatesConfiguration configuration;

        /// <summary>
        /// Initializes a new instance of the <see cref="AllocateOnEquityProportionallyStrategy"/> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <remarks>
        /// <exception cref="ArgumentNullException"><paramref name="configuration"/> is <see langword="null" />.</exception>
        /// </remarks>
        public AllocateOnEquityProportionallyStrategy( OrderTemplatesConfiguration configuration )
        {
            if (configuration==null) throw new ArgumentNullException( "configuration" );
            this.configuration = configuration;
        }

        /// <summary>
        /// Calculates the required quantity.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <returns>Calculated quantity.</returns>
        public double Calculate( TemplateOrder order )
        {
            // This strategy does not use the percentage base: Configuration.Quantity is split
            // among accounts by their share of configuration.TotalEquity.
            var account = order.Account;
            var symbol = order.Symbol;

            // make sure we have proper Equity amount to calculate
            if ((decimal)account.Equity==0) return 0;

            // Calculate relative portion
            var contribution = account.Equity / configuration.TotalEquity;
            // For example, with equity of 50000 out of a total of 300000 and a quantity of 100,
            // the result is about 16.67. The value is not rounded, and the shares add up to the
            // full quantity only when TotalEquity is the sum of the equity of the accounts taking
            // part.
            return contribution * configuration.Quantity;
        }
    }
}
