using System;

namespace MelnoNor.Algo.API.Data
{
    public interface IInstrument
    {
        /// <summary>
        /// The internal id of the instrument
        /// </summary>
        int InstrumentId { get; }

        /// <summary>
        /// The name of the instrument
        /// </summary>
        string InstrumentCode { get; }

        /// <summary>
        /// current ask price
        /// </summary>
        double Ask { get; }

        /// <summary>
        /// current bid price
        /// </summary>
        double Bid { get; }

        /// <summary>
        /// the date and time at which the price was last updated
        /// </summary>
        DateTime? UpdatedTime { get; }
        /// <summary>
        /// number of digits the last price and its Ask and Bid prices were reported in
        /// </summary>
        int Digits { get; }
        /// <summary>
        /// the spread
        /// </summary>
        double Spread { get; }
        /// <summary>
        /// the increment by which the price can change.
        /// </summary>
        double TickSize { get; }
        /// <summary>
        /// No documented difference from TickSize is shown; do not assume the two are
        /// interchangeable.
        /// </summary>
        double PriceTickSize { get; }
    }
}
