/*
 * Applies one shared template configuration to a batch of template orders. It first stores the
 * summed account equity of the batch on the configuration. Then, for each order, it overwrites the
 * account, symbol and order type when the matching flag is set, and fills in a calculated quantity
 * through the injected calculator when quantity is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelnoNor.Trading.Components.WPF.ViewModels;
using MelnoNor.Trading.Data;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public class TemplateOrdersConfigurator : ITemplateOrdersConfigurator
    {
        private readonly IOrderTemplateQuantityCalculator calculator;

        public TemplateOrdersConfigurator(IOrderTemplateQuantityCalculator calculator)
        {
            if (calculator == null) throw new ArgumentNullException("calculator");
            this.calculator = calculator;
        }

        public void Configure(OrderTemplatesConfiguration configuration, IEnumerable<TemplateOrder> orders)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");
            if (orders == null) throw new ArgumentNullException("orders");

            // The input is materialised once, so the sequence is enumerated a single time for both
            // the equity sum and the loop.
            IList<TemplateOrder> templateOrders = orders.ToList();
            // Equity is summed from each order's current account, before any account overwrite in
            // the loop, and is stored before any quantity is calculated.
            configuration.TotalEquity = templateOrders.Select(x => x.Account.Equity).Sum();

            foreach (TemplateOrder order in templateOrders)
            {
                //Account
                if (configuration.IsAccountSelected)
                {
                    order.Account = configuration.Account;
                }

                //Symbol
                if (configuration.IsSymbolSelected)
                {
                    order.Symbol = configuration.Symbol;
                }

                //OrderType
                if (configuration.IsOrderTypeSelected)
                {
                    order.OrderType = configuration.OrderType;
                }

                //Quantity
                if (configuration.IsQuantitySelected)
                {

                    // This runs after the account, symbol and order type changes, so the
                    // calculator receives the already-updated order.
                    order.CalculatedQuantity = calculator.CalculateQuantity(configuration, order);
                }
            }
        }
    }
}
