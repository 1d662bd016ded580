/*
 * A numeric spinner used as the lots input. It is a text box with up and down buttons, and its
 * value is kept within MinimumValue to MaximumValue and formatted with two decimals.
 * currentTextBoxValue holds the last accepted text. The buttons step it by StepValue, and typing
 * that is invalid or out of range puts the accepted text back. UpdateMinMax takes the bounds from
 * the first and last entries of ComboBoxItems.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MelnoNor.Trading.DealingRates;
using MelnoNor.Trading;
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// Interaction logic for SpinModelComboBox.xaml
    /// </summary>
    public partial class SpinModelComboBox : UserControl, IDealingRateComboBox
    {
        const string FormatString = "0.00";

        /// <summary>
        /// The empty list given as the default value is one instance, shared by every control that
        /// does not set its own list.
        /// </summary>
        public static readonly DependencyProperty ComboBoxItemsProperty = DependencyProperty.Register("ComboBoxItems", typeof(List<double>), typeof(SpinModelComboBox)
            , new UIPropertyMetadata(new List<double>()));
        public static readonly DependencyProperty StepValueProperty = DependencyProperty.Register("StepValue", typeof(double), typeof(SpinModelComboBox), new UIPropertyMetadata(0.0));
  
        #region Properties and Member Variables

        private double maximumValue;
        /// <summary>        
        /// numeric value for MaximumValue property
        /// </summary>
        public double MaximumValue
        {
            get { return maximumValue; }
            set { maximumValue = value; }
        }

        private double minimumValue;
        /// <summary>
        /// numeric value for MinimumValue property
        /// </summary>
        public double MinimumValue
        {
            get { return minimumValue; }
            set { minimumValue = value; }
        }

        /// <summary>
        /// double collection for the ComboBox ItemsSource which is bound
        /// to the ComboBoxItems dependency property
        /// </summary>
        public List<double> ComboBoxItems
        {
            get { return (List<double>)GetValue(ComboBoxItemsProperty); }
            set { SetValue(ComboBoxItemsProperty, value); }
        }

        /// <summary>
        /// double StepValue Proerty used to specify the increment or decremented 
        /// step values
        /// </summary>
        public double StepValue
        {
            get { return (double)GetValue(StepValueProperty); }
            set { SetValue(StepValueProperty, value); }
        }

        private System.Windows.Controls.Control quantityControl;

        /// <summary>
        /// The constructor sets this to the control itself.
        /// </summary>
        public System.Windows.Controls.Control QuantityControl { get => quantityControl;
            set => quantityControl = value; }

        #endregion

        #region Constructor

        public SpinModelComboBox()
        {
            Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);

            InitializeComponent();

            // Initialize the text box value with the minimum value
            SetTextBoxValue();
            IncrementButton.Click += IncrementButton_Click;
            DecrementButton.Click += DecrementButton_Click;

            QuantityControl = this;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Event Handler  for Click event of Down caret button
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">Event Arguments</param>
        private void DecrementButton_Click(object sender, RoutedEventArgs e)
        {
            // If the step would go below the minimum, the value is clamped. For example, with
            // minimum 0.5 and step 0.25, "0.60" becomes "0.50", while "1.00" becomes "0.75".
            currentTextBoxValue = Convert.ToDouble(currentTextBoxValue) - StepValue < MinimumValue
                ? MinimumValue.ToString(FormatString)
                : (Convert.ToDouble(this.DisplayTextbox.Text) - StepValue).ToString(FormatString);
            this.DisplayTextbox.Text = currentTextBoxValue;
        }

        /// <summary>
        /// Event Handler for click event of Up caret button
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">Event Arguments</param>
        private void IncrementButton_Click(object sender, RoutedEventArgs e)
        {
            // If the step would go above the maximum, the value is clamped. For example, with
            // maximum 2 and step 0.25, "1.90" becomes "2.00", while "1.00" becomes "1.25".
            currentTextBoxValue = Convert.ToDouble(currentTextBoxValue) + StepValue > maximumValue
                ? maximumValue.ToString(FormatString)
                : (Convert.ToDouble(DisplayTextbox.Text) + StepValue).ToString(FormatString);

            this.DisplayTextbox.Text = currentTextBoxValue;
        }

        /// <summary>
        /// Last value that passed the range check. It is written back to the box whenever new input
        /// is rejected.
        /// </summary>
        private string currentTextBoxValue = "1";

        private void DisplayTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            double d;
            // Text that parses within the range is reformatted, so typing "1.5" shows "1.50". Text
            // that does not parse or is out of range, such as "3" when the maximum is 2, is
            // replaced by the previous accepted value.
            if (double.TryParse(txt.Text, out d))
            {
                if (d >= MinimumValue && d <= MaximumValue)
                {
                    currentTextBoxValue = d.ToString(FormatString);
                }
            }
            txt.Text = currentTextBoxValue;

           
        }

        private void SetTextBoxValue()
        {

            currentTextBoxValue = this.MinimumValue.ToString(FormatString);
            this.DisplayTextbox.Text = currentTextBoxValue;


        }

        /// <summary>
        /// The list is assumed to be in ascending order, with the first entry as the minimum and
        /// the last as the maximum. A null or empty list leaves the bounds unchanged, and the text
        /// is not clamped again here.
        /// </summary>
        internal void UpdateMinMax()
        {
            if (ComboBoxItems != null && ComboBoxItems.Count > 0)
            {
                minimumValue = ComboBoxItems[0];
                maximumValue = ComboBoxItems[ComboBoxItems.Count - 1];
            }
        }
       #endregion


        public object CurrentSelectedValue { 
            get
            {
                // Gets and sets the raw text. The setter casts to string, so a value that is not a
                // string throws InvalidCastException.
                return DisplayTextbox.Text;
            }
            set
            {
                DisplayTextbox.Text = (string)value;
            }
        }

        public object SelectedItem { get
            {
                // Returns the text box itself, not a value.
                return DisplayTextbox;

            }
        }
    } // end of class
} // end of namespace
