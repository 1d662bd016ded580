/*
 * Mutable data holder for an account, symbol, order type, quantity and quantity type; it has no
 * behavior of its own.
 */
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public class OrderTemplateSettings
    {
        public Account Account { get; set; }
        public Symbol Symbol { get; set; }
        public OrderType OrderType { get; set; }
        public double Quantity { get; set; }
        public TemplateQuantityType QuantityType { get; set; }
    }
}
