using MelnoNor.Algo.API.Data;

namespace MelnoNor.Algo.API.Indicators
{
    /// <summary>
    /// Provides access to values that are calculated with the Gator Oscillator indicator.
    /// </summary>
    public interface IGatorOscillator
    {
        /// <summary>
        /// Gets the IChartDataSeries that specified the feed from which the underlying
        /// indicator gets its value from.
        /// </summary>
        IChartDataSeries MainSeries { get; }

        /// <summary>
        /// Gets the Gator feed of the indicator.
        /// </summary>
        IIndicatorDataSeries GatorSeries { get; }

        /// <summary>
        /// Gets the Jaws feed of the indicator.
        /// </summary>
        IIndicatorDataSeries Jaws { get; }

        /// <summary>
        /// Gets the Teeth feed of the indicator.
        /// </summary>
        IIndicatorDataSeries Teeth { get; }

        /// <summary>
        /// Gets the Lips feed of the indicator.
        /// </summary>
        IIndicatorDataSeries Lips { get; }
    }
}
