// Stand-in for DevExpress.Xpf.Editors: CheckEdit, ComboBoxEdit and SpinEdit over the WPF check box,
// combo box and text box, with their values as dependency properties; called members only.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// Adds nothing to the WPF check box, so the toolkit's editor members, such as EditValue, are
    /// absent here.
    /// </summary>
    public class CheckEdit : CheckBox
    {
    }

    /// <summary>A combo box whose EditValue is the selected item.</summary>
    public class ComboBoxEdit : ComboBox
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(ComboBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ComboBoxEdit)d).SelectedItem = e.NewValue));

        public static readonly DependencyProperty IsTextEditableProperty = DependencyProperty.Register(
            "IsTextEditable", typeof(bool), typeof(ComboBoxEdit),
            new PropertyMetadata(true, (d, e) => ((ComboBoxEdit)d).IsEditable = (bool)e.NewValue));

        public ComboBoxEdit() { IsEditable = true; }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public bool IsTextEditable
        {
            get { return (bool)GetValue(IsTextEditableProperty); }
            set { SetValue(IsTextEditableProperty, value); }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            EditValue = SelectedItem;
        }
    }

    /// <summary>A number box: EditValue is the number typed, never below MinValue.</summary>
    public class SpinEdit : TextBox
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(SpinEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((SpinEdit)d).ShowValue()));

        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            "MinValue", typeof(decimal?), typeof(SpinEdit), new PropertyMetadata(null));

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public decimal? MinValue
        {
            get { return (decimal?)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        private void ShowValue()
        {
            string text = Convert.ToString(EditValue, CultureInfo.CurrentCulture);
            if (Text != text) { Text = text; }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            decimal value;
            // Only typed text changes the value, since this stub has none of the spin buttons of
            // the toolkit's SpinEdit.
            if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
            {
                if (MinValue.HasValue && value < MinValue.Value) { value = MinValue.Value; }
                EditValue = value;
            }
        }
    }
}
