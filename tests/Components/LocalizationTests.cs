/*
 * Checks that localized strings resolve through AppLocalizer.Default by enum or raw uint id, that
 * unknown ids give an empty string, and that every OrderTriggerMode has a distinct display name.
 */
using System.Linq;
using MelnoNor.Trading.Extensions;
using MelnoNor.Trading.Helpers;
using MelnoNor.Trading.Localization;
using MelnoNor.Trading.Trade;
using Xunit;

namespace MelbeLor.Tests.Components
{
    public class LocalizationTests
    {
        [Fact]
        public void StringsComeFromTheApplicationResources()
        {
            Assert.Equal("Manage Symbols", AppLocalizer.Default.GetString(LocalizationId.ManageSymbols));
            Assert.Equal("Order Placement Mode", AppLocalizer.Default.GetString((uint)LocalizationId.OrderPlacementMode));
            // Both LocalizationId.None and an id with no resource (999) return an empty string
            // instead of throwing, and IsValid rejects 999.
            Assert.Equal(string.Empty, AppLocalizer.Default.GetString(LocalizationId.None));
            Assert.Equal(string.Empty, AppLocalizer.Default.GetString(999u));
            Assert.False(LocalizationIdEx.IsValid((LocalizationId)999));
        }

        [Fact]
        public void EachOrderTriggerModeHasItsOwnName()
        {
            var modes = EnumHelper.GetValues<OrderTriggerMode>().ToList();
            var names = modes.Select(m => AppLocalizer.Default.GetString(m.ToLocalization())).ToList();

            Assert.Equal(5, modes.Count); // aliases such as SingleClick don't repeat a mode
            // Comparing the count with the distinct count fails as soon as two modes share a
            // display name.
            Assert.Equal(names.Count, names.Distinct().Count());
            Assert.Equal("Single click", AppLocalizer.Default.GetString(OrderTriggerMode.SingleClick.ToLocalization()));
        }
    }
}
