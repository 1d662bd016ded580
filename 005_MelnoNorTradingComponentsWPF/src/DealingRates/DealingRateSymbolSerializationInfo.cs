/*
 * A serializable snapshot of one dealing-rate cell. The constructor copies the cell's item code,
 * style level, slider position, lot index, time, low, high, ask, bid and dot position. It also
 * copies the symbol's digit lengths and price tick, and the chart state when the cell holds a
 * DxBidAskChartControlWPF. Every property is a plain settable field, so the snapshot carries
 * values only and no link to the live view model. DealingRateGroupSerializationInfo builds one of
 * these for each cell in a group.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    using System;

    using MelnoNor.Trading.Components.WPF.Chart;
    using MelnoNor.Trading.DealingRates;
    using MelnoNor.Trading.Serialization;

    [Serializable]
    public class DealingRateSymbolSerializationInfo
    {
        #region Fields

    

        private string itemCode;
        private DealingRatesCellStyleLevel cellStyleLevel;
        private double sliderValue;
        private int quantity;
        private DateTime time;
        private double low;
        private double high;
        private double bid;
        private double ask;
        private byte dotPosition;

        /// <summary>
        /// Stays null unless the cell's chart is a DxBidAskChartControlWPF, so readers must allow a
        /// missing chart.
        /// </summary>
        private ChartWPFSerializationInfo chartInfo;

        private int mostSigDigitLength, leastSigDigitLength;
        private double priceTick;

        #endregion

        #region Constructors and Destructors

        public DealingRateSymbolSerializationInfo(DealingRateCellViewModel dealingRateCellViewModel)
        {
            // Only the view model itself is checked. A view model whose Symbol is null passes here
            // and fails with NullReferenceException at the digit-length lines below.
            if (dealingRateCellViewModel == null) {
                throw new ArgumentNullException("dealingRateCellViewModel");
            }
            
            this.ItemCode = dealingRateCellViewModel.ItemCode;
            this.CellStyleLevel = dealingRateCellViewModel.CurrentCellStyleLevel;
            this.SliderValue = dealingRateCellViewModel.SlideValue;
            // Quantity receives the lots index, a position in the lot list, rather than a lot
            // amount.
            this.Quantity = dealingRateCellViewModel.LotsIndex;
            this.Time = dealingRateCellViewModel.Time;
            this.Low = dealingRateCellViewModel.Low;
            this.High = dealingRateCellViewModel.High;
            this.Ask = dealingRateCellViewModel.Ask;
            this.Bid = dealingRateCellViewModel.Bid;
            this.DotPosition = dealingRateCellViewModel.DotPosition;

            // These three values come from the symbol definition rather than the cell, so the
            // snapshot keeps the price format together with the prices.
            this.MostSigDigitLength = dealingRateCellViewModel.Symbol.MostSignificantDigitLength;
            this.LeastSigDigitLength = dealingRateCellViewModel.Symbol.LeastSignificantDigitLength;
            this.PriceTick = dealingRateCellViewModel.Symbol.PriceTick;

            // The as-cast yields null when there is no chart or when the chart is of another type.
            // In either case ChartInfo keeps its default of null.
            DxBidAskChartControlWPF chartControl = dealingRateCellViewModel.Chart as DxBidAskChartControlWPF;
            if (chartControl != null) {
                this.ChartInfo = chartControl.GetSerializationData();
            }
        }

        #endregion

        #region Public Properties

        public string ItemCode
        {
            get
            {
                return this.itemCode;
            }

            set
            {
                this.itemCode = value;
            }
        }

        public DealingRatesCellStyleLevel CellStyleLevel
        {
            get
            {
                return this.cellStyleLevel;

            }

            set
            {
                this.cellStyleLevel = value;
            }
        }

        public ChartWPFSerializationInfo ChartInfo
        {
            get
            {
                return this.chartInfo;
            }

            set
            {
                this.chartInfo = value;
            }
        }

        public double SliderValue
        {
            get
            {
                return this.sliderValue;
            }

            set
            {
                this.sliderValue = value;
            }
        }

        /// <summary>
        /// Holds the lots index copied in the constructor, not a traded amount.
        /// </summary>
        public int Quantity
        {
            get
            {
                return this.quantity;
            }

            set
            {
                this.quantity = value;
            }
        }

        public DateTime Time
        {
            get
            {
                return this.time;
            }

            set
            {
                this.time = value;
            }
        }

        public double Low
        {
            get
            {
                return this.low;
            }

            set
            {
                this.low = value;
            }
        }

        public double High
        {
            get
            {
                return this.high;
            }

            set
            {
                this.high = value;
            }
        }

        public double Bid
        {
            get
            {
                return this.bid;
            }

            set
            {
                this.bid = value;
            }
        }

        public double Ask
        {
            get
            {
                return this.ask;
            }

            set
            {
                this.ask = value;
            }
        }

        /// <summary>
        /// A byte copied unchanged from the view model's DotPosition.
        /// </summary>
        public byte DotPosition
        {
            get
            {
                return this.dotPosition;
            }

            set
            {
                this.dotPosition = value;
            }
        }

        public int MostSigDigitLength {
            get {
                return this.mostSigDigitLength;
            }
            set {
                this.mostSigDigitLength = value;
            }
        }

        public int LeastSigDigitLength {
            get {
                return this.leastSigDigitLength;
            }
            set {
                this.leastSigDigitLength = value;
            }
        }

        public double PriceTick {
            get {
                return this.priceTick;
            }
            set {
                this.priceTick = value;
            }
        }

        #endregion
    }
}
