namespace MelnoNor.Trading.Trade
{
    /// <summary>
    /// How a click on a price places an order. The names come in two generations: Default, Single,
    /// Double and TradSingle (the combo's order) and the menu's SingleClick, DoubleClick and
    /// Traditional(Window), which mean the same.
    /// </summary>
    public enum OrderTriggerMode
    {
        None = 0,
        Default = None,
        Single = 1,
        SingleClick = Single,
        Double = 2,
        DoubleClick = Double,
        TradSingle = 3,
        Traditional = TradSingle,
        TraditionalWindow = TradSingle,
        /// <summary>Order placement is off.</summary>
        Disable = 4,
    }

    public enum OrderType { Market, Limit, Stop }

    /// <summary>The side of an order.</summary>
    public enum TradingMode { Buy, Sell }
}
