/*
 * Chooses a quantity-calculation strategy from the configuration's quantity type. The four
 * allocation types are wrapped in a rounding-down step strategy. The multiples-of-base and copy
 * types are returned without that wrapper.
 */
using System;
using MelnoNor.Trading.Components.WPF.ViewModels;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public class TemplateQuantityCalcualationStrategyFactory : ITemplateQuantityCalcualationStrategyFactory
    {
        public ITemplateQuantityCalcualationStrategy Create(OrderTemplatesConfiguration configuration)
        {
            switch (configuration.QuantityType)
            {
                case TemplateQuantityType.AllocateOnMargin:
                    // Each allocation strategy keeps the configuration it was built with, and the
                    // wrapper adjusts that strategy's result.
                    return new RoundDownToOrderQuantityStepStrategy(new AllocateOnMarginStrategy(configuration));
                case TemplateQuantityType.AllocateOnEquity:
                    return new RoundDownToOrderQuantityStepStrategy(new AllocateOnEquityStrategy(configuration));
                case TemplateQuantityType.AllocateOnBalance:
                    return new RoundDownToOrderQuantityStepStrategy(new AllocateOnBalanceStrategy(configuration));
                case TemplateQuantityType.AllocateMultiplesOfBaseQuantity:
                    // The multiples and copy strategies are not wrapped in the rounding strategy.
                    return new MultiplesOfBaseQuantityStrategy(configuration);
                case TemplateQuantityType.CopyQuantity:
                    return new CopyQuantityStrategy(configuration);
                case TemplateQuantityType.AllocateOnEquityProportionally:
                    return new RoundDownToOrderQuantityStepStrategy(new AllocateOnEquityProportionallyStrategy(configuration));
                default:
                    // Any quantity type that has no case here fails, rather than falling back to a
                    // default strategy.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
