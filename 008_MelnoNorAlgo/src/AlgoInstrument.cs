using System;
using MelnoNor.Algo.API.Data;
using MelnoNor.Trading.Data;

namespace MelnoNor.Algo
{
    /// <summary>A symbol of the trading server as the scripts see it; its prices are the symbol's current ones.</summary>
    public class AlgoInstrument : IInstrument
    {
        public AlgoInstrument(ISymbol symbol)
        {
            Symbol = symbol;
        }

        public ISymbol Symbol { get; }
        public int InstrumentId { get { return Symbol.Id; } }
        public string InstrumentCode { get { return Symbol.ItemCode; } }
        public double Ask { get { return Symbol.Ask; } }
        public double Bid { get { return Symbol.Bid; } }
        public DateTime? UpdatedTime { get { return Symbol.Time == default(DateTime) ? (DateTime?)null : Symbol.Time; } }
        public int Digits { get { return Symbol.DotPosition; } }
        public double Spread { get { return Math.Round(Ask - Bid, Digits); } }

        /// <summary>One unit of the last digit, which is also the pip the server measures in.</summary>
        public double TickSize { get { return Math.Pow(10, -Digits); } }
        public double PriceTickSize { get { return TickSize; } }
    }

    /// <summary>A price of a symbol handed to a script's OnTick.</summary>
    public class AlgoPriceUpdate : IAlgoPriceUpdate
    {
        public AlgoPriceUpdate(ISymbol symbol)
        {
            ItemCode = symbol.ItemCode;
            Ask = symbol.Ask;
            Bid = symbol.Bid;
            High = symbol.High;
            Low = symbol.Low;
            Last = symbol.Bid;
            Time = symbol.Time;
        }

        public string ItemCode { get; }
        public double Ask { get; }
        public double Bid { get; }
        public double High { get; }
        public double Last { get; }
        public double Low { get; }
        public DateTime Time { get; }
    }
}
