using System;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    /// <see cref="ITemplateQuantityCalcualationStrategy"/> implementation which simply copies the quantity.
    /// </summary>
    public class CopyQuantityStrategy: ITemplateQuantityCalcualationStrategy
    {
        private readonly OrderTemplatesConfiguration configuration;
        /// <summary>
        /// Initializes a new instance of the <see cref="CopyQuantityStrategy"/> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <remarks>
        /// <exception cref="ArgumentNullException"><paramref name="configuration"/> is <see langword="null" />.</exception>
        /// </remarks>
        public CopyQuantityStrategy( OrderTemplatesConfiguration configuration)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");
            this.configuration = configuration;
 
        }

        /// <summary>
        /// Calculates the required quantity.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <returns>Calculated quantity.</returns>
        /// <remarks>
        /// Method simply copies the configuration quantity without any change.
        /// </remarks>
        public double Calculate(TemplateOrder order)
        {
            // The quantity is the same for every account, whatever the account or symbol, and no
            // checks are made on it.
            return configuration.Quantity;
        }
    }
}
