/*
 * Checks a configuration and an order, then asks the factory for a strategy built from that
 * configuration and returns the quantity it calculates. A new strategy is requested on every call.
 */
using System;


namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public class OrderTemplateQuantityCalculator:IOrderTemplateQuantityCalculator
    {
        private readonly ITemplateQuantityCalcualationStrategyFactory calcualationStrategyFactory;
        public OrderTemplateQuantityCalculator(ITemplateQuantityCalcualationStrategyFactory calcualationStrategyFactory)
        {
            if (calcualationStrategyFactory == null) throw new ArgumentNullException("calcualationStrategyFactory");
            this.calcualationStrategyFactory = calcualationStrategyFactory;
        }
        /// <summary>
        /// Throws ArgumentNullException for a null configuration or order, and ArgumentException
        /// for a missing symbol or account or a QuantityType of None. None of the arguments are
        /// changed.
        /// </summary>
        public double CalculateQuantity(OrderTemplatesConfiguration configuration,TemplateOrder order)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");
            if (order == null) throw new ArgumentNullException("order");
            if (order.Symbol == null)
                throw new ArgumentException("order.Symbol is invalid");
            if (order.Account == null)
                throw new ArgumentException("order.Account is invalid");
            if (configuration.QuantityType == TemplateQuantityType.None)
                throw new ArgumentException("configuration.QuantityType isn't valid");
            var calculationStrategy = calcualationStrategyFactory.Create(configuration);
            var quantity = calculationStrategy.Calculate(order);
            return quantity;
        }
    }
}
