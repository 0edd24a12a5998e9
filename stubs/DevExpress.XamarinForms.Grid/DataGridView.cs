// Stand-in for DevExpress's DataGridView for Xamarin.Forms, which no registry here serves. It does a
// grid's work with plain Xamarin.Forms views: a row per item, a label per column, sorted, filtered and
// tappable. Only the members that the app's pages use are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/xamarin/2014/forms/datagrid", "DevExpress.XamarinForms.DataGrid")]

namespace DevExpress.XamarinForms.DataGrid
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum SelectionMode { None, Single, Multiple }

    public class DataGridGestureEventArgs : EventArgs
    {
        public DataGridGestureEventArgs(object item) => Item = item;

        public object Item { get; }
    }

    public class ColumnHeaderStyle
    {
        public Color BackgroundColor { get; set; }
        public Color FontColor { get; set; }
        public Color BorderColor { get; set; }
        public Thickness Padding { get; set; }
        public double FontSize { get; set; }
    }

    public class CellStyle
    {
        public Thickness Padding { get; set; }
        public Color BackgroundColor { get; set; }
        public Color BorderColor { get; set; }
        public Color SelectionColor { get; set; }
        public Color SelectionFontColor { get; set; }
        public Color BottomBorderColor { get; set; }
    }

    public class GridColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
        public GridLength Width { get; set; }
        public int Row { get; set; }
        public string AutoFilterCondition { get; set; }
    }

    public class TextColumn : GridColumn
    {
        public double FontSize { get; set; } = 14;
        public Color FontColor { get; set; } = Color.Default;
        public Thickness Padding { get; set; }
        public TextAlignment HorizontalContentAlignment { get; set; }
        public LineBreakMode LineBreakMode { get; set; }
    }

    public class DataGridView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(DataGridView),
            propertyChanged: (b, o, n) => ((DataGridView)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));
        /// <summary>
        /// This stub keeps the command but never runs it and never sets IsRefreshing, unlike
        /// DevExpress's grid, which runs it when the user pulls the grid down with pull-to-refresh
        /// enabled.
        /// </summary>
        public static readonly BindableProperty PullToRefreshCommandProperty = BindableProperty.Create(nameof(PullToRefreshCommand), typeof(ICommand), typeof(DataGridView));
        public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(DataGridView), false, BindingMode.TwoWay);
        public static readonly BindableProperty FilterStringProperty = BindableProperty.Create(nameof(FilterString), typeof(string), typeof(DataGridView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((DataGridView)b).Refresh());

        static readonly Regex ContainsTerm = new Regex(@"^Contains\(\[(\w+)\],\s*'((?:[^']|'')*)'\)$");

        readonly StackLayout rows = new StackLayout { Spacing = 0 };

        public DataGridView()
        {
            Content = rows;
            Columns.CollectionChanged += (s, e) => Refresh();
        }

        public event EventHandler<DataGridGestureEventArgs> Tap;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public ICommand PullToRefreshCommand { get => (ICommand)GetValue(PullToRefreshCommandProperty); set => SetValue(PullToRefreshCommandProperty, value); }
        public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty); set => SetValue(IsRefreshingProperty, value); }
        public string FilterString { get => (string)GetValue(FilterStringProperty); set => SetValue(FilterStringProperty, value); }

        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();
        /// <summary>
        /// These settings and the two styles are stored and ignored in this stub, while
        /// DevExpress's grid acts on them, for example by showing an auto-filter row or by sorting
        /// when a header is tapped.
        /// </summary>
        public bool IsPullToRefreshEnabled { get; set; }
        public bool AllowSort { get; set; }
        public Color BorderColor { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public ColumnHeaderStyle ColumnHeaderStyle { get; set; }
        public CellStyle CellStyle { get; set; }

        void OnItemsSourceChanged(INotifyCollectionChanged oldItems, INotifyCollectionChanged newItems)
        {
            if (oldItems != null) oldItems.CollectionChanged -= OnCollectionChanged;
            if (newItems != null) newItems.CollectionChanged += OnCollectionChanged;
            Refresh();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Refresh();

        static object Value(object item, string field) => item?.GetType().GetProperty(field)?.GetValue(item);

        bool Matches(object item)
        {
            if (string.IsNullOrWhiteSpace(FilterString))
                return true;
            // This stub understands only Contains([Field], 'text') terms joined by Or, and any
            // other term matches no row, unlike DevExpress's grid, which parses its full criteria
            // language.
            return Regex.Split(FilterString.Trim(), @"\s+Or\s+").Any(term =>
            {
                var m = ContainsTerm.Match(term.Trim());
                var text = m.Groups[2].Value.Replace("''", "'");
                return m.Success && (Value(item, m.Groups[1].Value)?.ToString() ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
            });
        }

        void Refresh()
        {
            var items = (ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>()).Where(Matches).ToList();
            IOrderedEnumerable<object> sorted = null;
            foreach (var column in Columns.Where(c => c.SortOrder != ColumnSortOrder.None))
            {
                Func<object, object> key = item => Value(item, column.FieldName);
                var descending = column.SortOrder == ColumnSortOrder.Descending;
                sorted = sorted == null
                    ? (descending ? items.OrderByDescending(key) : items.OrderBy(key))
                    : (descending ? sorted.ThenByDescending(key) : sorted.ThenBy(key));
            }

            // This stub draws no header row and ignores each column's Caption, Width and Row,
            // while DevExpress's grid shows a header with the captions.
            rows.Children.Clear();
            foreach (var item in sorted ?? (IEnumerable<object>)items)
            {
                var row = new StackLayout { BindingContext = item };
                foreach (var column in Columns)
                    row.Children.Add(new Label { Text = Value(item, column.FieldName)?.ToString() });
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => Tap?.Invoke(this, new DataGridGestureEventArgs(item));
                row.GestureRecognizers.Add(tap);
                rows.Children.Add(row);
            }
        }
    }
}
