using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelnoNor.Algo;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.Indicators;

namespace MelbeLor.Tests
{
    /// <summary>The host's bar series over bars made in the test, oldest first.</summary>
    public class Bars : ChartDataSeries
    {
        public Bars() : base("test") { }

        /// <summary>n bars of a wave with a drift; bar i opens at the previous close.</summary>
        public static Bars Make(int n)
        {
            var bars = new Bars();
            double close = 100;
            for (int i = 0; i < n; i++) bars.Add(ref close, i);
            return bars;
        }

        public void Add(ref double close, int i)
        {
            double open = close;
            close = 100 + 10 * Math.Sin(i * 0.3) + 0.2 * i + 3 * Math.Cos(i * 1.7);
            Add(new Bar
            {
                TradeTime = new DateTime(2024, 1, 1).AddMinutes(i), OpenPrice = open, ClosePrice = close,
                HighPrice = Math.Max(open, close) + 1 + (i % 3), LowPrice = Math.Min(open, close) - 1 - (i % 2), TickVolume = 10 + i % 7
            });
        }
    }

    /// <summary>Sets up indicators the way the host does: default inputs, main series and empty outputs.</summary>
    public static class Harness
    {
        public static IEnumerable<Type> Enabled() => ScriptParameters.Indicators();

        public static T Create<T>(IChartDataSeries bars, Action<T> set = null) where T : AlgoIndicator => (T)Create(typeof(T), bars, x => set?.Invoke((T)x));

        public static AlgoIndicator Create(Type type, IChartDataSeries bars, Action<AlgoIndicator> set = null)
        {
            var indicator = (AlgoIndicator)Activator.CreateInstance(type);
            ScriptParameters.SetDefaults(indicator);
            ScriptParameters.Prepare(indicator, bars, null);
            set?.Invoke(indicator);
            return indicator;
        }

        /// <summary>Each output's values, by output name.</summary>
        public static Dictionary<string, double[]> Outputs(AlgoIndicator indicator) => indicator.GetType().GetProperties()
            .Where(p => p.GetCustomAttribute<OutputParameterAttribute>() != null)
            .ToDictionary(p => p.Name, p => ((IIndicatorDataSeries)p.GetValue(indicator)).Select(x => x.Value).ToArray());
    }
}
