// Stand-in for DevExpress.Xpf.Charts: a ChartControl that draws the line series of its XYDiagram2D
// over the items of its DataSource (value of ValueDataMember against the item's place: the
// arguments are taken as categories), within the Y range set on AxisY or else the data's own range;
// it redraws when the items change. Called members only.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace DevExpress.Xpf.Charts
{
    public enum ScaleType { Qualitative }

    public class Range
    {
        public object MinValue { get; private set; }
        public object MaxValue { get; private set; }

        internal event EventHandler Changed;

        public void SetMinMaxValues(object min, object max)
        {
            MinValue = min;
            MaxValue = max;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public abstract class Axis2D : FrameworkContentElement
    {
        public Range Range { get; } = new Range();

        /// <summary>
        /// Stored only: no axis is drawn in this stub, while the toolkit's chart draws its axes and
        /// hides an axis when this is false.
        /// </summary>
        public bool Visible { get; set; } = true;
    }

    public class AxisX2D : Axis2D { }

    public class AxisY2D : Axis2D { }

    public abstract class Series : FrameworkContentElement
    {
        public ScaleType ArgumentScaleType { get; set; }
        public string ArgumentDataMember { get; set; }
        public string ValueDataMember { get; set; }
    }

    public class LineSeries2D : Series
    {
        public SolidColorBrush Brush { get; set; } = Brushes.SteelBlue;
    }

    public abstract class Diagram : FrameworkContentElement
    {
    }

    [ContentProperty("Series")]
    public class XYDiagram2D : Diagram
    {
        public XYDiagram2D()
        {
            Series.CollectionChanged += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
            AxisY.Range.Changed += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
        }

        public ObservableCollection<Series> Series { get; } = new ObservableCollection<Series>();

        public AxisX2D AxisX { get; } = new AxisX2D();

        public AxisY2D AxisY { get; } = new AxisY2D();

        internal event EventHandler Changed;
    }

    [ContentProperty("Diagram")]
    public class ChartControl : Control
    {
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            "DataSource", typeof(object), typeof(ChartControl),
            new PropertyMetadata(null, (d, e) => ((ChartControl)d).OnDataSourceChanged(e.OldValue, e.NewValue)));

        private Diagram diagram;

        public Diagram Diagram
        {
            get { return diagram; }
            set
            {
                if (diagram is XYDiagram2D old) { old.Changed -= Redraw; }
                diagram = value;
                if (diagram is XYDiagram2D xy) { xy.Changed += Redraw; }
                InvalidateVisual();
            }
        }

        public object DataSource
        {
            get { return GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// Stored only: no crosshair is shown in this stub, while the toolkit's chart shows one
        /// when this is true.
        /// </summary>
        public bool CrosshairEnabled { get; set; } = true;

        private void Redraw(object sender, EventArgs e) { Dispatcher.BeginInvoke(new Action(InvalidateVisual)); }

        private void OnDataSourceChanged(object oldValue, object newValue)
        {
            if (oldValue is INotifyCollectionChanged o) { o.CollectionChanged -= Redraw; }
            if (newValue is INotifyCollectionChanged n) { n.CollectionChanged += Redraw; }
            InvalidateVisual();
        }

        private static double[] Values(IList items, string member)
        {
            var values = new double[items.Count];
            for (int i = 0; i < items.Count; i++)
            {
                PropertyDescriptor p = member == null ? null : TypeDescriptor.GetProperties(items[i]).Find(member, false);
                values[i] = p == null ? double.NaN : Convert.ToDouble(p.GetValue(items[i]));
            }
            return values;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            dc.DrawRectangle(Background ?? Brushes.Transparent, null, new Rect(RenderSize));
            var xy = Diagram as XYDiagram2D;
            var source = DataSource as IEnumerable;
            if (xy == null || source == null) { return; }
            IList items = source.Cast<object>().ToList();
            if (items.Count == 0) { return; }
            var lines = xy.Series.Select(s => Tuple.Create(s, Values(items, s.ValueDataMember))).ToList();
            double min, max;
            if (xy.AxisY.Range.MinValue != null && xy.AxisY.Range.MaxValue != null)
            {
                min = Convert.ToDouble(xy.AxisY.Range.MinValue);
                max = Convert.ToDouble(xy.AxisY.Range.MaxValue);
            }
            else
            {
                var all = lines.SelectMany(l => l.Item2).Where(v => !double.IsNaN(v)).ToList();
                if (all.Count == 0) { return; }
                min = all.Min();
                max = all.Max();
            }
            if (max <= min) { max = min + 1; }
            double w = RenderSize.Width, h = RenderSize.Height;
            double step = items.Count > 1 ? w / (items.Count - 1) : 0;
            foreach (var line in lines)
            {
                var pen = new Pen((line.Item1 as LineSeries2D)?.Brush ?? Brushes.SteelBlue, 1);
                Point? last = null;
                for (int i = 0; i < line.Item2.Length; i++)
                {
                    double v = line.Item2[i];
                    if (double.IsNaN(v)) { last = null; continue; }
                    // Points sit at even steps by their place in the items, and ArgumentDataMember
                    // and ArgumentScaleType are never read. The toolkit's chart takes each point's
                    // argument from ArgumentDataMember.
                    var p = new Point(i * step, h - (v - min) / (max - min) * h);
                    if (last.HasValue) { dc.DrawLine(pen, last.Value, p); }
                    last = p;
                }
            }
        }
    }
}
