using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.Indicators;

namespace MelbeLor.Tests
{
    /// <summary>A bar made in the test.</summary>
    public class Bar : IBarUpdate
    {
        public double OpenPrice { get; set; }
        public double HighPrice { get; set; }
        public double LowPrice { get; set; }
        public double ClosePrice { get; set; }
        public DateTime TradeTime { get; set; }
        public int TickVolume { get; set; }
    }

    /// <summary>The host's bar series: a list of bars, oldest first.</summary>
    public class Bars : IChartDataSeries
    {
        public readonly List<IBarUpdate> List = new List<IBarUpdate>();
        public string Name => "test";
        public int Count => List.Count;
        public IBarUpdate this[int index] => List[index];
        public IEnumerator<IBarUpdate> GetEnumerator() => List.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => List.GetEnumerator();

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
            List.Add(new Bar
            {
                TradeTime = new DateTime(2024, 1, 1).AddMinutes(i), OpenPrice = open, ClosePrice = close,
                HighPrice = Math.Max(open, close) + 1 + (i % 3), LowPrice = Math.Min(open, close) - 1 - (i % 2), TickVolume = 10 + i % 7
            });
        }
    }

    /// <summary>Sets up indicators the way the host does: default inputs, main series and empty outputs.</summary>
    public static class Harness
    {
        public static IEnumerable<Type> Enabled() => typeof(IndicatorDataInfo).Assembly.GetTypes()
            .Where(t => typeof(AlgoIndicator).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<IndicatorAttribute>() != null);

        public static T Create<T>(IChartDataSeries bars, Action<T> set = null) where T : AlgoIndicator => (T)Create(typeof(T), bars, x => set?.Invoke((T)x));

        public static AlgoIndicator Create(Type type, IChartDataSeries bars, Action<AlgoIndicator> set = null)
        {
            var indicator = (AlgoIndicator)Activator.CreateInstance(type);
            foreach (var p in type.GetProperties())
            {
                var input = p.GetCustomAttribute<InputParameterAttribute>();
                if (input?.DefaultValue != null && p.CanWrite)
                    p.SetValue(indicator, p.PropertyType.IsEnum ? Enum.ToObject(p.PropertyType, input.DefaultValue) : Convert.ChangeType(input.DefaultValue, p.PropertyType));
                if (p.GetCustomAttribute<OutputParameterAttribute>() != null)
                    p.SetValue(indicator, IndicatorDataHelper.CreateIndicatorDataSeries(p.Name));
            }
            indicator.MainSeries = bars;
            set?.Invoke(indicator);
            return indicator;
        }

        /// <summary>Each output's values, by output name.</summary>
        public static Dictionary<string, double[]> Outputs(AlgoIndicator indicator) => indicator.GetType().GetProperties()
            .Where(p => p.GetCustomAttribute<OutputParameterAttribute>() != null)
            .ToDictionary(p => p.Name, p => ((IIndicatorDataSeries)p.GetValue(indicator)).Select(x => x.Value).ToArray());
    }
}
