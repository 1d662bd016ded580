// Stand-in for DevExpress.Xpf.Grid: GridControl shows its ItemsSource in its View, a TableView that is
// a WPF DataGrid; GridColumns stand for the DataGrid's columns, found by field name and, unless
// AutoGenerateColumns is None, created for the public properties of the items; called members only.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Grid
{
    public enum AutoGenerateColumnsMode { None, AddNew }

    public enum GridViewNavigationStyle { Row, Cell }

    /// <summary>One column, bound to the property of the items named by FieldName.</summary>
    public class GridColumn
    {
        private bool visible = true;

        /// <summary>
        /// A field name must be given here, and FieldName cannot change afterwards, unlike the
        /// toolkit's column, whose FieldName is settable.
        /// </summary>
        public GridColumn(string fieldName)
        {
            FieldName = fieldName;
            Column = new DataGridTextColumn { Header = fieldName, Binding = new Binding(fieldName), IsReadOnly = true };
        }

        public string FieldName { get; }

        internal DataGridColumn Column { get; }

        public object Header
        {
            get { return Column.Header; }
            set { Column.Header = value; }
        }

        /// <summary>
        /// Stored only, as are ColumnChooserHeaderCaption, ShowInColumnChooser and
        /// AllowUnboundExpressionEditor: this stub has no header tooltip, column chooser or
        /// expression editor for them to act on.
        /// </summary>
        public object ToolTip { get; set; }

        /// <summary>The caption in the column chooser, where hidden columns can be shown again.</summary>
        public object ColumnChooserHeaderCaption { get; set; }

        public bool ShowInColumnChooser { get; set; } = true;

        public bool AllowUnboundExpressionEditor { get; set; }

        public double Width
        {
            get { return Column.ActualWidth; }
            set { Column.Width = new DataGridLength(value); }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                Column.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal event EventHandler VisibleChanged;
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        /// <summary>The column of the field, or null.</summary>
        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }
    }

    /// <summary>The grid's view: a DataGrid showing the grid's columns.</summary>
    public class TableView : DataGrid
    {
        public TableView()
        {
            AutoGenerateColumns = false;
            CanUserAddRows = false;
            // Every view is read-only here, whereas the toolkit's TableView allows editing unless
            // AllowEditing is turned off.
            IsReadOnly = true;
        }

        public ObservableCollection<GridColumn> VisibleColumns { get; } = new ObservableCollection<GridColumn>();

        public ScrollBarVisibility VerticalScrollbarVisibility
        {
            get { return VerticalScrollBarVisibility; }
            set { VerticalScrollBarVisibility = value; }
        }

        /// <summary>Whether a column header offers its menu (sorting here).</summary>
        public bool IsColumnMenuEnabled { get; set; } = true;

        public GridViewNavigationStyle NavigationStyle
        {
            get { return SelectionUnit == DataGridSelectionUnit.FullRow ? GridViewNavigationStyle.Row : GridViewNavigationStyle.Cell; }
            set { SelectionUnit = value == GridViewNavigationStyle.Row ? DataGridSelectionUnit.FullRow : DataGridSelectionUnit.Cell; }
        }

        public bool AllowSorting
        {
            get { return CanUserSortColumns; }
            set { CanUserSortColumns = value; }
        }
    }

    [ContentProperty("View")]
    public class GridControl : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(object), typeof(GridControl), new PropertyMetadata(null, (d, e) => ((GridControl)d).OnItemsSourceChanged()));

        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(
            "View", typeof(TableView), typeof(GridControl), new PropertyMetadata(null, (d, e) => ((GridControl)d).OnViewChanged()));

        public GridControl()
        {
            Columns.CollectionChanged += Columns_CollectionChanged;
            View = new TableView();
        }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public TableView View
        {
            get { return (TableView)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        public AutoGenerateColumnsMode AutoGenerateColumns { get; set; } = AutoGenerateColumnsMode.AddNew;

        private void OnViewChanged()
        {
            Content = View;
            if (View == null) { return; }
            View.Columns.Clear();
            View.VisibleColumns.Clear();
            foreach (var c in Columns) { AddToView(c); }
            View.ItemsSource = ItemsSource as IEnumerable;
        }

        private void OnItemsSourceChanged()
        {
            if (View != null) { View.ItemsSource = ItemsSource as IEnumerable; }
            if (AutoGenerateColumns == AutoGenerateColumnsMode.None) { return; }
            Type itemType = ItemType(ItemsSource as IEnumerable);
            if (itemType == null) { return; }
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(itemType))
            {
                if (p.IsBrowsable && Columns[p.Name] == null) { Columns.Add(new GridColumn(p.Name)); }
            }
        }

        private static Type ItemType(IEnumerable items)
        {
            if (items == null) { return null; }
            Type list = items.GetType().GetInterfaces().Concat(new[] { items.GetType() })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>));
            if (list != null) { return list.GetGenericArguments()[0]; }
            return items.Cast<object>().FirstOrDefault()?.GetType();
        }

        private void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (GridColumn c in e.OldItems)
                {
                    c.VisibleChanged -= Column_VisibleChanged;
                    View?.Columns.Remove(c.Column);
                    View?.VisibleColumns.Remove(c);
                }
            }
            if (e.NewItems != null)
            {
                foreach (GridColumn c in e.NewItems) { AddToView(c); }
            }
        }

        private void AddToView(GridColumn c)
        {
            c.VisibleChanged -= Column_VisibleChanged;
            c.VisibleChanged += Column_VisibleChanged;
            if (View == null) { return; }
            View.Columns.Add(c.Column);
            if (c.Visible) { View.VisibleColumns.Add(c); }
        }

        private void Column_VisibleChanged(object sender, EventArgs e)
        {
            var c = (GridColumn)sender;
            if (View == null) { return; }
            if (!c.Visible) { View.VisibleColumns.Remove(c); }
            else if (!View.VisibleColumns.Contains(c)) { View.VisibleColumns.Add(c); }
        }
    }
}
