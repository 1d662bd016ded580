/*
 * Contract that turns a template configuration and one order into a quantity.
 */
namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public interface IOrderTemplateQuantityCalculator
    { 
        double CalculateQuantity(OrderTemplatesConfiguration configuration,TemplateOrder order);
    }


    
}
