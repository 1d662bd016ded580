/*
 * Multi-binding converter that picks a DealingRateCellStyleWithLevel from three bound inputs: the
 * cell style level, the base cell style and the control mode. The base style chooses the branch.
 * Original, Bordered and NormalWithChart then vary by whether the mode is one of the order-ticket
 * modes, and Original also varies by level. A value of the wrong type, or a base style with no
 * case, yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
public class CurrentStyleLevelConvertor : IMultiValueConverter
{
public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
{
// The values arrive in the order of the multi-binding's child bindings: level, base style, then
// mode. A null or unset value fails its type test.
if (!(values[0] is MelnoNor.Trading.DealingRates.DealingRatesCellStyleLevel)
|| !(values[1] is MelnoNor.Trading.DealingRates.DealingRateCellStyle)
|| !(values[2] is DealingRateControlMode))
{
return null;
}
MelnoNor.Trading.DealingRates.DealingRatesCellStyleLevel level = (MelnoNor.Trading.DealingRates.DealingRatesCellStyleLevel)values[0];
MelnoNor.Trading.DealingRates.DealingRateCellStyle priceCellType = (MelnoNor.Trading.DealingRates.DealingRateCellStyle)values[1];
DealingRateControlMode mode = (DealingRateControlMode)values[2];
switch (priceCellType)
{
case Trading.DealingRates.DealingRateCellStyle.BoundedTagged:
return MelnoNor.Trading.DealingRates.DealingRateCellStyleWithLevel.BoundedTagged;
case Trading.DealingRates.DealingRateCellStyle.TimeTagedged:
return MelnoNor.Trading.DealingRates.DealingRateCellStyleWithLevel.TimeTagedged;
case Trading.DealingRates.DealingRateCellStyle.Original:
// For Original, any of the three order-ticket modes overrides the level and yields the OrderTicket
// style.
if (mode==DealingRateControlMode.OrderTicketMode || mode==DealingRateControlMode.OrderTicketOrderPlaceMode || mode == DealingRateControlMode.OrderTicketAdvanceMode)
{
return MelnoNor.Trading.DealingRates.DealingRateCellStyleWithLevel.OrderTicket;
}
// Only Level0 maps to the Level0 style; every other level value falls through to Level1.
switch (level)
{
case MelnoNor.Trading.DealingRates.DealingRatesCellStyleLevel.Level0:
return MelnoNor.Trading.DealingRates.DealingRateCellStyleWithLevel.Level0;
default:
return MelnoNor.Trading.DealingRates.DealingRateCellStyleWithLevel.Level1;
}
case Trading.DealingRates.DealingRateCellStyle.High:
return MelnoNor.Trading.DealingRates.DealingRateCellStyleWithLevel.High;
case Trading.DealingRates.DealingRateCellStyle.Low:
return MelnoNor.Trading.DealingRates.DealingRateCellStyleWithLevel.Low;
case Trading.DealingRates.DealingRateCellStyle.Bordered:
if (mode == DealingRateControlMode.OrderTicketMode || mode == DealingRateControlMode.OrderTicketOrderPlaceMode || mode == DealingRateControlMode.OrderTicketAdvanceMode)
{
return MelnoNor.Trading.DealingRates.DealingRateCellStyleWithLevel.BorderedOrderTicket;
}
return MelnoNor.Trading.DealingRates.DealingRateCellStyleWithLevel.Bordered;
case Trading.DealingRates.DealingRateCellStyle.NormalWithChart:
// Unlike Original and Bordered, NormalWithChart separates the order-ticket modes, giving advance
// mode its own chart variant.
if (mode == DealingRateControlMode.OrderTicketMode || mode == DealingRateControlMode.OrderTicketOrderPlaceMode)
{
return MelnoNor.Trading.DealingRates.DealingRateCellStyleWithLevel.NormalWithChartOrderTicket;
}
if (mode == DealingRateControlMode.OrderTicketAdvanceMode)
{
return MelnoNor.Trading.DealingRates.DealingRateCellStyleWithLevel.NormalWithChartAdvanceOrderTicket;
}
return MelnoNor.Trading.DealingRates.DealingRateCellStyleWithLevel.NormalWithChart;
default:
return null;
}
}
public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
{
// Returns the value only if it is a string array, otherwise null; no conversion back to the source
// types is attempted.
string[] val = value as string[];
return val;
}
}
}
