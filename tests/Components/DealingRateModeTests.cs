using System;
using MelnoNor.Trading.Components.WPF.DealingRates;
using Xunit;

namespace MelbeLor.Tests.Components
{
    public class DealingRateModeTests
    {
        [Theory]
        [InlineData(DealingRateControlMode.PanelMode, true, true, true)]
        [InlineData(DealingRateControlMode.WindowMode, false, false, false)]
        [InlineData(DealingRateControlMode.OrderTicketMode, false, false, false)]
        public void OnlyThePanelIsFilledFromTemplatesScrolledAndSaved(DealingRateControlMode mode, bool template, bool scroll, bool save)
        {
            var property = DealingRateControlFactory.GetControlProperty(mode);
            Assert.Equal(template, property.CanPopulateSymbolsFromTemplate);
            Assert.Equal(scroll, property.CanShowVerticalScrollbar);
            Assert.Equal(save, property.IsElligibleToSerialize);
        }

        // The cells' switches (DealingRateCellPropertyFactory) implement an interface with a WPF
        // Geometry member, so Mono can't load them without WPF; they aren't tested here.
        [Fact]
        public void AnUnknownModeIsRefused()
        {
            Assert.Throws<NotImplementedException>(() => DealingRateControlFactory.GetControlProperty((DealingRateControlMode)99));
        }
    }
}
