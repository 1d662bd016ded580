using MelnoNor.Algo.API.Data;


namespace MelnoNor.Algo.API.Indicators
{
    /// <summary>
    /// Provides access to values that are calculated with the Donchian Channel indicator.
    /// </summary>
    public interface IDonchianChannel
    {
        /// <summary>
        /// Gets the period value.
        /// </summary>
        int Period { get; }

        /// <summary>
        /// Gets the IChartDataSeries that specified the feed from which the underlying
        /// indicator gets its value from.
        /// </summary>
        IChartDataSeries MainSeries { get; }

        /// <summary>
        /// Gets the Upper feed of the indicator.
        /// </summary>
        IIndicatorDataSeries UpperSeries { get; }

        /// <summary>
        /// Gets the Lower feed of the indicator.
        /// </summary>
        IIndicatorDataSeries LowerSeries { get; }

        /// <summary>
        /// Gets the Middle feed of the indicator.
        /// </summary>
        IIndicatorDataSeries MiddleSeries { get; }
    }
}
