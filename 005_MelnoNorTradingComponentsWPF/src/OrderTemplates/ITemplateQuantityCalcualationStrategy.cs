/*
 * Quantity strategy for a single template order, taking no configuration per call.
 */
namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public interface ITemplateQuantityCalcualationStrategy
    {
        double Calculate(TemplateOrder order);
    }
}
