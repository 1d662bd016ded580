/*
 * Mutable settings that OrderTemplateQuantityCalculator receives: four selection flags, the
 * account, symbol, order type, quantity, quantity type and total equity. The calculator rejects a
 * QuantityType of None and passes the whole object to the strategy factory.
 */
using MelnoNor.Trading.Trade;
using MelnoNor.Trading.Data;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public class OrderTemplatesConfiguration
    {
        public bool IsAccountSelected
        {
            get;
            set;
        }
        public bool IsSymbolSelected {
            get;
            set;
        }
        public bool IsOrderTypeSelected {
            get;
            set;
        }
        public bool IsQuantitySelected {
            get;
            set;
        }
        public Account Account { get; set; }
        public Symbol Symbol {
            get;
            set;
        }

        public OrderType OrderType {
            get;
            set;
        }
        public double Quantity {
            get;
            set;
        }

        public TemplateQuantityType QuantityType { get; set; }

        public double TotalEquity { get; set; }
    }
}
