/*
 * Captures a snapshot of a dealing rate cell, including its item code, place-order command, market
 * depth and chart factories, style level, trigger mode, lots index and slider value, together with
 * a window position and a cell style. All values are copied once in the constructor and have
 * private setters, so later changes on the view model do not show up in this object.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    using System;
    using System.Windows;
    using MelnoNor.Trading.Commands;
    using MelnoNor.Trading.Components.WPF.Chart;
    using MelnoNor.Trading.Components.WPF.Depth;
    using MelnoNor.Trading.DealingRates;
    using MelnoNor.Trading.Trade;

    public class DetachDealingRateCellEventArgs : EventArgs
    {
        public DetachDealingRateCellEventArgs(DealingRateCellViewModel cellViewModel,
            DealingRateCellStyle cellStyle, Point windowLocation)
        {
            // A null cellViewModel fails here with a NullReferenceException, and a null
            // CellProperty fails two lines below.
            this.ItemCode = cellViewModel.ItemCode;
            this.TraditionalPlaceOrder = cellViewModel.CellProperty.TraditionalPlaceOrderCommand;
            this.CurrentCellStyleLevel = cellViewModel.CurrentCellStyleLevel;
            this.MarketDepthFactory = cellViewModel.CellProperty.MarketDepthFactory;
            this.ChartControlFactory = cellViewModel.CellProperty.BidAskChartFactory;
            this.PlaceOrderMode = cellViewModel.PlaceOrderMode;
            this.CellStyle = cellStyle;
            // LotsValue receives the view model's LotsIndex, not a quantity.
            this.LotsValue = cellViewModel.LotsIndex;
            this.SliderValue = cellViewModel.SlideValue;
            this.WindowLocation = windowLocation;
        }

        public int LotsValue
        {
            get;
            private set;
        }

        public double SliderValue
        {
            get;
            private set;
        }

        public OrderTriggerMode PlaceOrderMode
        {
            get;
            private set;
        }

        public IMarketDepthControlFactory MarketDepthFactory
        {
            get;
            private set;
        }

        public IBidAskChartControlFactory ChartControlFactory
        {
            get;
            private set;
        }

        public string ItemCode
        {
            get;
            private set;
        }

        public ICommand TraditionalPlaceOrder
        {
            get;
            private set;
        }

        public DealingRatesCellStyleLevel CurrentCellStyleLevel
        {
            get;
            private set;
        }

        public DealingRateCellStyle CellStyle
        {
            get;
            private set;
        }

        public Point WindowLocation
        {
            get;
            private set;
        }
    }
}
