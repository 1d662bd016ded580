using MelnoNor.Algo.API.Data;


namespace MelnoNor.Algo.API.Indicators
{
    /// <summary>
    /// Provides access to values that are calculated with the Chande Momentum Oscillator (CMO) indicator.
    /// </summary>
    public interface IChandeMomentumOscillator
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
        /// Gets the values that the indicator provides.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This data represents the indicator calculated value for every new bar coming
        /// from the IChartDataSeries object.
        /// </para>
        /// </remarks>
        IIndicatorDataSeries Result { get; }
    }
}
