namespace MelnoNor.Trading.DealingRates
{
    /// <summary>How much a dealing-rate cell shows; the menu names the levels Style1 to Style3.</summary>
    public enum DealingRatesCellStyleLevel
    {
        Level0 = 0,
        Level1 = 1,
        Level2 = 2,
        Style1 = Level0,
        Style2 = Level1,
        Style3 = Level2,
    }

    public enum DealingRateCellStyle
    {
        Original, BoundedTagged, TimeTagedged, High, Low, Bordered, NormalWithChart,
        Simple, Colored, ColoredWithValue, ColoredWithValueAndProfitLoss, ColoredWithBuySellButton,
    }

    /// <summary>A cell style at a level and in a control mode: the key of a cell's view.</summary>
    public enum DealingRateCellStyleWithLevel
    {
        Level0, Level1, OrderTicket, BoundedTagged, TimeTagedged, High, Low, Bordered, BorderedOrderTicket,
        NormalWithChart, NormalWithChartOrderTicket, NormalWithChartAdvanceOrderTicket,
    }

    public enum SymbolGroupingMode
    {
        None,
        ByItemType,
        GroupByItemType = ByItemType,
    }

    public enum MarketDepthAction { NewDepth, Add, Update }
}
