/*
 * Spin-style quantity picker: a text box whose increment and decrement buttons step the value by
 * StepValue within MinimumValue and MaximumValue, shown with two decimals. currentTextBoxValue
 * holds the last accepted text, and both button clicks and typed edits check against it and write
 * it back. UpdateMinMax takes the range from the first and last ComboBoxItems entries, so that
 * list must be sorted ascending. Either UpdateMinMax or the range setters must run before clamping
 * works, since both bounds start at zero.
 */
using System.Windows;
using System.Windows.Controls;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
/// <summary>
/// Interaction logic for SpinModelComboBoxStyle2.xaml
/// </summary>
public partial class SpinModelComboBoxStyle2 : UserControl, IDealingRateComboBox
{
public static readonly DependencyProperty ComboBoxItemsProperty =
DependencyProperty.Register("ComboBoxItems", typeof(System.Collections.Generic.List<double>),
typeof(SpinModelComboBoxStyle2), new UIPropertyMetadata(new System.Collections.Generic.List<double>()));
public static readonly DependencyProperty StepValueProperty =
DependencyProperty.Register("StepValue", typeof(double),
typeof(SpinModelComboBoxStyle2), new UIPropertyMetadata(0.0));
private const string FormatString = "0.00";
private double maximumValue;
private double minimumValue;
/// <summary>
/// The constructor replaces this at once with MinimumValue formatted, which is zero at that point.
/// </summary>
private string currentTextBoxValue = "1";
public SpinModelComboBoxStyle2()
{
InitializeComponent();
SetTextBoxValue();
this.IncrementButton.Click += IncrementButton_Click;
this.DecrementButton.Click += DecrementButton_Click;
QuantityControl = this;
}
public System.Collections.Generic.List<double> ComboBoxItems
{
get { return (System.Collections.Generic.List<double>)GetValue(ComboBoxItemsProperty); }
set { SetValue(ComboBoxItemsProperty, value); }
}
public double StepValue
{
get { return (double)GetValue(StepValueProperty); }
set { SetValue(StepValueProperty, value); }
}
public double MaximumValue
{
get { return maximumValue; }
set { maximumValue = value; }
}
public double MinimumValue
{
get { return minimumValue; }
set { minimumValue = value; }
}
public System.Windows.Controls.Control QuantityControl
{
get;
set;
}
public object CurrentSelectedValue
{
get { return this.DisplayTextbox.Text; }
// The setter casts to string, so a non-string value throws.
set { this.DisplayTextbox.Text = (string)value; }
}
public object SelectedItem
{
// Returns the TextBox control itself, not its value.
get { return this.DisplayTextbox; }
}
private void DecrementButton_Click(object sender, RoutedEventArgs e)
{
if (System.Convert.ToDouble(currentTextBoxValue) - StepValue >= MinimumValue)
{
var textBoxValue = System.Convert.ToDouble(DisplayTextbox.Text);
textBoxValue = textBoxValue - StepValue;
currentTextBoxValue = textBoxValue.ToString(FormatString);
}
else
{
currentTextBoxValue = MinimumValue.ToString(FormatString);
}
DisplayTextbox.Text = currentTextBoxValue;
}
private void IncrementButton_Click(object sender, RoutedEventArgs e)
{
if (System.Convert.ToDouble(currentTextBoxValue) + StepValue <= MaximumValue)
{
var textBoxValue = System.Convert.ToDouble(DisplayTextbox.Text);
textBoxValue = textBoxValue + StepValue;
currentTextBoxValue = textBoxValue.ToString(FormatString);
}
else
{
currentTextBoxValue = maximumValue.ToString(FormatString);
}
DisplayTextbox.Text = currentTextBoxValue;
}
private void DisplayTextbox_TextChanged(object sender, TextChangedEventArgs e)
{
TextBox txt = sender as TextBox;
double val;
// Unparseable or out-of-range text reverts to the last accepted value. Valid text is kept but
// reformatted to two decimals.
if (double.TryParse(txt.Text, out val))
{
if (val >= MinimumValue && val <= MaximumValue)
{
currentTextBoxValue = val.ToString(FormatString);
}
}
txt.Text = currentTextBoxValue;
}
private void SetTextBoxValue()
{
currentTextBoxValue = MinimumValue.ToString(FormatString);
DisplayTextbox.Text = currentTextBoxValue;
}
internal void UpdateMinMax()
{
// A null or empty list leaves the previous range unchanged.
if (ComboBoxItems != null && ComboBoxItems.Count > 0)
{
minimumValue = ComboBoxItems[0];
maximumValue = ComboBoxItems[ComboBoxItems.Count - 1];
}
}
}
}
