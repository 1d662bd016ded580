/*
 * Checks how the template quantity calculator sizes orders for one symbol with a contract size of
 * 1000. Each account's group has a setting for that symbol with a chosen quantity step and an
 * initial margin of 50. Every test builds a fresh calculator and verifies one area: each quantity
 * type's formula, rounding down to the step, the fallbacks when a setting, step or margin is
 * missing, and the inputs that are refused.
 */
using System;
using MelnoNor.Trading.Components.WPF.OrderTemplates;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Settings;
using MelnoNor.Trading.Trade;
using Xunit;

namespace MelbeLor.Tests.Components
{
    public class OrderTemplateQuantityTests
    {
        /// <summary>
        /// ContractSize 1000 is the divisor in the equity and balance cases below.
        /// </summary>
        private static readonly Symbol Eur = new Symbol(7, "EUR/USD", "Euro", 5) { ContractSize = 1000 };

        private static Account NewAccount(int id, double equity, double balance, double margin, double step)
        {
            var group = new Group();
            // InitialMargin 50 is the per-unit cost used by AllocateOnMargin.
            group.SetGroupSettings(Eur.Id, new SymbolSetting { OrderQuantityStep = step, InitialMargin = 50 });
            return new Account(id, group) { Equity = equity, Balance = balance, AvailableMargin = margin };
        }

        private static TemplateOrder Order(Account account, double baseQuantity = 0)
        {
            return new TemplateOrder { Account = account, Symbol = Eur, BaseQuantity = baseQuantity };
        }

        private static double Calculate(TemplateQuantityType type, double quantity, TemplateOrder order, double totalEquity = 0)
        {
            var configuration = new OrderTemplatesConfiguration { QuantityType = type, Quantity = quantity, TotalEquity = totalEquity };
            return new OrderTemplateQuantityCalculator(new TemplateQuantityCalcualationStrategyFactory()).CalculateQuantity(configuration, order);
        }

        [Fact]
        public void ConfiguringAllocatesEachAccountItsShareRoundedDownToTheStep()
        {
            var small = Order(NewAccount(1, 10000, 0, 0, 0.5));
            var large = Order(NewAccount(2, 30000, 0, 0, 0.5));
            var configurator = new TemplateOrdersConfigurator(new OrderTemplateQuantityCalculator(new TemplateQuantityCalcualationStrategyFactory()));

            // IsQuantitySelected is set. Each share is that account's equity over the 40000 total.
            configurator.Configure(new OrderTemplatesConfiguration
            {
                IsQuantitySelected = true,
                QuantityType = TemplateQuantityType.AllocateOnEquityProportionally,
                Quantity = 10.3
            }, new[] { small, large });

            Assert.Equal(2.5, small.CalculatedQuantity); // 10.3 * 1/4 = 2.575
            Assert.Equal(7.5, large.CalculatedQuantity); // 10.3 * 3/4 = 7.725
        }

        [Theory]
        [InlineData(TemplateQuantityType.AllocateOnEquity, 50, 25)]    // 50% of 50000 / 1000
        [InlineData(TemplateQuantityType.AllocateOnBalance, 10, 2)]    // 10% of 20000 / 1000
        [InlineData(TemplateQuantityType.AllocateOnMargin, 25, 40)]    // 25% of 8000 / 50 per unit
        [InlineData(TemplateQuantityType.AllocateMultiplesOfBaseQuantity, 3, 4.5)] // 1.5 * 3
        [InlineData(TemplateQuantityType.CopyQuantity, 3.7, 3.7)]
        public void EachQuantityTypeHasItsRule(TemplateQuantityType type, double quantity, double expected)
        {
            // All rows use step 1, yet the CopyQuantity and base-multiple rows keep fractions such
            // as 4.5. This shows that those two types are not rounded to the step.
            Assert.Equal(expected, Calculate(type, quantity, Order(NewAccount(1, 50000, 20000, 8000, 1), 1.5)), 9);
        }

        [Fact]
        public void RoundingFallsBackToWholeUnitsWithoutAGroupSettingOrStep()
        {
            var noSetting = new TemplateOrder { Account = new Account(3, new Group()) { Equity = 12345 }, Symbol = Eur };
            // With no group setting, the value is rounded down to whole units.
            Assert.Equal(6.0, Calculate(TemplateQuantityType.AllocateOnEquity, 50, noSetting)); // 6.1725
            // 35000 * 1% / 1000 = 0.35, which rounds down to 0.3 with a step of 0.1.
            Assert.Equal(0.3, Calculate(TemplateQuantityType.AllocateOnEquity, 1, Order(NewAccount(1, 35000, 0, 0, 0.1))), 9);
            // A zero step also falls back to whole units, and 40 is already whole.
            Assert.Equal(40.0, Calculate(TemplateQuantityType.AllocateOnMargin, 25, Order(NewAccount(1, 0, 0, 8000, 0)))); // 2000 / 50
            var noMargin = NewAccount(1, 0, 0, 8000, 0.1);
            noMargin.Group.GetGroupSettings(Eur.Id).InitialMargin = 0;
            // An initial margin of zero yields 0 instead of dividing by it.
            Assert.Equal(0.0, Calculate(TemplateQuantityType.AllocateOnMargin, 25, Order(noMargin)));
        }

        [Fact]
        public void InvalidInputIsRefused()
        {
            Assert.Throws<ArgumentException>(() => Calculate(TemplateQuantityType.None, 1, Order(NewAccount(1, 1, 1, 1, 1))));
            // An order without an account is refused.
            Assert.Throws<ArgumentException>(() => Calculate(TemplateQuantityType.CopyQuantity, 1, new TemplateOrder { Symbol = Eur }));
            // A negative quantity is refused with InvalidOperationException, a different type from
            // the argument checks above.
            Assert.Throws<InvalidOperationException>(() => Calculate(TemplateQuantityType.AllocateOnEquity, -5, Order(NewAccount(1, 1, 1, 1, 1))));
        }
    }
}
