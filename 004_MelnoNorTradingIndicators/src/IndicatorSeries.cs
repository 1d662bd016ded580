/*
 * Provides an in-memory indicator series. IndicatorSeries keeps its points in a list in the order
 * they are added, and builds each point from a time and a value through an injected factory.
 * DataFactory is one such factory and makes plain IndicatorData objects. Nothing sorts or checks
 * the times, so the order of Add calls is the series' order, and points must be added oldest first
 * to keep it that way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MelnoNor.Algo.API;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// A point of an indicator series: its time and value.
    /// </summary>
    public class IndicatorData : IIndicatorData
    {
        public DateTime Time { get; set; }

        public double Value { get; set; }
    }

    /// <summary>
    /// Creates IndicatorData points.
    /// </summary>
    public class DataFactory : IIndicatorDataFactory
    {
        public IIndicatorData CreateIndicatorData()
        {
            return new IndicatorData();
        }

        public IIndicatorData CreateIndicatorData(DateTime time, double value)
        {
            return new IndicatorData { Time = time, Value = value };
        }
    }

    /// <summary>
    /// A list of indicator points, oldest first, whose points come from the given factory.
    /// </summary>
    public class IndicatorSeries : IIndicatorDataSeries
    {
        private readonly List<IIndicatorData> items = new List<IIndicatorData>();
        private readonly IIndicatorDataFactory factory;

        /// <summary>
        /// Leaves Name null.
        /// </summary>
        public IndicatorSeries(IIndicatorDataFactory factory) : this(factory, null)
        {
        }

        public IndicatorSeries(IIndicatorDataFactory factory, string name)
        {
            this.factory = factory;
            Name = name;
        }

        public string Name { get; }

        public int Count => items.Count;

        /// <summary>
        /// Reads the list directly, so an index below 0, or one at or beyond Count, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IIndicatorData this[int index] => items[index];

        public void Add(DateTime time, double value)
        {
            // The factory decides the point's type. The constructor does not check the factory, so
            // a null factory fails here rather than at construction.
            items.Add(factory.CreateIndicatorData(time, value));
        }

        public void Add(IIndicatorData data)
        {
            // Stores the given point as it is, bypassing the factory, so its type may differ from
            // the ones the factory makes.
            items.Add(data);
        }

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator<IIndicatorData> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
