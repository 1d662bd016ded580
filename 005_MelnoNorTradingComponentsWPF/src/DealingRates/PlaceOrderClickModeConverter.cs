/*
 * Converts between an OrderTriggerMode value and its integer value for a WPF binding. Convert
 * yields the enum's underlying integer, or 0 for any other input, and ConvertBack turns an integer
 * back into the enum.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    public class PlaceOrderClickModeConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is MelnoNor.Trading.Trade.OrderTriggerMode)
            {
                MelnoNor.Trading.Trade.OrderTriggerMode mode = (MelnoNor.Trading.Trade.OrderTriggerMode)value;
                return (int)mode;
            }
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int index = (int)value;
            string enumText = index.ToString();
            // Enum.Parse accepts numeric text, so index 2 becomes "2" and parses to the member
            // whose underlying value is 2.
            MelnoNor.Trading.Trade.OrderTriggerMode mode = (MelnoNor.Trading.Trade.OrderTriggerMode)Enum.Parse(targetType, enumText);
            return mode;
        }
    }
}
