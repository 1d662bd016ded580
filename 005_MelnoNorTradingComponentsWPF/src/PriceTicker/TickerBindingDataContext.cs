/*
 * Holds the observable list of ticker symbols for a ticker control and exposes its change
 * notifications. Symbols added from an ISymbol are deduplicated by ItemCode. A TickerSymbol that
 * is removed, or cleared, is disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using MelnoNor.Trading.Data;

namespace MelnoNor.Trading.Components.WPF.PriceTicker
{
    public class TickerBindingDataContext
    {
        /// <summary>
        /// Subscribers are attached straight to the inner collection, so they receive its add,
        /// remove and reset notifications.
        /// </summary>
        public event NotifyCollectionChangedEventHandler SymbolCollectionChanged
        {
            add { this.tickerSymbols.CollectionChanged += value; }
            remove { this.tickerSymbols.CollectionChanged -= value; }
        }

        readonly ObservableCollection<TickerSymbol> tickerSymbols;
        TickerControl owner;

        public TickerBindingDataContext(TickerControl owner)
        {
            tickerSymbols = new ObservableCollection<TickerSymbol>();
            this.owner = owner;
        }

        public TickerControl Owner { get { return owner; } }
        public int SymbolsCount { get { return tickerSymbols.Count; } }
        public ObservableCollection<TickerSymbol> TickerSymbols { get { return tickerSymbols; } }

        #region Manage Symbol Addition and Removal
        public void AddTickerSymbol(TickerSymbol tickerSymbol)
        {
            // This check uses the collection's own equality, not ItemCode. A different
            // TickerSymbol with the same ItemCode can therefore still be added through this
            // overload.
            if (Contains(tickerSymbol))
            {
                return;
            }
            tickerSymbols.Add(tickerSymbol);
        }

        public TickerSymbol AddTickerSymbol(ISymbol symbol)
        {
            // Returns null when a symbol with the same ItemCode is already present, so callers
            // must handle a null result.
            if (!Contains(symbol))
            {
                TickerSymbol tickerSymbol = new TickerSymbol(symbol, this);
                AddTickerSymbol(tickerSymbol);
                return tickerSymbol;
            }
            return null;
        }

        public void RemoveTickerSymbol(TickerSymbol tickerSymbol)
        {
            // A null argument is ignored, which covers the case where a lookup found no match.
            if (tickerSymbol != null)
            {
                tickerSymbols.Remove(tickerSymbol);
                // The symbol is removed before it is disposed, so collection listeners are
                // notified while the object is still intact.
                tickerSymbol.Dispose();
            }
        }

        public TickerSymbol GetTickerSymbol(ISymbol symbol)
        {
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }
            // Returns the first entry whose ItemCode matches, or null if none does.
            return tickerSymbols.FirstOrDefault(x => x.ItemCode == symbol.ItemCode);
        }

        public void RemoveTickerSymbol(ISymbol symbol)
        {
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }
            TickerSymbol tickerSymbol = GetTickerSymbol(symbol);
            RemoveTickerSymbol(tickerSymbol);
        }

        public void ClearSymbols()
        {
            // Every entry is disposed before the single Clear. Clear raises one reset
            // notification, not one per item.
            foreach (TickerSymbol tickerSymbol in tickerSymbols)
            {
                tickerSymbol.Dispose();
            }
            tickerSymbols.Clear();
        }

        internal bool Contains(TickerSymbol tickerSymbol)
        {
            return tickerSymbols.Contains(tickerSymbol);
        }

        internal bool Contains(ISymbol symbol)
        {
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }
            // A null symbol is rejected above, so the predicate never runs on one.
            return tickerSymbols.Any(x => x.ItemCode == symbol.ItemCode);
        }

        public ISymbol[] GetSymbols()
        {
            // Returns a new array, so later changes to the collection do not affect it.
            return tickerSymbols.Select(x => x.Symbol).ToArray();
        }

        public List<TickerSymbol> GetCurrentTickerSymbols()
        {
            // The copy lets callers iterate while symbols are added or removed.
            return tickerSymbols.ToList();
        }
        #endregion Manage Symbol Addition and Removal

        private void HandleError(Exception ex)
        {

        }
    }
}
