// Stand-in for DevExpress.Xpf.LayoutControl: FlowLayoutControl, a panel that lays its children out
// in rows (wrapping at its width) with LayerSpace between them, and lets the user drag a child to
// another place, raising EndDrag when the drag ends; called members only.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.LayoutControl
{
    public class FlowLayoutControl : Panel
    {
        private UIElement dragged;

        public static readonly DependencyProperty LayerSpaceProperty = DependencyProperty.Register(
            "LayerSpace", typeof(double), typeof(FlowLayoutControl),
            new FrameworkPropertyMetadata(7.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public FlowLayoutControl() { Background = Brushes.Transparent; }

        /// <summary>Space between the children, across and down.</summary>
        public double LayerSpace
        {
            get { return (double)GetValue(LayerSpaceProperty); }
            set { SetValue(LayerSpaceProperty, value); }
        }

        /// <summary>The area inside the padding where the children are laid out.</summary>
        public Rect ContentBounds { get { return new Rect(0, 0, Math.Max(0, ActualWidth), Math.Max(0, ActualHeight)); } }

        public event EventHandler EndDrag;

        protected override Size MeasureOverride(Size available)
        {
            foreach (UIElement child in InternalChildren) { child.Measure(available); }
            return Arrange(available.Width, false);
        }

        protected override Size ArrangeOverride(Size final)
        {
            Arrange(final.Width, true);
            return final;
        }

        private Size Arrange(double width, bool place)
        {
            double x = 0, y = 0, rowHeight = 0, maxWidth = 0;
            foreach (UIElement child in InternalChildren)
            {
                Size s = child.DesiredSize;
                if (x > 0 && x + s.Width > width)
                {
                    x = 0;
                    y += rowHeight + LayerSpace;
                    rowHeight = 0;
                }
                if (place) { child.Arrange(new Rect(new Point(x, y), s)); }
                x += s.Width + LayerSpace;
                rowHeight = Math.Max(rowHeight, s.Height);
                maxWidth = Math.Max(maxWidth, x - LayerSpace);
            }
            return new Size(maxWidth, y + rowHeight);
        }

        private UIElement ChildAt(Point p)
        {
            foreach (UIElement child in InternalChildren)
            {
                var r = new Rect(child.TranslatePoint(new Point(), this), child.RenderSize);
                if (r.Contains(p)) { return child; }
            }
            return null;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            dragged = ChildAt(e.GetPosition(this));
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            UIElement target = ChildAt(e.GetPosition(this));
            if (dragged != null && target != null && target != dragged)
            {
                int index = InternalChildren.IndexOf(target);
                InternalChildren.Remove(dragged);
                InternalChildren.Insert(index, dragged);
                dragged = null;
                EndDrag?.Invoke(this, EventArgs.Empty);
            }
            dragged = null;
        }
    }
}
