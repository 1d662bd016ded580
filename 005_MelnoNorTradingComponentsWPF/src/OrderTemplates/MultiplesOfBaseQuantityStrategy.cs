using System;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    /// <summary>
    /// Gives each order its base quantity times the configured quantity, e.g. a base of 2 lots
    /// with a multiple of 3 gives 6.
    /// </summary>
    public class MultiplesOfBaseQuantityStrategy : ITemplateQuantityCalcualationStrategy
    {
        private readonly OrderTemplatesConfiguration configuration;

        public MultiplesOfBaseQuantityStrategy(OrderTemplatesConfiguration configuration)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");
            this.configuration = configuration;
        }

        public double Calculate(TemplateOrder order)
        {
            return order.BaseQuantity * configuration.Quantity;
        }
    }
}
