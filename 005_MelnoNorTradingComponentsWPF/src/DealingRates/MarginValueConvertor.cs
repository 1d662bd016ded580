/*
 * Turns a bound double into a Thickness used as a left-only margin, with zero top, right and
 * bottom. The input must be a boxed double, or the cast throws.
 */
using System;
using System.Windows;
using System.Windows.Data;
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
public class MarginValueConvertor : IValueConverter
{
public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
{
double val = (double)value;
Thickness thickness = new Thickness(val, 0, 0, 0);
return thickness;
}
public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
{
return DependencyProperty.UnsetValue;
}
}
}
