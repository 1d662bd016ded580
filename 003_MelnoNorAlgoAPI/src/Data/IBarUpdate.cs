using System;

namespace MelnoNor.Algo.API.Data
{
    /// <summary>
    /// a bar (OCHL) update object used by algo scripts.
    /// </summary>
    public interface IBarUpdate
    {
        /// <summary>
        /// the open price.
        /// </summary>
        double OpenPrice { get; }

        /// <summary>
        /// the high price.
        /// </summary>
        double HighPrice { get; }

        /// <summary>
        /// the low price.
        /// </summary>
        double LowPrice { get; }

        /// <summary>
        /// the close price.
        /// </summary>
        double ClosePrice { get; }

        /// <summary>
        /// the time stamp of the price bar.
        /// </summary>
        DateTime TradeTime { get; }

        /// <summary>
        /// the number of ticks used to produce this bar.
        /// </summary>
        int TickVolume { get; }
    }
}
