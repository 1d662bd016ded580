/*
 * Contract that applies one template configuration to a whole sequence of template orders.
 */
using System.Collections.Generic;



namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public interface ITemplateOrdersConfigurator
    {
        void Configure(OrderTemplatesConfiguration configuration, IEnumerable<TemplateOrder> orders);
    }
}
