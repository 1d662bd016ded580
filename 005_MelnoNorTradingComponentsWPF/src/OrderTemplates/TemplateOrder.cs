/*
 * One order in a template: account, symbol, side, type, price, a base quantity and a calculated
 * quantity. Every setter returns early when the new value equals the stored one, so
 * PropertyChanged is raised only on a real change, with the property's name.
 */
using System.ComponentModel;
using MelnoNor.Trading.Components.WPF.Annotations;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.Components.WPF.OrderTemplates
{
    public class TemplateOrder : INotifyPropertyChanged
    {
        private TradingMode orderSide;
        private OrderType orderType;
        private double calculatedQuantity;
        private double baseQuantity;
        private Symbol symbol;
        private Account account;
        private double orderPrice;
        public Account Account
        {
            get { return account; }
            set
            {
                // The static Equals handles null on either side, so clearing an account that is
                // already null raises no event.
                if (Equals(value, account)) return;
                account = value;
                OnPropertyChanged("Account");
            }
        }
        public Symbol Symbol
        {
            get { return symbol; }
            set
            {
                if (Equals(value, symbol)) return;
                symbol = value;
                OnPropertyChanged("Symbol");
            }
        }
        public double BaseQuantity
        {
            get { return baseQuantity; }
            set
            {
                // double.Equals treats NaN as equal to NaN and 0.0 as equal to -0.0, so setting
                // either pair again raises no event.
                if (value.Equals(baseQuantity)) return;
                baseQuantity = value;
                OnPropertyChanged("BaseQuantity");
            }
        }
        public double CalculatedQuantity
        {
            get { return calculatedQuantity; }
            set
            {
                if (value.Equals(calculatedQuantity)) return;
                calculatedQuantity = value;
                OnPropertyChanged("CalculatedQuantity");
            }
        }
        public OrderType OrderType
        {
            get { return orderType; }
            set
            {
                if (value == orderType) return;
                orderType = value;
                OnPropertyChanged("OrderType");
            }
        }
        public TradingMode OrderSide
        {
            get { return orderSide; }
            set
            {
                if (value == orderSide) return;
                orderSide = value;
                OnPropertyChanged("OrderSide");
            }
        }
        public double OrderPrice
        {
            get { return orderPrice; }
            set
            {
                if (value.Equals(orderPrice)) return;
                orderPrice = value;
                OnPropertyChanged("OrderPrice");
            }
        }
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means an unsubscribe between the check and the call
            // cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
