using MelnoNor.Algo.API.Data;


namespace MelnoNor.Algo.API.Indicators
{
    /// <summary>
    /// Provides access to values that are calculated with the Directional Movement Index (DMI) indicator.
    /// </summary>
    public interface IDirectionalMovementIndex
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
        /// Gets the DIN feed of the indicator.
        /// </summary>
        IIndicatorDataSeries DINSeries { get; }

        /// <summary>
        /// Gets the DIP feed of the indicator.
        /// </summary>
        IIndicatorDataSeries DIPSeries { get; }

        /// <summary>
        /// Gets the DMI feed of the indicator.
        /// </summary>
        IIndicatorDataSeries DMISeries { get; }
    }
}
