using System;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    /// <see cref="ITemplateQuantityCalcualationStrategy"/> which calculates based on percentage of source value.
    /// </summary>
    public abstract class PercentageCalculationStrategyBase : ITemplateQuantityCalcualationStrategy
    {
        private readonly OrderTemplatesConfiguration configuration;

        /// <summary>
        /// Calculates the required quantity.
        /// </summary>
        /// <param name="order">The order to calculate quantity for.</param>
        /// <returns>
        /// Calculated quantity of the trade.
        /// </returns>
        public double Calculate( TemplateOrder order )
        {
            // Calculate is not virtual, so every subclass goes through this entry point and only
            // replaces CalculateInternal.
            return CalculateInternal(order);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PercentageCalculationStrategyBase"/> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <remarks>
        /// <exception cref="ArgumentNullException"><paramref name="configuration"/> is <see langword="null" />.</exception>
        /// </remarks>
        protected PercentageCalculationStrategyBase(OrderTemplatesConfiguration configuration)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");
            this.configuration = configuration;
        }

        /// <summary>
        /// Calculates the required quantity.
        /// </summary>
        /// <param name="order">The order to calculate quantity for.</param>
        /// <returns>
        /// Calculated quantity of the trade.
        /// </returns>
        protected abstract double CalculateInternal( TemplateOrder order );

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <value>The configuration.</value>
        protected OrderTemplatesConfiguration Configuration
        {
            get { return configuration; }
        }

        /// <summary>
        /// Calculates based on the percentage value of <paramref name="sourceAmount"/>.
        /// </summary>
        /// <param name="sourceAmount">Amount to calculate.</param>
        /// <param name="requiredPercentage">The required percentage.</param>
        /// <param name="divisor">The divisor.</param>
        /// <returns>Total amount.</returns>
        /// <exception cref="InvalidOperationException">Invalid percentage specified</exception>
        protected double PercentageOf(double sourceAmount, double requiredPercentage, double divisor)
        {
            // A negative percentage throws instead of returning a negative quantity. Values above
            // 100 are accepted.
            if (requiredPercentage < 0 )
            {
                throw new InvalidOperationException("Invalid percentage specified");
            }
            // Comparing as decimal means a percentage of exactly zero returns 0 before any
            // division, so a divisor of zero does not matter in that case.
            if ( (decimal)requiredPercentage == 0 )
            {
                return 0;
            }
            double result = (sourceAmount / 100) * requiredPercentage;
            // The divisor is not checked. With a non-zero percentage, a divisor of zero gives
            // infinity, or NaN when the amount is zero.
            result = result / divisor;
            return result;
        }
    }
}
