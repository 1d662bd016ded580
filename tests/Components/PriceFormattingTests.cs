/*
 * Checks how a Symbol's bid is rounded to its digit count and split by PriceDataParser into big
 * figure, pips and fraction, and how the quantity combo box steps from a minimum to a maximum.
 */
using System;
using MelnoNor.Trading.Components.Helpers;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Utilities;
using Xunit;

namespace MelbeLor.Tests.Components
{
    public class PriceFormattingTests
    {
        [Theory]
        [InlineData(5, 1.234567, "1.23457", "1.23", "45", "7")]  // fractional pip after the big figure
        [InlineData(4, 0.98766, "0.9877", "0.98", "77", "")]     // even decimals: no fractional pip
        public void ASymbolsPriceSplitsIntoBigFigurePipsAndFraction(byte digits, double bid, string formatted, string prefix, string pips, string fraction)
        {
            var symbol = new Symbol(1, "X", "X", digits);
            symbol.UpdatePrice(bid, bid, DateTime.UtcNow);

            // The parser takes the formatted string plus the symbol's own digit lengths; with 5
            // digits, 1.234567 rounds to 1.23457 and splits into 1.23, 45 and 7.
            PriceData data = new PriceDataParser().Parse(symbol.FormattedBid, symbol.MostSignificantDigitLength, symbol.LeastSignificantDigitLength);

            Assert.Equal(formatted, symbol.FormattedBid);
            Assert.Equal(formatted, symbol.Bid.ToString(StringConstants.FixedNumberformat(digits)));
            Assert.Equal(new[] { prefix, pips, fraction }, new[] { data.PrefixPrice, data.MostSignificantDigits, data.LeastSignificantDigits });
        }

        [Fact]
        public void QuantityChoicesStepExactlyAndEndAtTheMaximum()
        {
            Assert.Equal(new[] { 0.1, 0.2, 0.3, 0.4, 0.5 }, ComboBoxHelper.PopulateQuantityComboboxItems(0.1, 0.5, 0.1, true));
            // From 1 in steps of 3 the next value, 7, passes 5, so the last argument decides
            // whether the maximum 5 is appended after 4.
            Assert.Equal(new[] { 1.0, 4.0, 5.0 }, ComboBoxHelper.PopulateQuantityComboboxItems(1, 5, 3, true));
            Assert.Equal(new[] { 1.0, 4.0 }, ComboBoxHelper.PopulateQuantityComboboxItems(1, 5, 3, false));
        }
    }
}
