using MelnoNor.Algo.API.Data;


namespace MelnoNor.Algo.API.Indicators
{
    /// <summary>
    /// Provides access to values that are calculated with the Centre Of Gravity indicator.
    /// </summary>
    public interface ICentreOfGravity
    {
        /// <summary>
        /// Gets the length value.
        /// </summary>
        int Length { get; }

        /// <summary>
        /// Gets the IChartDataSeries that specified the feed from which the underlying
        /// indicator gets its value from.
        /// </summary>
        IChartDataSeries MainSeries { get; }

        /// <summary>
        /// Gets the CG feed of the indicator.
        /// </summary>
        IIndicatorDataSeries CentreOfGravityOutputSeries { get; }

        /// <summary>
        /// Gets the Lag feed of the indicator.
        /// </summary>
        IIndicatorDataSeries LagOutputSeries { get; }
    }
}
