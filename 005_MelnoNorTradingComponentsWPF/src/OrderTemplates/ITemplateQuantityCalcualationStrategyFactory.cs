/*
 * Creates a quantity strategy from a configuration; that strategy then calculates each order.
 */
namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public interface ITemplateQuantityCalcualationStrategyFactory
    {
        ITemplateQuantityCalcualationStrategy Create(OrderTemplatesConfiguration configuration);
    }
}
