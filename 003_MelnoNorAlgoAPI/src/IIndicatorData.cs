using System;

namespace MelnoNor.Algo.API
{
    /// <summary>
    ///  contains information which displays the value of an indicator at the current time .
    /// </summary>
    public interface IIndicatorData
    {
        /// <summary>
        /// Gets or sets a <see cref="DateTime" /> value which specifies the time for the
        /// current value of the indicator.
        /// </summary>
        DateTime Time { get; set; }

        /// <summary>
        /// Gets or sets a <see cref="Double" /> which specifies the value of the
        /// indicator for the current time.
        /// </summary>
        double Value { get; set; }
    }
}
