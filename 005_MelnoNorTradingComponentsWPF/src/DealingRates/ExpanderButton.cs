namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    #region

    using System.Windows;

    #endregion

    /// <summary>
    /// Button for expander control
    /// </summary>
    internal class ExpanderButton : System.Windows.Controls.Button
    {
        #region Static Fields

        /// <summary>
        /// Label to scroll bid ask chart
        /// </summary>
        private const string leftLabel = "<= Scroll to BidAsk Chart";

        /// <summary>
        /// Label to scroll MarketDepth
        /// </summary>
        private const string rightLabel = "Scroll to MarketDepth =>";

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets scroll bid ask chart label
        /// </summary>
        public string LeftLabelContent
        {
            get
            {
                return (string)this.GetValue(LeftLabelContentProperty);
            }
            set
            {
                this.SetValue(LeftLabelContentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets scroll MarketDepth chart label
        /// </summary>
        public string RightLabelContent
        {
            get
            {
                return (string)this.GetValue(RightLabelContentProperty);
            }
            set
            {
                this.SetValue(RightLabelContentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the label to scroll to bidask chart is visible
        /// </summary>
        public Visibility LeftLabelVisibility
        {
            get
            {
                return (Visibility)GetValue(LeftLabelVisibilityProperty);
            }
            set
            {
                SetValue(LeftLabelVisibilityProperty, value);
            }
        }

        #endregion

        #region Static Fields

        /// <summary>
        /// The default label text comes from the constants above when no value is set.
        /// </summary>
        public static readonly DependencyProperty LeftLabelContentProperty = DependencyProperty.Register(
            "LeftLabelContent", typeof(string), typeof(ExpanderButton), new UIPropertyMetadata(leftLabel));

        public static readonly DependencyProperty RightLabelContentProperty = DependencyProperty.Register(
            "RightLabelContent", typeof(string), typeof(ExpanderButton), new UIPropertyMetadata(rightLabel));

        public static readonly DependencyProperty LeftLabelVisibilityProperty = DependencyProperty.Register(
            "LeftLabelVisibility",
            typeof(Visibility),
            typeof(ExpanderButton),
            new UIPropertyMetadata(Visibility.Visible));

        #endregion
    }
}
