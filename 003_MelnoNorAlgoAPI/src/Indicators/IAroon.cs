using MelnoNor.Algo.API.Data;

namespace MelnoNor.Algo.API.Indicators
{
    /// <summary>
    /// Provides access to values that are calculated with the Aroon indicator.
    /// </summary>
    public interface IAroon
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
        /// Gets the Up values that the indicator provides.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This data represents the indicator calculated value for every new bar coming
        /// from the IChartDataSeries object.
        /// </para>
        /// </remarks>
        IIndicatorDataSeries Up { get; }

        /// <summary>
        /// Gets the Down values that the indicator provides.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This data represents the indicator calculated value for every new bar coming from the IChartDataSeries object.
        /// </para>
        /// </remarks>
        IIndicatorDataSeries Down { get; }
    }
}
