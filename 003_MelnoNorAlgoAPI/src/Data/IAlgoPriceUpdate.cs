namespace MelnoNor.Algo.API.Data
{
    using System;

    /// <summary>
    /// a tick data representation used by algo scripts.
    /// </summary>
    public interface IAlgoPriceUpdate
    {
        /// <summary>
        /// the item code e.g. instrument code.
        /// </summary>
        string ItemCode { get; }

        /// <summary>
        /// the ask.
        /// </summary>
        double Ask { get; }

        /// <summary>
        /// the bid.
        /// </summary>
        double Bid { get; }

        /// <summary>
        /// the high.
        /// </summary>
        double High { get; }

        /// <summary>
        /// the last traded price.
        /// </summary>
        double Last { get; }

        /// <summary>
        /// the low price.
        /// </summary>
        double Low { get; }

        /// <summary>
        /// the time stamp of the price.
        /// </summary>
        DateTime Time { get; }
    }
}
