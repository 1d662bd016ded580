using MelnoNor.Algo.API.Data;

namespace MelnoNor.Algo.API.Indicators
{
    /// <summary>
    /// Provides access to values that are calculated with the Bollinger Bands indicator.
    /// </summary>
    public interface IBollingerBands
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
        /// Gets the MAType value.
        /// </summary>
        MovingAverageType MAType { get; }

        /// <summary>
        /// Gets the Upper values that the indicator provides.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This data represents the indicator calculated value for every new bar coming
        /// from the IChartDataSeries object.
        /// </para>
        /// </remarks>
        IIndicatorDataSeries Upper { get; }

        /// <summary>
        /// Gets the Middle values that the indicator provides.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This data represents the indicator calculated value for every new bar coming
        /// from the IChartDataSeries object .
        /// </para>
        /// </remarks>
        IIndicatorDataSeries Middle { get; }

        /// <summary>
        /// Gets the Lower values that the indicator provides.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This data represents the indicator calculated value for every new bar coming
        /// from the IChartDataSeries object.
        /// </para>
        /// </remarks>
        IIndicatorDataSeries Lower { get; }
    }
}
