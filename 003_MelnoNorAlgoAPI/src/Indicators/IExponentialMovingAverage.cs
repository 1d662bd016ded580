using MelnoNor.Algo.API.Data;

namespace MelnoNor.Algo.API.Indicators
{
    /// <summary>
    /// Provides access to values that are calculated with the Exponential Moving Average (EMA) indicator.
    /// </summary>
    public interface IExponentialMovingAverage : IMovingAverage
    {
        /// <summary>
        /// Gets the source value.
        /// </summary>
        CalculationSource Source { get; }

        /// <summary>
        /// Gets the EMA feed of the indicator.
        /// </summary>
        IIndicatorDataSeries EMA { get; }
    }
}
