using System;
using MelnoNor.Trading.Chart;
using MelnoNor.Trading.Data;

namespace MelnoNor.Trading.Binders
{
    /// <summary>Wires a data feed to a component; disposing or unbinding stops the feed.</summary>
    public interface IBinder : IDisposable
    {
        void UnBind();
    }

    /// <summary>A component that keeps the binder that feeds it.</summary>
    public interface IBinderProvider
    {
        IBinder Binder { get; set; }
    }

    /// <summary>Feeds each price change of a symbol to a chart as a new tick bar.</summary>
    public class SymbolTickBinder : IBinder
    {
        private readonly ISymbol symbol;
        private readonly IDataSubscriber subscriber;

        public SymbolTickBinder(ISymbol symbol, IDataSubscriber subscriber)
        {
            this.symbol = symbol;
            this.subscriber = subscriber;
            symbol.PriceUpdated += Symbol_PriceUpdated;
        }

        private void Symbol_PriceUpdated(object sender, PriceUpdateEventArgs e)
        {
            subscriber.BarUpdate(symbol.ItemCode, Periodicity.Tick, 1,
                new BarData { TradeDate = e.Symbol.Time, OpenPrice = e.Symbol.Bid, ClosePrice = e.Symbol.Ask, IsNewBar = true });
        }

        public void UnBind() { symbol.PriceUpdated -= Symbol_PriceUpdated; }

        public void Dispose() { UnBind(); }
    }
}
