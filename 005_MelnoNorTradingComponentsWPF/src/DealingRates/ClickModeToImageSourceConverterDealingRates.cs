/*
 * Maps an OrderTriggerMode value to a pack URI string naming an image resource in the components
 * assembly, for a WPF binding to display. Each of the three known modes gets its own image. Any
 * other mode value, and any input that is not an OrderTriggerMode (null included), falls back to
 * the no-action image.
 */
using System;
using System.Windows;
using System.Windows.Data;
using MelnoNor.Trading.Trade;
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
public class ClickModeToImageSourceConverterDealingRates : IValueConverter
{
const string singleClickPath = "pack://application:,,,/MelnoNor.Trading.Components.WPF;component/Resources/SingleClick.png";
const string doubleClickPath = "pack://application:,,,/MelnoNor.Trading.Components.WPF;component/Resources/DoubleClick.png";
const string traditionalPath = "pack://application:,,,/MelnoNor.Trading.Components.WPF;component/Resources/TraditionalWindow.png";
const string noActionPath = "pack://application:,,,/MelnoNor.Trading.Components.WPF;component/Resources/None.png";
public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
{
if (value is OrderTriggerMode)
{
switch ((OrderTriggerMode)value)
{
case OrderTriggerMode.SingleClick:
return singleClickPath;
case OrderTriggerMode.DoubleClick:
return doubleClickPath;
case OrderTriggerMode.TraditionalWindow:
return traditionalPath;
default:
return noActionPath;
}
}
return noActionPath;
}
public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
{
// Two-way binding is not supported here: returning UnsetValue makes the binding leave its source
// unchanged.
return DependencyProperty.UnsetValue;
}
}
}
