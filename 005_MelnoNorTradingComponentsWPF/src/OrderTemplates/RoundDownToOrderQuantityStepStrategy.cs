/*
 * Decorator that takes the quantity from an inner strategy and rounds it down to the order
 * quantity step in the account group's settings for the order's symbol. If no settings exist or
 * the step is zero, it rounds down to a whole number instead.
 */
using System;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates {
    public class RoundDownToOrderQuantityStepStrategy:ITemplateQuantityCalcualationStrategy
    {
        private readonly ITemplateQuantityCalcualationStrategy strategy;
        public RoundDownToOrderQuantityStepStrategy(ITemplateQuantityCalcualationStrategy strategy)
        {
            if (strategy == null) throw new ArgumentNullException("strategy");
            this.strategy = strategy;
        }
        public double Calculate(TemplateOrder order)
        {
            var account = order.Account;
            var symbol = order.Symbol;
            var quantity = strategy.Calculate(order);
            // The remainder is taken in decimal so binary rounding does not leave a tiny leftover,
            // e.g. 0.3 with a step of 0.1 stays 0.3. The conversion throws OverflowException for
            // NaN, infinity or values outside the decimal range.
            var quantityInDecimal = (decimal)quantity;
            if (quantityInDecimal == 0)
            {
                return 0;
            }
            var orderSetting = account.Group.TryGetGroupSettings(symbol.Id);
            if (orderSetting == null || (decimal)orderSetting.OrderQuantityStep == 0)
            {
                return Math.Floor(quantity);
            }
            // Example: a quantity of 17.3 with a step of 5 leaves 2.3, so 15 is returned. For a
            // negative quantity the remainder keeps the sign, so the result moves toward zero.
            var leftOverToRoundDown = quantityInDecimal % (decimal)orderSetting.OrderQuantityStep;
            return (double)(quantityInDecimal-leftOverToRoundDown);
        }
    }
}
