/*
 * A WPF ComboBox that fulfils IDealingRateComboBox. It exposes itself through QuantityControl and
 * forwards CurrentSelectedValue straight to SelectedValue.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    #region

    using System.Windows.Controls;

    #endregion

    public class DealingRateComboBox : ComboBox, IDealingRateComboBox
    {
        #region Fields

        private Control quantityControl;

        #endregion

        #region Constructors and Destructors

        public DealingRateComboBox()
        {
            // The quantity control defaults to the combo box itself; the setter lets another
            // control be substituted.
            this.QuantityControl = this;
        }

        #endregion

        #region Public Properties

        public Control QuantityControl
        {
            get
            {
                return this.quantityControl;
            }

            set
            {
                this.quantityControl = value;
            }
        }

        public object CurrentSelectedValue
        {
            get
            {
                return this.SelectedValue;
            }

            set
            {
                this.SelectedValue = value;
            }
        }

        /// <summary>
        /// This read-only SelectedItem hides the base property only when accessed through this
        /// type. Setting it through a ComboBox reference still works.
        /// </summary>
        public new object SelectedItem
        {
            get
            {
                return base.SelectedItem;
            }
        }

        #endregion
    }
}
