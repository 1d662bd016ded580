/*
 * Holds the saved state of a bid/ask chart for the serialization layer: each private field carries
 * a SerializationFieldName, and the serialization constructor only passes its arguments on to the
 * base. GetBarData never returns null and gives a new empty list when nothing was saved, while
 * Data returns the field as it is. Dispose drops the bar list and sets IsDisposed, after which
 * Data is null and GetBarData returns a new empty list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelnoNor.Trading.Chart;
using MelnoNor.Trading.Serialization;

namespace MelnoNor.Trading.Components.WPF.Chart
{
    /// <summary>The saved state of a bid/ask chart: its symbol, its bars and their periodicity.</summary>
    [Serializable]
    [SerializationTypeName(ThisTypeName)]
    public class ChartWPFSerializationInfo : ComponentSerializationInfo, IDisposable
    {
        private const string ThisTypeName = "ChartWPFSerializationInfo";

        [SerializationFieldName("BarData")]
        private List<BarData> data;
        [SerializationFieldName("BarSize")]
        private int barSize;
        [SerializationFieldName("ItemCode")]
        private string itemCode;
        [SerializationFieldName("Interval")]
        private Periodicity interval;

        public ChartWPFSerializationInfo()
        {
        }

        protected ChartWPFSerializationInfo(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>The saved bars; null when none were saved.</summary>
        public List<BarData> Data { get { return data; } }

        /// <summary>True once the bars have been let go.</summary>
        public bool IsDisposed { get; private set; }

        public int BarSize { get { return barSize; } set { barSize = value; } }
        public string ItemCode { get { return itemCode; } set { itemCode = value; } }
        public Periodicity Interval { get { return interval; } set { interval = value; } }

        public List<BarData> GetBarData() { return data ?? new List<BarData>(); }

        /// <summary>
        /// Stores the caller's list reference itself, not a copy, so later changes to that list
        /// show up in Data and in GetBarData.
        /// </summary>
        public void SetBarData(List<BarData> bars) { data = bars; }

        public void Dispose()
        {
            data = null;
            IsDisposed = true;
        }
    }
}
