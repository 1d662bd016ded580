// Stand-in for DevExpress.Xpf.LayoutControl: FlowLayoutControl, a panel that lays its children out
// in rows (wrapping at its width) with LayerSpace between them, and lets the user drag a child to
// another place, raising EndDrag when the drag ends; its children can be made from ItemsSource and
// ItemTemplate; called members only.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.LayoutControl
{
    public class FlowLayoutControl : Panel
    {
        private UIElement dragged;
        private Point pressed;

        public static readonly DependencyProperty LayerSpaceProperty = DependencyProperty.Register(
            "LayerSpace", typeof(double), typeof(FlowLayoutControl),
            new FrameworkPropertyMetadata(7.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(FlowLayoutControl), new PropertyMetadata(null, OnItemsChanged));

        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
            "ItemTemplate", typeof(DataTemplate), typeof(FlowLayoutControl), new PropertyMetadata(null, OnItemsChanged));

        public FlowLayoutControl() { Background = Brushes.Transparent; }

        /// <summary>The items shown, one child each made from <see cref="ItemTemplate"/>; followed as the collection changes.</summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>The template of a child: its root, with the item as its DataContext.</summary>
        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        private static void OnItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (FlowLayoutControl)d;
            if (e.Property == ItemsSourceProperty)
            {
                var old = e.OldValue as INotifyCollectionChanged;
                if (old != null) { old.CollectionChanged -= control.Items_CollectionChanged; }
                var items = e.NewValue as INotifyCollectionChanged;
                if (items != null) { items.CollectionChanged += control.Items_CollectionChanged; }
            }
            control.Items_CollectionChanged(control, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => Items_CollectionChanged(sender, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset))));
                return;
            }
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                int index = e.NewStartingIndex < 0 ? Children.Count : Math.Min(e.NewStartingIndex, Children.Count);
                foreach (object item in e.NewItems) { Children.Insert(index++, CreateChild(item)); }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (object item in e.OldItems)
                {
                    var child = Children.OfType<FrameworkElement>().FirstOrDefault(c => Equals(c.DataContext, item));
                    if (child != null) { Children.Remove(child); }
                }
            }
            else
            {
                Children.Clear();
                if (ItemsSource == null) { return; }
                foreach (object item in ItemsSource) { Children.Add(CreateChild(item)); }
            }
        }

        private UIElement CreateChild(object item)
        {
            var child = (ItemTemplate != null ? ItemTemplate.LoadContent() : null) as FrameworkElement ?? new ContentPresenter { Content = item };
            child.DataContext = item;
            return child;
        }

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
                // LayerSpace also separates the children within a row. The toolkit's
                // FlowLayoutControl uses its separate ItemSpace there and keeps LayerSpace for the
                // gap between rows.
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
            // Any child can be dragged in this stub, while the toolkit's FlowLayoutControl moves
            // items only when AllowItemMoving is on.
            dragged = ChildAt(e.GetPosition(this));
            pressed = e.GetPosition(this);
        }

        /// <summary>A child dragged further than the system's drag distance keeps the mouse until it is released, inside or out.</summary>
        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            // Nothing moves or is previewed while the mouse moves; the stub only captures the
            // mouse, and the reordering happens at release. The toolkit's control shows the item
            // moving during the drag.
            if (dragged != null && e.LeftButton == MouseButtonState.Pressed && !IsMouseCaptured)
            {
                Vector moved = e.GetPosition(this) - pressed;
                if (Math.Abs(moved.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(moved.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    CaptureMouse();
                }
            }
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            bool captured = IsMouseCaptured;
            if (captured) { ReleaseMouseCapture(); }
            UIElement target = ChildAt(e.GetPosition(this));
            if (dragged != null && target != null && target != dragged)
            {
                int index = InternalChildren.IndexOf(target);
                InternalChildren.Remove(dragged);
                InternalChildren.Insert(index, dragged);
                dragged = null;
                EndDrag?.Invoke(this, EventArgs.Empty);
            }
            else if (dragged != null && captured && target == null)
            {
                // Dropped outside the children: the drag ends there (the dealing rates detach the cell).
                dragged = null;
                EndDrag?.Invoke(this, EventArgs.Empty);
            }
            dragged = null;
        }
    }
}
