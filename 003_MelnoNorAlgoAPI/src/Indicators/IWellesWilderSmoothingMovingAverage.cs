namespace MelnoNor.Algo.API.Indicators
{
    /// <summary>
    /// Provides access to values that are calculated with the Welles Wilder Smoothing moving average.
    /// </summary>
    public interface IWellesWilderSmoothingMovingAverage : IMovingAverage
    {
    }
}
