using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Trading.Connection;

namespace MelnoNor.Algo
{
    /// <summary>A closed bar of a symbol as the trading server reports it.</summary>
    public class Bar : IBarUpdate
    {
        public double OpenPrice { get; set; }
        public double HighPrice { get; set; }
        public double LowPrice { get; set; }
        public double ClosePrice { get; set; }
        public DateTime TradeTime { get; set; }
        public int TickVolume { get; set; }

        /// <summary>Reads the six fields time|open|high|low|close|volume from index i.</summary>
        public static Bar Parse(string[] f, int i)
        {
            return new Bar
            {
                TradeTime = TradingServerConnection.ParseTime(f[i]),
                OpenPrice = TradingServerConnection.ParseDouble(f[i + 1]),
                HighPrice = TradingServerConnection.ParseDouble(f[i + 2]),
                LowPrice = TradingServerConnection.ParseDouble(f[i + 3]),
                ClosePrice = TradingServerConnection.ParseDouble(f[i + 4]),
                TickVolume = int.Parse(f[i + 5], CultureInfo.InvariantCulture),
            };
        }
    }

    /// <summary>
    /// The closed bars of a symbol, oldest first: the history the server sends, then each bar as it
    /// closes (<see cref="Add"/>). Safe to read while another thread adds.
    /// </summary>
    public class ChartDataSeries : IChartDataSeries
    {
        private readonly List<IBarUpdate> bars = new List<IBarUpdate>();

        public ChartDataSeries(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public int Count { get { lock (bars) { return bars.Count; } } }

        public IBarUpdate this[int index] { get { lock (bars) { return bars[index]; } } }

        /// <summary>Appends a bar later than the last one; an earlier or repeated bar is left out.</summary>
        public bool Add(IBarUpdate bar)
        {
            lock (bars)
            {
                if (bars.Count > 0 && bar.TradeTime <= bars[bars.Count - 1].TradeTime) { return false; }
                bars.Add(bar);
                return true;
            }
        }

        public IEnumerator<IBarUpdate> GetEnumerator()
        {
            lock (bars) { return bars.ToList().GetEnumerator(); }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>The last <paramref name="count"/> closed bars of a symbol.</summary>
        public static async Task<ChartDataSeries> LoadAsync(TradingServerConnection connection, string code, int count)
        {
            var f = await connection.RequestAsync("BARS", code, count).ConfigureAwait(false);
            var series = new ChartDataSeries(code);
            for (int i = 0; i + 5 < f.Length; i += 6) { series.Add(Bar.Parse(f, i)); }
            return series;
        }

        /// <summary>The bar of a BAR|code|... push for this code, or null.</summary>
        public static Bar FromPush(string[] f, string code)
        {
            return f[0] == "BAR" && f.Length >= 8 && string.Equals(f[1], code, StringComparison.OrdinalIgnoreCase) ? Bar.Parse(f, 2) : null;
        }
    }
}
