using System.Globalization;

namespace MelnoNor.Trading.Utilities
{
    public static class StringConstants
    {
        /// <summary>The fixed-point format with the given count of decimals, e.g. 5 gives "F5".</summary>
        public static string FixedNumberformat(byte dotPosition)
        {
            return "F" + dotPosition.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A price split for display: the prefix, the big digits (pips) and the small last digits.</summary>
    public class PriceData
    {
        public PriceData(string prefixPrice, string mostSignificantDigits, string leastSignificantDigits)
        {
            PrefixPrice = prefixPrice;
            MostSignificantDigits = mostSignificantDigits;
            LeastSignificantDigits = leastSignificantDigits;
        }

        public string PrefixPrice { get; }
        public string MostSignificantDigits { get; }
        public string LeastSignificantDigits { get; }
    }

    public class PriceDataParser
    {
        /// <summary>
        /// Splits a formatted price by its digits from the right: the last leastLength digits, the
        /// mostLength digits before them, and the rest with any separator. E.g. "1.23456" with 2 and 1
        /// gives "1.23", "45" and "6".
        /// </summary>
        public PriceData Parse(string price, int mostLength, int leastLength)
        {
            price = price ?? string.Empty;
            int least = DigitsStart(price, price.Length, leastLength);
            int most = DigitsStart(price, least, mostLength);
            return new PriceData(price.Substring(0, most), price.Substring(most, least - most), price.Substring(least));
        }

        /// <summary>The index where the last count digits before end start.</summary>
        private static int DigitsStart(string price, int end, int count)
        {
            int i = end;
            while (count > 0 && i > 0)
            {
                i--;
                if (char.IsDigit(price[i])) { count--; }
            }
            return i;
        }
    }
}
