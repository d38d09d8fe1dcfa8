/*
 * A WPF control for editing a synthetic's execution strategy. It shows a templated data grid with
 * one column per leg tuple and one row per parameter row view model, and the rows are grouped by
 * section path. Applying the template, or changing LegTuples or either cell template converter,
 * disposes the previous adorner and subscription and then rebuilds the columns. Cell templates are
 * chosen by converters keyed on the cell's data type, and read-only rows or disabled cells fall
 * back to the display element. Two adorners draw view-model validation errors and vertical column
 * lines, and LegSpreaderParamsTuple keeps one contract leg's security in sync.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using briribex.api;
using System.ComponentModel;
using pelvario.spark;
using pelvario.user.settings;
using System.Collections;
using static briribex.api.SyntheticContract.Types;
using briribex.api.core;
using briribex.collections;
using pelvario.ui.controls;
using pelvario.ui.shell;
using pelvario.utils;
using static pelvario.spark.SyntheticEditorVM;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using pelvario.ui.utility;
using System.Windows.Media;
using System.Windows.Input;



namespace pelvario.ui.spark
{
    /// <summary>
    /// The template must contain a DataGridEx named PART_DataGrid. Until that part exists, column
    /// building does nothing.
    /// </summary>
    class ExecutionStrategyEditor : Control
    {
        /// <summary>
        /// Key of the column header template used when IsNew is true. It is looked up with
        /// TryFindResource, so if the resource is missing the column gets a null header template.
        /// </summary>
        public const string RemovableColumnHeaderTemplateKey = "RemovableColumnHeaderTemplate";
        public const string NonRemovableColumnHeaderTemplateKey = "ReadOnlyColumnHeaderTemplate";
        /// <summary>
        /// Key of the placeholder column appended after the leg columns for new strategies. It is
        /// resolved with FindResource, which throws when the key is missing.
        /// </summary>
        public const string AddColumnPlaceholderKey = "AddColumnPlaceholder";
        /// <summary>
        /// Subtracted from every vertical line's x in ExecutionStrategyGridLineAdorner. Row group
        /// indentation shifts the cells but not the grid's coordinates.
        /// </summary>
        public const double GroupLevelIndent = 18d;

        public static readonly DependencyProperty SyntheticNameProperty = DependencyProperty.Register(nameof(SyntheticName), typeof(string), typeof(ExecutionStrategyEditor), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public string SyntheticName { get { return GetValue(SyntheticNameProperty) as string; } set { SetValue(SyntheticNameProperty, value); } }

        public static readonly DependencyProperty TickFactorsProperty = DependencyProperty.Register(nameof(TickFactors), typeof(TickFactors), typeof(ExecutionStrategyEditor), new FrameworkPropertyMetadata(new TickFactors(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public TickFactors TickFactors { get { return GetValue(TickFactorsProperty) as TickFactors; } set { SetValue(TickFactorsProperty, value); } }

        public static readonly DependencyProperty UseFractionalTicksProperty = WPFHelper.create_dp<bool, ExecutionStrategyEditor>(nameof(UseFractionalTicks), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, defaultValue: true);
        public bool UseFractionalTicks
        {
            get { return (bool) GetValue(UseFractionalTicksProperty); }
            set { SetValue(UseFractionalTicksProperty, value); }
        }

        public static readonly DependencyProperty IntegerTickSizeProperty = WPFHelper.create_dp<int, ExecutionStrategyEditor>(nameof(IntegerTickSize), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, defaultValue: 1);
        public int IntegerTickSize
        {
            get { return (int) GetValue(IntegerTickSizeProperty); }
            set { SetValue(IntegerTickSizeProperty, value); }
        }

        /// <summary>
        /// A change re-coerces CanUserAddNewLeg. IsNew is only read while columns are being built,
        /// so changing it does not rebuild the columns on its own.
        /// </summary>
        public static readonly DependencyProperty IsNewProperty = DependencyProperty.Register(nameof(IsNew), typeof(bool), typeof(ExecutionStrategyEditor), new PropertyMetadata(false, OnIsNewChanged));
        private static void OnIsNewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(CanUserAddNewLegProperty);
        }

        public bool IsNew { get { return (bool) GetValue(IsNewProperty); } set { SetValue(IsNewProperty, value); } }

        public static readonly DependencyProperty CanUserAddNewLegProperty = DependencyProperty.Register(nameof(CanUserAddNewLeg), typeof(bool), typeof(ExecutionStrategyEditor), new PropertyMetadata(false, null, CoerceCanUserAddNewLeg));
        /// <summary>
        /// Blocks adding legs unless IsNew is true. With IsNew false, a base value of true is
        /// coerced to false. When IsNew becomes true again, the re-coercion restores the stored
        /// base value.
        /// </summary>
        private static object CoerceCanUserAddNewLeg(DependencyObject d, object baseValue)
        {
            var new_val = (bool) baseValue;
            if (new_val && !((ExecutionStrategyEditor) d).IsNew)
            {
                return false;
            }
            return new_val;
        }
        public bool CanUserAddNewLeg { get { return (bool) GetValue(CanUserAddNewLegProperty); } set { SetValue(CanUserAddNewLegProperty, value); } }

        public static readonly DependencyProperty IsNewLegPopupOpenProperty = DependencyProperty.Register(nameof(IsNewLegPopupOpen), typeof(bool), typeof(ExecutionStrategyEditor), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public bool IsNewLegPopupOpen { get { return (bool) GetValue(IsNewLegPopupOpenProperty); } set { SetValue(IsNewLegPopupOpenProperty, value); } }

        public static readonly DependencyProperty PriceCalcProperty = DependencyProperty.Register(nameof(PriceCalc), typeof(PriceCalc), typeof(ExecutionStrategyEditor), new FrameworkPropertyMetadata(default(PriceCalc), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public PriceCalc PriceCalc { get { return (PriceCalc) GetValue(PriceCalcProperty); } set { SetValue(PriceCalcProperty, value); } }
        public static readonly IEnumerable<PriceCalc> PriceCalcItems = EnumHelper.get_values<PriceCalc>();

        /// <summary>
        /// Default is an empty array. A change triggers a column rebuild, and the coercion turns
        /// null or any other type into an empty array, so column building never enumerates null.
        /// </summary>
        public static readonly DependencyProperty LegTuplesProperty = DependencyProperty.Register(nameof(LegTuples), typeof(IReadOnlyCollection<LegSpreaderParamsTuple>), typeof(ExecutionStrategyEditor), new FrameworkPropertyMetadata(new LegSpreaderParamsTuple[0], FrameworkPropertyMetadataOptions.AffectsMeasure, ConnectLegTuples, CoerceLegTuples));
        private static object CoerceLegTuples(DependencyObject d, object baseValue)
        {
            // For example, setting null yields an empty array, and the grid then keeps only the
            // placeholder column, if any.
            return baseValue as IReadOnlyCollection<LegSpreaderParamsTuple> ?? new LegSpreaderParamsTuple[0];
        }
        public IReadOnlyCollection<LegSpreaderParamsTuple> LegTuples { get { return GetValue(LegTuplesProperty) as IReadOnlyCollection<LegSpreaderParamsTuple>; } set { SetValue(LegTuplesProperty, value); } }

        public static readonly DependencyProperty ParameterRowsProperty = DependencyProperty.Register(nameof(ParameterRows), typeof(IEnumerable<IParameterRowVM>), typeof(ExecutionStrategyEditor), new PropertyMetadata(Enumerable.Empty<IParameterRowVM>(), OnParameterRowsChanged));
        /// <summary>
        /// The new value is checked against INotifyCollectionChanged before use. The rows are
        /// copied into a private ObservableCollection, so later changes in the source collection
        /// would not reach the view.
        /// </summary>
        private static void OnParameterRowsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ExceptionAssert.Argument.IsNot<INotifyCollectionChanged>(e.NewValue, nameof(ParameterRows));
            ((ExecutionStrategyEditor) d)._on_new_parameter_rows(e.NewValue as IEnumerable<IParameterRowVM>);
        }

        /// <summary>
        /// Only acts while _rows is null. The first assignment creates the row collection and its
        /// view, and every later assignment of ParameterRows is ignored here.
        /// </summary>
        void _on_new_parameter_rows(IEnumerable<IParameterRowVM> new_rows)
        {
            if (_rows == null)
            {
                _rows = new ObservableCollection<IParameterRowVM>(new_rows);
                var rows_view = ParameterRowsView = CollectionViewSource.GetDefaultView(_rows);
                Action set_group_descriptions = () =>
                {
                    // One group level per element of the longest section_path. For example, paths
                    // of lengths 1 and 3 give three descriptions, grouping by the row indexer with
                    // "[0]", "[1]" and "[2]". An empty collection gives none.
                    var num_group_levels = _rows.Count == 0 ? 0 : _rows.Max(r => r.section_path.Length);
                    for (int i_group_level = 0; i_group_level < num_group_levels; i_group_level++)
                    {
                        rows_view.GroupDescriptions.Add(new PropertyGroupDescription(string.Format("[{0}]", i_group_level)));
                    }
                };
                set_group_descriptions();
                // Any change to _rows clears the group descriptions and recomputes them, so the
                // level count follows the current longest path.
                _rows.CollectionChanged += (s, e) =>
                {
                    rows_view.GroupDescriptions.Clear();
                    set_group_descriptions();
                };
            }
        }

        public IEnumerable<IParameterRowVM> ParameterRows { get { return GetValue(ParameterRowsProperty) as IEnumerable<IParameterRowVM>; } set { SetValue(ParameterRowsProperty, value); } }

        private ObservableCollection<IParameterRowVM> _rows;

        /// <summary>
        /// Read-only to bindings. Only the public setter, which uses the key, can assign the view.
        /// </summary>
        private static readonly DependencyPropertyKey ParameterRowsViewPropertyKey = DependencyProperty.RegisterReadOnly(nameof(ParameterRowsView), typeof(ICollectionView), typeof(ExecutionStrategyEditor), new PropertyMetadata());

        public static readonly DependencyProperty ParameterRowsViewProperty = ParameterRowsViewPropertyKey.DependencyProperty;
        public ICollectionView ParameterRowsView { get { return GetValue(ParameterRowsViewProperty) as ICollectionView; } set { SetValue(ParameterRowsViewPropertyKey, value); } }

        /// <summary>
        /// Rebuilds the columns on change, because each existing column keeps the converters it was
        /// given when it was constructed.
        /// </summary>
        public static readonly DependencyProperty ParameterCellTemplateConverterProperty = DependencyProperty.Register(nameof(ParameterCellTemplateConverter), typeof(IValueConverter), typeof(ExecutionStrategyEditor), new PropertyMetadata(ConnectLegTuples));
        public IValueConverter ParameterCellTemplateConverter { get { return GetValue(ParameterCellTemplateConverterProperty) as IValueConverter; } set { SetValue(ParameterCellTemplateConverterProperty, value); } }

        public static readonly DependencyProperty ParameterCellEditingTemplateConverterProperty = DependencyProperty.Register(nameof(ParameterCellEditingTemplateConverter), typeof(IValueConverter), typeof(ExecutionStrategyEditor), new PropertyMetadata(ConnectLegTuples));
        public IValueConverter ParameterCellEditingTemplateConverter { get { return GetValue(ParameterCellEditingTemplateConverterProperty) as IValueConverter; } set { SetValue(ParameterCellEditingTemplateConverterProperty, value); } }

        public static readonly DependencyProperty RowHasErrorsProperty = DependencyProperty.RegisterAttached("RowHasErrors", typeof(bool), typeof(ExecutionStrategyEditor), new PropertyMetadata(false));
        public static bool GetRowHasErrors(DependencyObject d) { return (bool) d.GetValue(RowHasErrorsProperty); }
        public static void SetRowHasErrors(DependencyObject d, bool value) { d.SetValue(RowHasErrorsProperty, value); }

        public static readonly DependencyProperty CellDataTypeProperty = DependencyProperty.RegisterAttached("CellDataType", typeof(Type), typeof(ExecutionStrategyEditor), new PropertyMetadata(null));
        public static Type GetCellDataType(DependencyObject d) { return d.GetValue(CellDataTypeProperty) as Type; }
        public static void SetCellDataType(DependencyObject d, Type value) { d.SetValue(CellDataTypeProperty, value); }

        public static readonly DependencyProperty RemoveLegCommandProperty = DependencyProperty.Register("RemoveLegCommand", typeof(ICommand), typeof(ExecutionStrategyEditor));
        public ICommand RemoveLegCommand { get { return GetValue(RemoveLegCommandProperty) as ICommand; } set { SetValue(RemoveLegCommandProperty, value); } }

        public static readonly DependencyProperty ContractPickerModelProperty = DependencyProperty.Register("ContractPickerModel", typeof(ContractPickerModel), typeof(ExecutionStrategyEditor));
        public ContractPickerModel ContractPickerModel { get { return GetValue(ContractPickerModelProperty) as ContractPickerModel; } set { SetValue(ContractPickerModelProperty, value); } }

        public static readonly DependencyProperty HedgePricingItemsSourceProperty = WPFHelper.create_dp<IEnumerable, ExecutionStrategyEditor>(nameof(HedgePricingItemsSource), null);
        public IEnumerable HedgePricingItemsSource { get { return GetValue(HedgePricingItemsSourceProperty) as IEnumerable; } set { SetValue(HedgePricingItemsSourceProperty, value); } }

        public static readonly DependencyProperty HedgePricingProperty = WPFHelper.create_dp<object, ExecutionStrategyEditor>(nameof(HedgePricing), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null);
        public object HedgePricing { get { return GetValue(HedgePricingProperty); } set { SetValue(HedgePricingProperty, value); } }

        /// <summary>
        /// Points the default style key at this type so a theme style supplies the template.
        /// </summary>
        static ExecutionStrategyEditor()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ExecutionStrategyEditor), new FrameworkPropertyMetadata(typeof(ExecutionStrategyEditor)));
        }

        public ExecutionStrategyEditor()
        {
            // The error adorner is attached again each time the control is loaded, through the
            // helper.
            AdornerHelper.attach_continuously_on_loaded(() => new ExecutionStrategyErrorAdorner(this), this);
        }

        public override void OnApplyTemplate()
        {
            // PART_DataGrid only exists after the template is applied. Property callbacks that run
            // earlier find no grid and change nothing.
            _connect_leg_tuples();
        }

        IDisposable _dg_line_adorner;
        IDisposable _legs_collection_changed_sub;

        private static void ConnectLegTuples(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ExecutionStrategyEditor) d)._connect_leg_tuples();
        }

        private void _connect_leg_tuples()
        {
            // Releases the previous line adorner and collection subscription first, so repeated
            // rebuilds do not stack adorners or handlers on the grid.
            Disposable.dispose(ref _dg_line_adorner);
            Disposable.dispose(ref _legs_collection_changed_sub);
            var dg = (DataGridEx) GetTemplateChild("PART_DataGrid");
            if (dg != null)
            {
                var legs = LegTuples;
                // Fills the grid's columns with one generated column per leg, in the order of
                // LegTuples.
                dg.Columns.SetItems(legs.Select(_column_factory));

                if (IsNew)
                {
                    // The add-column placeholder comes last, after all leg columns, and appears
                    // only for new strategies.
                    dg.Columns.Add((DataGridColumn) FindResource(AddColumnPlaceholderKey));
                }
                _dg_line_adorner = AdornerHelper.attach_continuously_on_loaded(() => new ExecutionStrategyGridLineAdorner(dg), dg);

                // Only leg collections that implement INotifyCollectionChanged are followed. For
                // them, each change event is applied to the columns with the same factory. For
                // other collections, the subscription stays null.
                _legs_collection_changed_sub = (legs as INotifyCollectionChanged)?.Subscribe((s, e) =>
                {
                    dg.Columns.ReflectChange(legs, _column_factory, e);
                });
            }
        }

        /// <summary>
        /// Builds one column for a leg with the current converters. The header template depends on
        /// IsNew, and the right border is a 1-pixel dark gray line for the grid line adorner to
        /// draw.
        /// </summary>
        private DataGridColumn _column_factory(LegSpreaderParamsTuple l)
        {
            var col = new DataGridColumnInternal(l, ParameterCellTemplateConverter, ParameterCellEditingTemplateConverter) {
                HeaderTemplate = TryFindResource(IsNew ? RemovableColumnHeaderTemplateKey : NonRemovableColumnHeaderTemplateKey) as DataTemplate
            };

            DataGridEx.SetRightBorder(col, new DataGridExVerticalLine(false, true, Colors.DarkGray, 1));

            return col;
        }

        /// <summary>
        /// A dynamic column tied to one leg. The leg tuple is both the header content and the grid
        /// cell key, so header templates and cell lookups see the same object.
        /// </summary>
        private class DataGridColumnInternal : DataGridDynamicColumn
        {
            public DataGridColumnInternal(LegSpreaderParamsTuple leg_tup, IValueConverter cell_template_converter, IValueConverter cell_editing_template_converter)
            {
                _leg_tup = leg_tup;
                Header = leg_tup;
                SetValue(DataGridEx.CellKeyProperty, leg_tup);
                _cell_template_converter = cell_template_converter;
                _cell_editing_template_converter = cell_editing_template_converter;
            }

            protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
            {
                // Read-only rows, and rows whose cell for this leg is an ICell with enabled false,
                // get the display element instead of an editor. If get_cell returns no ICell, the
                // editing element is used.
                if (dataItem is RowVM row && (row.read_only || (row.get_cell(_leg_tup) is ICell c && !c.enabled)))
                {
                    return base.GenerateElement(cell, dataItem);
                }
                else
                {
                    return base.GenerateEditingElement(cell, dataItem);
                }
            }

            protected override FrameworkElement generate_element_internal()
            {
                return _generate_element(_cell_template_converter);
            }

            protected override FrameworkElement generate_editing_element_internal()
            {
                return _generate_element(_cell_editing_template_converter);
            }

            /// <summary>
            /// Content and ContentTemplate both bind to the element's DataContext. The converter
            /// therefore receives the same object that is shown and chooses its template from it.
            /// </summary>
            private FrameworkElement _generate_element(IValueConverter cell_template_converter)
            {
                var cc = new ContentControl();
                cc.SetBinding(ContentControl.ContentProperty, new Binding());
                cc.SetBinding(ContentControl.ContentTemplateProperty, new Binding { Converter = cell_template_converter });
                return cc;
            }

            IValueConverter _cell_template_converter;
            IValueConverter _cell_editing_template_converter;
            LegSpreaderParamsTuple _leg_tup;
        }


        /// <summary>
        /// Draws validation errors from the editor's SyntheticEditorVM over the named template
        /// parts PART_Name_TextBox and PART_TickFactors_Picker.
        /// </summary>
        class ExecutionStrategyErrorAdorner : NotifyDataErrorAdorner<ExecutionStrategyEditor, SyntheticEditorVM>, IDisposable
        {
            public ExecutionStrategyErrorAdorner(ExecutionStrategyEditor editor) : base(editor)
            {
                _name_text_box = child_property<TextBox>("PART_Name_TextBox");
                _tick_factors_picker = child_property<TickFactorsPicker>("PART_TickFactors_Picker");
            }

            protected override void OnRender(DrawingContext drawing_context)
            {
                // Draws nothing until a view model is available.
                if(_vm == null)
                {
                    return;
                }
                // A leg count error takes priority. Only that message is drawn below the name box,
                // with no red borders and no combined error list.
                var leg_count_error = _vm.GetErrors("leg_count").Cast<string>().FirstOrDefault();
                if (leg_count_error != null)
                {
                    AdornerHelper.draw_relative_text(this, RelativePosition.Below, leg_count_error, drawing_context, _name_text_box.value, new SolidColorBrush(BRIRIBEXColors.MarketData.driver_background), yOffset: 10);
                }
                else
                {
                    if (_vm.GetErrors("name").Cast<string>().Any())
                    {
                        AdornerHelper.draw_border(this, drawing_context, _name_text_box.value, null, new Pen(Brushes.Red, 1));
                    }
                    if (_vm.GetErrors("tick_factors").Cast<string>().Any())
                    {
                        // An InvalidOperationException while drawing the tick factors border is
                        // dropped, so the combined message below still renders.
                        try
                        {
                            AdornerHelper.draw_border(this, drawing_context, _tick_factors_picker.value, null, new Pen(Brushes.Red, 1));
                        }
                        catch (InvalidOperationException)
                        { }
                    }
                    
                    // Joins every error of the view model with commas. When there are no errors,
                    // an empty string is drawn.
                    var total_error_message = string.Join(", ", _vm.AllErrors);
                    AdornerHelper.draw_relative_text(this, RelativePosition.Below, total_error_message, drawing_context, _name_text_box.value, BRIRIBEXColors.header_error_text_brush, yOffset: 10);
                }
            }

            readonly ChildProperty<TextBox> _name_text_box;
            readonly ChildProperty<TickFactorsPicker> _tick_factors_picker;
        }

        /// <summary>
        /// Draws the grid's vertical column lines below the headers and redraws them when the row
        /// area changes size.
        /// </summary>
        internal class ExecutionStrategyGridLineAdorner : DataGridExVerticalLineAdorner
        {
            protected override IEnumerable<IDisposable> get_other_hooks()
            {
                // Uses the first ItemsPresenter among the grid's visual children. If there is
                // none, no size hook is added.
                _items_presenter = _grid.visual_children_where(el => el is ItemsPresenter).Cast<ItemsPresenter>().FirstOrDefault();
                if (_items_presenter != null)
                {
                    _items_presenter.SizeChanged += _items_presenter_SizeChanged;
                    // The returned disposable removes the SizeChanged handler when the hooks are
                    // released.
                    yield return Disposable.Create(() => _items_presenter.SizeChanged -= _items_presenter_SizeChanged);
                }
            }

            private void _items_presenter_SizeChanged(object sender, SizeChangedEventArgs e)
            {
                InvalidateVisual();
            }

            protected override void draw_vertical_line(DrawingContext dc, double x, DataGridExVerticalLine line)
            {
                // The group indentation is not included in the DataGrids coordinate system, so we must add it manually else the lines will be offset
                x -= GroupLevelIndent;

                // Lines run from below the super header and the column header down to the grid's
                // bottom edge, translated into adorner coordinates. For example, x 100 becomes 82
                // after the indent is subtracted.
                var start = _grid.TranslatePoint(new Point(x, _grid.super_header_height + _col_header_presenter.ActualHeight), this);
                var end = _grid.TranslatePoint(new Point(x, _grid.ActualHeight), this);

                dc.DrawLine(line.pen.Value, start, end);
            }

            ItemsPresenter _items_presenter;

            public ExecutionStrategyGridLineAdorner(DataGridEx grid) : base(grid)
            {
            }
        }
    }

    /// <summary>
    /// Returns a left margin of (level + 1) × Indent, negated when Reverse is true. For example,
    /// level 1 with Indent 18 gives 36, or −36 when reversed.
    /// </summary>
    [ValueConversion(typeof(int), typeof(Thickness))]
    class RowHeaderGroupIndentConverter : IValueConverter
    {
        public double Indent { get; set; }

        public bool Reverse { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed int. Any other type throws an InvalidCastException.
            return new Thickness(((int) value + 1) * (Reverse ? -Indent : Indent), 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Gives the expander width left after the group indentation: RowHeaderWidth − level × Indent −
    /// Offset. For example, 100 − 2 × 18 − 4 = 60.
    /// </summary>
    [ValueConversion(typeof(int), typeof(double))]
    internal class RowGroupExpanderWidthConverter : IValueConverter
    {
        public double Indent { get; set; }
        public double RowHeaderWidth { get; set; }
        public double Offset { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return RowHeaderWidth - ((int) value * Indent) - Offset;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Chooses a cell template from the data_type of an ICell. Values that are not cells, or cells
    /// with an unlisted type, get null.
    /// </summary>
    [ValueConversion(typeof(Type), typeof(DataTemplate))]
    internal class DataGridParameterCellTemplateConverter : IValueConverter
    {
        public DataTemplate DoubleTemplate { get; set; }
        public DataTemplate BooleanTemplate { get; set; }
        public DataTemplate IntTemplate { get; set; }
        public DataTemplate UIntTemplate { get; set; }
        public DataTemplate LongTemplate { get; set; }

        public DataTemplate MarketDataTypeTemplate { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value is ICell cell)
            {
                // Matches exact types only, so a subclass or a nullable variant of a listed type
                // returns null.
                switch (cell.data_type)
                {
                    case Type t when t == typeof(double):
                        return DoubleTemplate;
                    case Type t when t == typeof(bool):
                        return BooleanTemplate;
                    case Type t when t == typeof(int):
                        return IntTemplate;
                    case Type t when t == typeof(uint):
                        return UIntTemplate;
                    case Type t when t == typeof(long):
                        return LongTemplate;

                    case Type t when t == typeof(MarketDataType):
                        return MarketDataTypeTemplate;
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Wraps one contract leg with its service context and a cached immutable copy of its security.
    /// Equality is by reference, and the hash code is the id.
    /// </summary>
    class LegSpreaderParamsTuple : ViewModelBase, IEquatable<LegSpreaderParamsTuple>
    {
        public LegSpreaderParamsTuple(ContractLeg leg, ServiceContext sc)
        {
            // The counter is thread-static, so ids are unique only among tuples created on the
            // same thread. Equality does not depend on the id.
            id = _id_counter++;

            _sc = sc;
            this.leg = leg;
            // The immutable snapshot is taken only when the leg already has a security. Otherwise
            // security starts as null.
            if(leg.Security != null)
            {
                _security = new SecurityImmutable(leg.Security);
            }
        }

        [ThreadStatic]
        private static int _id_counter;

        public int id { get; }

        public event Action security_changed;

        public ServiceContext service_context { get { return _sc; } }
        public ContractLeg leg { get; }

        public SecurityImmutable? security
        {
            get { return _security; }
            // On a real change, the setter updates the cache and writes a mutable clone into the
            // leg, or null to clear it. It then raises security_changed before PropertyChanged.
            // Setting an equal value does nothing.
            set
            {
                if (!_security.Equals(value))
                {
                    _security = value;
                    leg.Security = value?.CloneToMutable();
                    security_changed?.Invoke();
                    RaisePropertyChanged(nameof(security));
                }
            }
        }

        /// <summary>
        /// Reads the id from the leg itself, not from the cached copy. It throws a
        /// NullReferenceException when the leg has no security.
        /// </summary>
        public uint SecurityKey
        {
            get { return leg.Security.Id; }
        }

        /// <summary>
        /// Two tuples that wrap the same leg are still unequal. Only the same instance matches.
        /// </summary>
        public bool Equals(LegSpreaderParamsTuple other)
        {
            return ReferenceEquals(this, other);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LegSpreaderParamsTuple);
        }

        public override int GetHashCode()
        {
            return id;
        }

        private SecurityImmutable? _security;
        private readonly ServiceContext _sc;
    }
}
