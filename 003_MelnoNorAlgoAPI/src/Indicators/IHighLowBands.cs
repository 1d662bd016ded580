using MelnoNor.Algo.API.Data;


namespace MelnoNor.Algo.API.Indicators
{
    /// <summary>
    /// Provides access to values that are calculated with the High Low Bands indicator.
    /// </summary>
    public interface IHighLowBands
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
        IIndicatorDataSeries UPPER { get; }

        /// <summary>
        /// Gets the Lower feed of the indicator.
        /// </summary>
        IIndicatorDataSeries LOWER { get; }

        /// <summary>
        /// Gets the Middle feed of the indicator.
        /// </summary>
        IIndicatorDataSeries MIDDLE { get; }
    }
}
