using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using pelvario.spark.filters;
using pelvario.ui.settings;
using pelvario.ui.spark;
using pelvario.ui.utility.text;

namespace pelvario.ui.controls
{
    internal class DIYGridSortingEventArgs : EventArgs
    {
        public DIYGridSortingEventArgs(DIYGrid.ColumnBase column) => Column = column;

        public DIYGrid.ColumnBase Column { get; }
        public bool Handled { get; set; }
    }

    internal class GroupItemSelectionPivotEventArgs : EventArgs
    {
        public GroupItemSelectionPivotEventArgs(object group_item) => this.group_item = group_item;

        public object group_item { get; }
        public bool Handled { get; set; }
    }

    /// <summary>
    /// The list of rows under the grid's headers: one ListBoxItem per row, scrolled by its own
    /// ScrollViewer.
    /// </summary>
    internal class DIYGridRowsPresenter : ListBox
    {
        public event GroupItemSelectionPivotEventHandler GroupItemSelectionPivot;

        /// <summary>
        /// Selects exactly these rows, in one selection change.
        /// </summary>
        public void select_rows(IEnumerable rows) => SetSelectedItems(rows);

        /// <summary>
        /// A click on a group header asks the listeners whether the group pivots the selection.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            var group = DIYGrid.ancestor_or_self<GroupItem>(e.OriginalSource as DependencyObject);
            if (group != null && GroupItemSelectionPivot != null)
            {
                var args = new GroupItemSelectionPivotEventArgs(group.DataContext);
                GroupItemSelectionPivot(this, args);
                e.Handled = args.Handled;
            }
            base.OnPreviewMouseLeftButtonDown(e);
        }
    }

    /// <summary>
    /// A grid that draws its rows itself: a header strip of columns over a list of rows, where
    /// each row (a HighPerformanceRow) draws the render columns straight into its DrawingContext
    /// and hosts one element per framework-element column.
    /// </summary>
    internal partial class DIYGrid : Control
    {
        public static readonly Thickness DefaultCellPadding = new Thickness(3, 0, 3, 0);
        public static readonly SolidColorBrush DefaultSelectionHighlight = _frozen(new SolidColorBrush(Color.FromArgb(0x66, 0x7B, 0x68, 0xEE)));
        public static readonly Pen DefaultSelectionStroke = _frozen(new Pen(new SolidColorBrush(Colors.MediumSlateBlue), 1));

        static T _frozen<T>(T f) where T : Freezable { f.Freeze(); return f; }

        internal static T ancestor_or_self<T>(DependencyObject d) where T : DependencyObject
        {
            while (d != null && !(d is T)) d = d is Visual ? VisualTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d);
            return (T)d;
        }

        public static readonly DependencyProperty RowHeightProperty = WPFHelper.create_dp<double, DIYGrid>(nameof(RowHeight), (g, v) => g._relayout(), 20d);
        public static readonly DependencyProperty RowsProperty = WPFHelper.create_dp<IEnumerable, DIYGrid>(nameof(Rows), (g, v) => g._rows_presenter.ItemsSource = v);
        public static readonly DependencyProperty RowTemplateProperty = WPFHelper.create_dp<DataTemplate, DIYGrid>(nameof(RowTemplate), (g, v) => g._rows_presenter.ItemTemplate = v);
        public static readonly DependencyProperty SelectionModeProperty = WPFHelper.create_dp<SelectionMode, DIYGrid>(nameof(SelectionMode), (g, v) => g._rows_presenter.SelectionMode = v, SelectionMode.Extended);
        public static readonly DependencyProperty ColumnsProperty = WPFHelper.create_dp<ObservableCollection<ColumnBase>, DIYGrid>(nameof(Columns), (g, o, n) => g._on_columns_changed(o, n));

        /// <summary>
        /// The column key an element (e.g. a group header) stands for.
        /// </summary>
        public static readonly DependencyProperty ColumnKeyProperty = DependencyProperty.RegisterAttached("ColumnKey", typeof(object), typeof(DIYGrid));

        readonly DIYGridRowsPresenter _rows_presenter = new DIYGridRowsPresenter { HorizontalContentAlignment = HorizontalAlignment.Stretch };
        readonly StackPanel _headers = new StackPanel { Orientation = Orientation.Horizontal };

        public DIYGrid()
        {
            _rows_presenter.SelectionMode = SelectionMode;
            var dock = new DockPanel { LastChildFill = true };
            DockPanel.SetDock(_headers, Dock.Top);
            dock.Children.Add(_headers);
            dock.Children.Add(_rows_presenter);
            AddVisualChild(dock);
            _root = dock;
            SetCurrentValue(ColumnsProperty, new ObservableCollection<ColumnBase>());
        }

        readonly FrameworkElement _root;
        protected override int VisualChildrenCount => 1;
        protected override Visual GetVisualChild(int index) => _root;
        protected override Size MeasureOverride(Size constraint) { _root.Measure(constraint); return _root.DesiredSize; }
        protected override Size ArrangeOverride(Size size) { _root.Arrange(new Rect(size)); return size; }

        public double RowHeight { get => (double)GetValue(RowHeightProperty); set => SetValue(RowHeightProperty, value); }
        public IEnumerable Rows { get => (IEnumerable)GetValue(RowsProperty); set => SetValue(RowsProperty, value); }
        public DataTemplate RowTemplate { get => (DataTemplate)GetValue(RowTemplateProperty); set => SetValue(RowTemplateProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public ObservableCollection<ColumnBase> Columns { get => (ObservableCollection<ColumnBase>)GetValue(ColumnsProperty); set => SetValue(ColumnsProperty, value); }

        public ItemContainerGenerator RowContainerGenerator => _rows_presenter.ItemContainerGenerator;

        /// <summary>
        /// A header was clicked. Unless a handler sets Handled, the column's direction toggles.
        /// </summary>
        public event DIYGridSortingEventHandler Sorting;

        /// <summary>
        /// The columns moved, resized, appeared or disappeared: the argument is the new layout of
        /// the visible columns.
        /// </summary>
        public event Action<List<ColumnGeometry>> ColumnLayoutChanged;

        /// <summary>
        /// Left edge and width of each column in display order (hidden ones only when asked, with
        /// zero width).
        /// </summary>
        public List<ColumnGeometry> GetColumnGeometry(bool include_hidden)
        {
            var result = new List<ColumnGeometry>();
            var left = 0d;
            foreach (var c in Columns ?? Enumerable.Empty<ColumnBase>())
            {
                var width = c.is_visible && !c.is_collapsed ? c.Width : 0;
                if (width > 0 || include_hidden) result.Add(new ColumnGeometry(c, left, width));
                left += width;
            }
            return result;
        }

        void _on_columns_changed(ObservableCollection<ColumnBase> old_columns, ObservableCollection<ColumnBase> new_columns)
        {
            if (old_columns != null)
            {
                old_columns.CollectionChanged -= _on_column_collection_changed;
                foreach (var c in old_columns) c.PropertyChanged -= _on_column_property_changed;
            }
            if (new_columns != null)
            {
                new_columns.CollectionChanged += _on_column_collection_changed;
                foreach (var c in new_columns) c.PropertyChanged += _on_column_property_changed;
            }
            _relayout();
        }

        void _on_column_collection_changed(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (ColumnBase c in e.OldItems ?? Array.Empty<ColumnBase>()) c.PropertyChanged -= _on_column_property_changed;
            foreach (ColumnBase c in e.NewItems ?? Array.Empty<ColumnBase>()) c.PropertyChanged += _on_column_property_changed;
            _relayout();
        }

        void _on_column_property_changed(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ColumnBase.Width):
                case nameof(ColumnBase.is_visible):
                case nameof(ColumnBase.is_collapsed):
                case nameof(ColumnBase.Header):
                case nameof(ColumnBase.display_name):
                case nameof(ColumnBase.SortDirection):
                    _relayout();
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the header strip and tells the rows (ColumnLayoutChanged) where the columns are.
        /// </summary>
        void _relayout()
        {
            var geometry = GetColumnGeometry(false);
            _headers.Children.Clear();
            foreach (var g in geometry)
            {
                var column = g.column;
                // A column without a header of its own shows its (settings') display name.
                var title = column.Header ?? column.display_name;
                var header = new Button
                {
                    Content = column.SortDirection == null ? title
                        : new StackPanel { Orientation = Orientation.Horizontal, Children = { new ContentPresenter { Content = title }, new TextBlock { Text = column.SortDirection == ListSortDirection.Ascending ? " \u25B2" : " \u25BC" } } },
                    Width = g.width,
                    HorizontalContentAlignment = column.horizontal_alignment,
                };
                header.Click += (s, e) => _on_header_click(column);
                _headers.Children.Add(header);
            }
            ColumnLayoutChanged?.Invoke(geometry);
        }

        void _on_header_click(ColumnBase column)
        {
            var args = new DIYGridSortingEventArgs(column);
            Sorting?.Invoke(this, args);
            if (!args.Handled)
                column.SortDirection = column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
        }

        public readonly struct ColumnGeometry
        {
            public ColumnGeometry(ColumnBase column, double left, double width)
            {
                this.column = column;
                this.left = left;
                this.width = width;
            }

            public readonly ColumnBase column;
            public readonly double left;
            public readonly double width;
        }

        public interface IKeyedColumn<TKey>
        {
            TKey key { get; }
        }

        public interface IGridColumn
        {
        }

        /// <summary>
        /// The per-row store of one column's cell (the animations playing in it).
        /// </summary>
        public class CellStore
        {
            public ObservableCollection<CellAnimation> animations { get; } = new ObservableCollection<CellAnimation>();
        }

        public interface IGridColumn<TRow> : IGridColumn
        {
            CellStore get_cell_store(TRow row);
        }

        /// <summary>
        /// A column that draws its cell into the row's DrawingContext.
        /// </summary>
        public interface IRenderColumn<TRow>
        {
            void draw(TRow row, DrawingContext dc, ColumnGeometry position, double row_height);
        }

        public interface IFilterableColumn
        {
            IDataGridColumnFilter filter { get; }
            string filter_template { get; }
        }

        /// <summary>
        /// A row view model: raise_invalidated makes its row redraw.
        /// </summary>
        public interface IRowVM
        {
            event Action invalidated;
            void raise_invalidated();
        }

        public static class CellRender
        {
            /// <summary>
            /// Fills the cell with background (if any) and draws text in it, clipped to the cell,
            /// aligned within the cell less padding.
            /// </summary>
            public static void draw_text(DrawingContext dc, GlyphContext glyph_context, double font_size, string text, ColumnGeometry position, double row_height,
                Brush foreground, Brush background, HorizontalAlignment horizontal_alignment, VerticalAlignment vertical_alignment, Thickness padding)
            {
                var cell = new Rect(position.left, 0, Math.Max(0, position.width), row_height);
                if (background != null) dc.DrawRectangle(background, null, cell);
                var run = glyph_context.get_glyph_run(text, font_size,
                    Math.Max(0, position.width - padding.Left - padding.Right), Math.Max(0, row_height - padding.Top - padding.Bottom),
                    horizontal_alignment, position.left + padding.Left, vertical_alignment, padding.Top, true, true);
                if (run == null) return;
                dc.PushClip(new RectangleGeometry(cell));
                dc.DrawGlyphRun(foreground, run);
                dc.Pop();
            }
        }

        /// <summary>
        /// A grid column: header, width, visibility, sort direction and font, saved and restored
        /// through GridColumnSettings.
        /// </summary>
        public abstract class ColumnBase : INotifyPropertyChanged, ISortableDIYGridColumn, IGridColumn
        {
            string _id;
            object _header;
            double _width = 80;
            bool _is_visible = true;
            bool _is_collapsed;
            HorizontalAlignment _horizontal_alignment = HorizontalAlignment.Left;
            double _horizontal_offset;
            string _display_name;
            ListSortDirection? _sort_direction;
            FontWeight? _font_weight_override;

            /// <summary>Called when the owning view model is disposed; nothing to release by default.</summary>
            public virtual void Cleanup() { }
            Color? _font_color_override;
            Color? _background_color_override;
            FontFamily _fallback_font_family = TextUtils.StandardFontFamily;
            double _fallback_font_size = 11;
            Color _fallback_font_color = Colors.Black;
            FontWeight _fallback_font_weight = FontWeights.Normal;
            Color _fallback_background = Colors.White;

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Font family, size, colour or weight changed.
            /// </summary>
            public event Action font_params_changed;

            protected void raise_prop_changed(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

            protected bool set<T>(ref T field, T value, [CallerMemberName] string name = "")
            {
                if (EqualityComparer<T>.Default.Equals(field, value)) return false;
                field = value;
                raise_prop_changed(name);
                return true;
            }

            public string id { get => _id; set => set(ref _id, value); }
            public object Header { get => _header; set => set(ref _header, value); }
            public double Width { get => _width; set => set(ref _width, value); }
            public bool is_visible { get => _is_visible; set => set(ref _is_visible, value); }
            public bool is_collapsed { get => _is_collapsed; set => set(ref _is_collapsed, value); }
            public HorizontalAlignment horizontal_alignment { get => _horizontal_alignment; set => set(ref _horizontal_alignment, value); }
            public double horizontal_offset { get => _horizontal_offset; set => set(ref _horizontal_offset, value); }
            public string display_name { get => _display_name; set => set(ref _display_name, value); }

            /// <summary>
            /// The member rows are sorted on when the column has no comparer of its own.
            /// </summary>
            public string sort_member_path { get; set; }

            public ListSortDirection? SortDirection
            {
                get => _sort_direction;
                set { if (set(ref _sort_direction, value)) OnSortDirectionChanged(value); }
            }

            protected virtual void OnSortDirectionChanged(ListSortDirection? new_value) { }

            public FontFamily font_family => _fallback_font_family;
            public double font_size => _fallback_font_size;
            public FontWeight font_weight => _font_weight_override ?? _fallback_font_weight;
            public Color font_color => _font_color_override ?? _fallback_font_color;
            public Brush font_brush => _frozen(new SolidColorBrush(font_color));
            public Color background => _background_color_override ?? _fallback_background;
            public FontWeight? font_weight_override => _font_weight_override;
            public Color? font_color_override => _font_color_override;
            public Color? background_color_override => _background_color_override;

            /// <summary>
            /// The grid-wide font and background, used where the column has no override.
            /// </summary>
            public void set_fallback_font_params(FontFamily font_family, double font_size, Color font_color, FontWeight font_weight, Color background)
            {
                _fallback_font_family = font_family;
                _fallback_font_size = font_size;
                _fallback_font_color = font_color;
                _fallback_font_weight = font_weight;
                _fallback_background = background;
                _raise_font_params_changed();
            }

            void _raise_font_params_changed()
            {
                foreach (var p in new[] { nameof(font_family), nameof(font_size), nameof(font_weight), nameof(font_color), nameof(font_brush), nameof(background) })
                    raise_prop_changed(p);
                font_params_changed?.Invoke();
            }

            /// <summary>
            /// Takes the saved state of the column (the id is not changed).
            /// </summary>
            public void load_from(GridColumnSettings settings)
            {
                display_name = settings.display_name;
                is_visible = settings.is_visible;
                is_collapsed = settings.is_collapsed;
                Width = settings.width;
                horizontal_alignment = settings.horizontal_alignment;
                horizontal_offset = settings.horizontal_offset;
                _font_weight_override = settings.font_weight_override;
                _font_color_override = settings.font_color_override;
                _background_color_override = settings.background_color_override;
                _raise_font_params_changed();
            }

            public GridColumnSettings create() =>
                new GridColumnSettings(id, display_name, is_visible, is_collapsed, _font_weight_override, _font_color_override,
                    Width, horizontal_alignment, horizontal_offset, _background_color_override);

            public override string ToString() => id ?? Header?.ToString() ?? base.ToString();
        }

        public abstract class ColumnBase<TKey> : ColumnBase, IKeyedColumn<TKey>, ISortableDIYGridColumn<TKey>
        {
            TKey _key;

            protected ColumnBase() { }
            protected ColumnBase(TKey key) => this.key = key;

            public TKey key
            {
                get => _key;
                set { _key = value; on_key_initialized(value); }
            }

            TKey IDIYGridColumn<TKey>.id => key;

            protected virtual void on_key_initialized(TKey key) { }
        }

        /// <summary>
        /// A column whose cells are elements made by view_factory, bound to the row.
        /// </summary>
        public abstract class FrameworkElementColumnBase<TKey> : ColumnBase<TKey>, IFrameworkElementColumn
        {
            FrameworkElement IFrameworkElementColumn.create_view() => view_factory();

            protected FrameworkElementColumnBase() { }
            protected FrameworkElementColumnBase(TKey key) : base(key) { }

            public abstract FrameworkElement view_factory();

            /// <summary>
            /// Binds the element's font to the column's.
            /// </summary>
            protected void bind_font(FrameworkElement element)
            {
                element.SetBinding(TextBlock.FontFamilyProperty, new Binding(nameof(font_family)) { Source = this });
                element.SetBinding(TextBlock.FontSizeProperty, new Binding(nameof(font_size)) { Source = this });
                element.SetBinding(TextBlock.ForegroundProperty, new Binding(nameof(font_brush)) { Source = this });
            }
        }

        /// <summary>
        /// A text cell: TextBinding gives the text and ToolTipBinding the tooltip.
        /// </summary>
        public class TextColumn<TKey> : FrameworkElementColumnBase<TKey>, IFilterableColumn
        {
            readonly string _filter_template;

            public TextColumn(TKey key, IDataGridColumnFilter filter, string filter_template) : base(key)
            {
                this.filter = filter;
                _filter_template = filter_template;
            }

            public IDataGridColumnFilter filter { get; }
            public virtual string filter_template => _filter_template;
            public BindingBase TextBinding { get; set; }
            public BindingBase ToolTipBinding { get; set; }

            public override FrameworkElement view_factory()
            {
                var text = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Padding = DefaultCellPadding, TextTrimming = TextTrimming.CharacterEllipsis };
                bind_font(text);
                text.SetBinding(FrameworkElement.HorizontalAlignmentProperty, new Binding(nameof(horizontal_alignment)) { Source = this });
                if (TextBinding != null) text.SetBinding(TextBlock.TextProperty, TextBinding);
                if (ToolTipBinding != null) text.SetBinding(FrameworkElement.ToolTipProperty, ToolTipBinding);
                return text;
            }
        }

        /// <summary>
        /// An order type cell: the algo's badge and display name.
        /// </summary>
        public class OrderTypeColumn<TKey> : FrameworkElementColumnBase<TKey>, IFilterableColumn
        {
            readonly BindingBase _badge_fill;
            readonly BindingBase _display_name;

            public OrderTypeColumn(TKey key, BindingBase badge_fill, BindingBase display_name, IDataGridColumnFilter filter, string header = "Order Type") : base(key)
            {
                _badge_fill = badge_fill;
                _display_name = display_name;
                this.filter = filter;
                Header = header;
            }

            public IDataGridColumnFilter filter { get; }
            public virtual string filter_template => "DiscreteValuesTemplate";
            public BindingBase font_weight_binding { get; set; }

            public override FrameworkElement view_factory()
            {
                var item = new OrderTypeItem { VerticalAlignment = VerticalAlignment.Center };
                item.SetBinding(OrderTypeItem.BadgeFillProperty, _badge_fill);
                item.SetBinding(OrderTypeItem.DisplayNameProperty, _display_name);
                bind_font(item);
                if (font_weight_binding != null) item.SetBinding(Control.FontWeightProperty, font_weight_binding);
                return item;
            }
        }

        /// <summary>
        /// A text cell drawn directly: get_text gives the text, get_brush (if given) its colour.
        /// </summary>
        public class RenderTextColumn<TRow, TKey> : ColumnBase<TKey>, IRenderColumn<TRow>, IFilterableColumn
        {
            readonly Func<TRow, string> _get_text;
            readonly Func<TRow, Brush> _get_brush;
            readonly string _filter_template;
            GlyphContext _glyph_context;

            public RenderTextColumn(TKey key, Func<TRow, string> get_text, IDataGridColumnFilter filter, string filter_template, Func<TRow, Brush> get_brush = null) : base(key)
            {
                _get_text = get_text;
                _get_brush = get_brush;
                this.filter = filter;
                _filter_template = filter_template;
                font_params_changed += () => _glyph_context = null;
            }

            public IDataGridColumnFilter filter { get; }
            public string filter_template => _filter_template;

            public void draw(TRow row, DrawingContext dc, ColumnGeometry position, double row_height) =>
                CellRender.draw_text(dc, _glyph_context ??= GlyphContext.create(font_family, font_weight), font_size, _get_text(row), position, row_height,
                    _get_brush?.Invoke(row) ?? font_brush, null, horizontal_alignment, VerticalAlignment.Center, DefaultCellPadding);
        }

        /// <summary>
        /// The element of one row: draws the row's render columns and hosts the cells of the
        /// framework-element columns, laid out as the owning grid's columns are.
        /// </summary>
        public class HighPerformanceRow<TRow> : Panel
        {
            DIYGrid _grid;
            List<ColumnGeometry> _layout = new List<ColumnGeometry>();
            readonly Dictionary<ColumnBase, FrameworkElement> _cells = new Dictionary<ColumnBase, FrameworkElement>();
            IRowVM _row_vm;

            public HighPerformanceRow()
            {
                Loaded += (s, e) => _attach();
                Unloaded += (s, e) => _detach();
                DataContextChanged += (s, e) => _on_row_changed();
            }

            void _attach()
            {
                _grid = ancestor_or_self<DIYGrid>(this);
                if (_grid == null) return;
                _grid.ColumnLayoutChanged += _on_layout;
                _on_layout(_grid.GetColumnGeometry(false));
                _on_row_changed();
            }

            void _detach()
            {
                if (_grid != null) _grid.ColumnLayoutChanged -= _on_layout;
                if (_row_vm != null) _row_vm.invalidated -= InvalidateVisual;
                _row_vm = null;
                _grid = null;
            }

            void _on_row_changed()
            {
                if (_row_vm != null) _row_vm.invalidated -= InvalidateVisual;
                _row_vm = DataContext as IRowVM;
                if (_row_vm != null) _row_vm.invalidated += InvalidateVisual;
                InvalidateVisual();
            }

            void _on_layout(List<ColumnGeometry> layout)
            {
                _layout = layout;
                foreach (var c in _cells.Keys.Where(c => !layout.Any(g => g.column == c)).ToList())
                {
                    Children.Remove(_cells[c]);
                    _cells.Remove(c);
                }
                foreach (var g in layout)
                    if (g.column is IFrameworkElementColumn fc && !_cells.ContainsKey(g.column))
                        Children.Add(_cells[g.column] = fc.create_view());
                InvalidateMeasure();
                InvalidateVisual();
            }

            double _row_height => _grid?.RowHeight ?? 20;

            protected override Size MeasureOverride(Size available)
            {
                foreach (var g in _layout)
                    if (_cells.TryGetValue(g.column, out var e)) e.Measure(new Size(g.width, _row_height));
                return new Size(_layout.Count == 0 ? 0 : _layout[^1].left + _layout[^1].width, _row_height);
            }

            protected override Size ArrangeOverride(Size size)
            {
                foreach (var g in _layout)
                    if (_cells.TryGetValue(g.column, out var e)) e.Arrange(new Rect(g.left, 0, g.width, size.Height));
                return size;
            }

            protected override void OnRender(DrawingContext dc)
            {
                base.OnRender(dc);
                if (!(DataContext is TRow row)) return;
                foreach (var g in _layout)
                    if (g.column is IRenderColumn<TRow> rc) rc.draw(row, dc, g, ActualHeight);
            }
        }

        interface IFrameworkElementColumn
        {
            FrameworkElement create_view();
        }
    }
}
