using MelnoNor.Algo.API.Data;

namespace MelnoNor.Algo.API.Indicators
{
    /// <summary>
    /// Provides access to values that are calculated with the Average Directional Index indicator.
    /// </summary>
    public interface IAverageDirectionalIndex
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
        /// Gets the ADX feed of the indicator.
        /// </summary>
        IIndicatorDataSeries ADXSeries { get; }
        
        /// <summary>
        /// Gets the ADXR feed of the indicator.
        /// </summary>
        IIndicatorDataSeries ADXRSeries { get; }
    }
}
