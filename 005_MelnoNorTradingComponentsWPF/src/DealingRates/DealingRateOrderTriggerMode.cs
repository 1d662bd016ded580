/*
 * Pairs an OrderTriggerMode with its localized display text for use as a combo-box item. The
 * constructor sets the key and looks up the text at once. Calling Localize again re-reads the
 * text, and the Value setter raises PropertyChanged so bound controls show it.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    #region

    using System.ComponentModel;

    using MelnoNor.Trading.Extensions;
    using MelnoNor.Trading.Localization;
    using MelnoNor.Trading.Trade;

    #endregion

    /// <summary>
    /// Class to rep the ComboBox source for OrderTriggerMode
    /// </summary>
    public class DealingRateOrderTriggerMode : INotifyPropertyChanged
    {
        #region Fields

        private string _value;

        private OrderTriggerMode key;

        #endregion

        #region Constructors and Destructors

        public DealingRateOrderTriggerMode(OrderTriggerMode mode)
        {
            this.Key = mode;
            this.Localize();
        }

        #endregion

        #region Public Properties

        public OrderTriggerMode Key
        {
            get
            {
                return this.key;
            }

            // Setting Key does not refresh Value; call Localize afterwards to keep the text in
            // step with the key.
            set
            {
                this.key = value;
            }
        }

        public string Value
        {
            get
            {
                return this._value;
            }

            set
            {
                this._value = value;
                this.OnPropertyChanged("Value");
            }
        }

        #endregion

        #region Public Methods and Operators

        public void Localize()
        {
            // ToLocalization turns the mode into a localization key, which the default localizer
            // resolves to display text.
            this.Value = AppLocalizer.Default.GetString(this.Key.ToLocalization());
        }

        #endregion

        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        private void OnPropertyChanged(string property)
        {
            // With no subscribers the event field is null, so the notification is skipped.
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion
    }
}
