#region Using Directives

using briribex.collections;

using pelvario;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.controls.adorners;
using pelvario.ui.converters;
using pelvario.ui.dpi;
using pelvario.ui.extensions;
using pelvario.ui.utilities;
using pelvario.ui.utility;
using pelvario.utils;
using static pelvario.ui.spark.GridAnimation;

using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

using Color = System.Windows.Media.Color;

#endregion

namespace briribex.shell.pnl
{
    partial class PNLView
    {

        public PNLView()
        {
            // AnchorIndex is set before the bindings exist so that the Anchors callback can reset
            // it from the first anchor list onward.
            SetCurrentValue(AnchorIndexProperty, new AnchorIndex());
            InitializeComponent();
            // One column per key; the settings show, size and order them.
            foreach (var key in Enum.GetValues<Columns>()) _grid.Columns.Add(new PNLColumn { key = key });
            // Bound only after the columns are added, because the Anchors callback moves and
            // numbers columns that must already be in the grid.
            SetBinding(AnchorsProperty, new Binding("anchors"));
            // Subscribes to group selection pivots on the rows presenter once it exists; the
            // returned disposable unsubscribes, and no presenter means no subscription.
            _grid.ConnectOnLoaded(() =>
            {
                if (_grid.try_find_descendent_of_type<DIYGridRowsPresenter>(out var presenter))
                {
                    presenter.GroupItemSelectionPivot += _on_group_item_selection_pivot;
                    return Disposable.Create(() => presenter.GroupItemSelectionPivot -= _on_group_item_selection_pivot);
                }
                else return default;
            }, true);
        }

        /// <summary>
        /// Typed view of the base DataContext; it is null whenever the context is not a PNLVM.
        /// </summary>
        public new PNLVM? DataContext
        {
            get => base.DataContext as PNLVM;
            set => base.DataContext = value;
        }

        #region Hooks

        private IDisposable? _anchors_hook;
        private IDisposable? _animations_hook;

        #endregion Hooks

        /// <summary>
        /// Incremented on every Anchors assignment; see the Anchors callback.
        /// </summary>
        private int _anchor_version;

        /// <summary>
        /// True exactly while the animation adorner hook exists; setting the current value again
        /// does nothing, and setting false disposes the hook.
        /// </summary>
        public bool EnableAnimations
        {
            get => _animations_hook != null;
            set
            {
                if (EnableAnimations != value)
                {
                    if (_animations_hook == null)
                    {
                        // The adorner is attached again each time the grid loads and animates the
                        // grid's rows presenter.
                        _animations_hook = AdornerHelper.attach_continuously_on_loaded(
                            () => new DIYGridAnimationAdorner<PNLView.Columns>(this._grid, this._grid.descendants_of_type<DIYGridRowsPresenter>().First()),
                            this._grid);
                    }
                    else
                    {
                        _animations_hook.Dispose();
                        _animations_hook = default;
                    }
                }
            }
        }

        public AnchorIndex? AnchorIndex
        {
            get => GetValue(AnchorIndexProperty) as AnchorIndex;
            set => SetValue(AnchorIndexProperty, value);
        }

        #region IncrementalGroupLevelConverter

        /// <summary>
        /// Turns a depth into the next one, for example so nested group content gets level 2 under
        /// a level-1 group.
        /// </summary>
        public static readonly IValueConverter IncrementalGroupLevelConverter =
            ValueConverter
            .create<int, int>(level => level + 1);

        #endregion IncrementalGroupLevelConverter

        #region GroupLevelMarginConverter

        /// <summary>
        /// Indents by 24 units per level: level 0 gives no indent, level 2 gives a left margin of
        /// 48.
        /// </summary>
        public static readonly IValueConverter GroupLevelMarginConverter =
            ValueConverter
            .create((int level) => new Thickness(24 * level, 0, 0, 0));

        #endregion GroupLevelMarginConverter

        #region GroupLevel

        public static int GetGroupLevel(DependencyObject d) => (int)d.GetValue(GroupLevelProperty);

        public static void SetGroupLevel(DependencyObject d, int value) => d.SetValue(GroupLevelProperty, value);

        #endregion GroupLevel

        #region Columns Management

        #region HeaderRowHeightConverter

        /// <summary>
        /// Both minimums are rounded to the layout grid for the current DPI.
        /// </summary>
        public static readonly double MinGroupRowHeight = HighDpiExtensions.RoundLayoutValue(24);
        public static readonly double MinHeaderRowHeight = HighDpiExtensions.RoundLayoutValue(24);

        /// <summary>
        /// Applies MinHeaderRowHeight as the minimum row height used for header-row spacing.
        /// </summary>
        public static readonly IValueConverter HeaderRowHeightConverter =
            new RangeBlockConverter<double>()
            {
                Minimum = MinHeaderRowHeight,
            };

        #endregion HeaderRowHeightConverter

        #region ExpandedVisualStateConverter

        /// <summary>
        /// Maps an expansion flag to the visual state names "Expanded" and "Collapsed".
        /// </summary>
        public static readonly IValueConverter ExpandedVisualStateConverter =
            ValueConverter
            .create<bool, string>(is_expanded => is_expanded ? "Expanded" : "Collapsed");

        #endregion ExpandedVisualStateConverter

        #region TotalHeaderRowDisplayTextConverter

        /// <summary>
        /// Shows one number when nothing is filtered out, or filtered/total otherwise: 12 of 12
        /// gives "Total (12)", 5 of 12 gives "Total (5/12)".
        /// </summary>
        public static readonly IMultiValueConverter TotalHeaderRowDisplayTextConverter =
            ValueConverter
            .create<int, int, string>((filtered, total) =>
                "Total (" + (filtered == total ? total.ToString() : $"{filtered}/{total}") + ")");

        #endregion TotalHeaderRowDisplayTextConverter

        #region CellParamsConverter

        /// <summary>
        /// Pairs a row item with a column key so click commands know both.
        /// </summary>
        public static readonly IMultiValueConverter CellParamsConverter =
            ValueConverter
            .create<object, PNLView.Columns, PNLCell>((item, col) => new PNLCell(item, col));

        #endregion CellParamsConverter

        #region GroupItemsPresenterMarginConverter

        /// <summary>
        /// Pushes the rows down by one row height for each header row shown, so grouped rows start
        /// below them.
        /// </summary>
        private void _grid_loaded(object sender, RoutedEventArgs e)
        {
            if (_grid.try_find_descendent_of_type<DIYGridRowsPresenter>(out var presenter))
            {
                presenter.SetBinding(FrameworkElement.MarginProperty,
                    BindingHelper.create_multi(
                        ValueConverter.create<PNLHeaderRowDisplay, double, Thickness>((hrd, row_height) =>
                        {
                            var top = 0d;
                            // With Total and SelectedTotal both set and a row height of 24, the
                            // top margin is 48; with neither it is 0.
                            if ((hrd & PNLHeaderRowDisplay.Total) != 0) top += row_height;
                            if ((hrd & PNLHeaderRowDisplay.SelectedTotal) != 0) top += row_height;
                            return new Thickness(0, top, 0, 0);
                        }),
                        new Binding("header_row_display"),
                        new Binding()
                        {
                            Path = new PropertyPath(DIYGrid.RowHeightProperty),
                            Converter = PNLView.HeaderRowHeightConverter,
                            Source = _grid,
                        }));
            }
        }

        #endregion GroupItemsPresenterMarginConverter

        public IEnumerable<Columns>? Anchors
        {
            get => GetValue(AnchorsProperty) as IEnumerable<Columns>;
            set => SetValue(AnchorsProperty, value);
        }

        /// <summary>
        /// Only position and working-order columns react; other columns are only logged. Exceptions
        /// thrown while building or showing the popup are logged as warnings, not rethrown.
        /// </summary>
        private void _cell_click(PNLCell cell)
        {
            Log.Ui.Info($"{nameof(PNLCell)} Click: {cell}.");
            try
            {
                switch (cell.column)
                {
                    case Columns.SODLongPos:
                    case Columns.SODShortPos:
                    case Columns.SODNetPos:
                    case Columns.DayLongPos:
                    case Columns.DayShortPos:
                    case Columns.DayNetPos:
                    case Columns.RawDayLongPos:
                    case Columns.RawDayShortPos:
                    case Columns.RawDayNetPos:
                    case Columns.TotalLongPos:
                    case Columns.TotalShortPos:
                    case Columns.TotalNetPos:
                        {
                            // oneof sorts the cell into a row, group or header-row cell; a cell
                            // that fits none gives null and opens nothing.
                            var cell_oneof = cell.oneof();
                            if (cell_oneof == null) return;
                            // Match calls the builder for the cell's kind, so each kind gets its
                            // own context text and view model.
                            var (vm, context_desc, title_desc, fg) = cell_oneof.Value.Match(_row_fills, _group_fills, _header_fills);
                            _show_auxiliary_popup(
                               vm,
                               context_desc: context_desc,
                               title_desc: title_desc,
                               fg: fg);
                        }
                        break;
                    case Columns.WorkingLongPos:
                    case Columns.WorkingShortPos:
                    case Columns.WorkingNetPos:
                        {
                            // Same dispatch for working-order columns; each _orderbook_params
                            // overload handles one cell kind.
                            var (vm, context_desc, title_desc, fg) = cell.oneof().Value.Match(_orderbook_params, _orderbook_params, _orderbook_params);
                            _show_auxiliary_popup(
                               vm,
                               context_desc: context_desc,
                               title_desc: title_desc,
                               fg: fg);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Ui.Warn($"{nameof(PNLView)} error on cell click: {ex}.");
            }
        }

        #region Fills

        /// <summary>
        /// Context text for a single row is its account name and security joined by a space.
        /// </summary>
        private (FillsVM? vm, string context_desc, string title_desc, Color fg) _row_fills(PNLRowCell cell)
        {
            var (fills_title, title_color) = _fills_title(cell.column);
            return (
                vm: this.DataContext.mk_fills_vm(cell.row, cell.column),
                context_desc: $"{cell.row.account_name} {cell.row.security}",
                title_desc: fills_title, fg: title_color);
        }

        private (FillsVM? vm, string context_desc, string title_desc, Color fg) _group_fills(PNLGroupCell cell)
        {
            var (fills_title, title_color) = _fills_title(cell.column);
            return (
                vm: this.DataContext.mk_fills_vm(cell.group, cell.column),
                context_desc: string.Join(_node_path_separator, cell.group.GroupNamePath),
                title_desc: fills_title, fg: title_color);
        }

        private static readonly string _node_path_separator = " • ";

        private (FillsVM? vm, string context_desc, string title_desc, Color fg) _header_fills(PNLHeaderRowCell cell)
        {
            var (fills_title, title_color) = _fills_title(cell.column);
            return (
                vm: this.DataContext.mk_fills_vm(cell.header_row, cell.column),
                context_desc: cell.header_row.get_display_name(TextCapitalizationFormat.Default),
                title_desc: fills_title, fg: title_color);
        }

        /// <summary>
        /// Covers exactly the twelve position columns handled in _cell_click; adding a column there
        /// without adding it here throws, and that error is logged by _cell_click.
        /// </summary>
        private static (string title, Color title_color) _fills_title(Columns key)
        {
            // Long columns take the bid colour, short columns the ask colour, and net columns a
            // dark grey.
            return key switch
            {
                Columns.SODLongPos => ("Open Buy Fills", BRIRIBEXColors.MarketData.bid),
                Columns.SODShortPos => ("Open Sell Fills", BRIRIBEXColors.MarketData.ask),
                Columns.SODNetPos => ("Open Fills", WPFExtensions.rgb_color(0x33_33_33)),
                Columns.DayLongPos => ("Day Buy Fills", BRIRIBEXColors.MarketData.bid),
                Columns.DayShortPos => ("Day Sell Fills", BRIRIBEXColors.MarketData.ask),
                Columns.DayNetPos => ("Day Fills", WPFExtensions.rgb_color(0x33_33_33)),
                Columns.RawDayLongPos => ("Raw Day Buy Fills", BRIRIBEXColors.MarketData.bid),
                Columns.RawDayShortPos => ("Raw Day Sell Fills", BRIRIBEXColors.MarketData.ask),
                Columns.RawDayNetPos => ("Raw Day Fills", WPFExtensions.rgb_color(0x33_33_33)),
                Columns.TotalLongPos => ("All Buy Fills", BRIRIBEXColors.MarketData.bid),
                Columns.TotalShortPos => ("All Sell Fills", BRIRIBEXColors.MarketData.ask),
                Columns.TotalNetPos => ("All Fills", WPFExtensions.rgb_color(0x33_33_33)),
                _ => throw ExceptionBuilder.Argument.unexpected_case(key, nameof(key)),
            };
        }

        #endregion Fills

        #region Orderbook

        private (OrderBookVM? vm, string context_desc, string title_desc, Color fg) _orderbook_params(PNLRowCell cell)
        {
            var (fills_title, title_color) = _orderbook_title(cell.column);
            return (
                vm: this.DataContext.mk_orderbook_vm(cell.row, cell.column),
                context_desc: $"{cell.row.account_name} {cell.row.security}",
                title_desc: fills_title, fg: title_color);
        }

        private (OrderBookVM? vm, string context_desc, string title_desc, Color fg) _orderbook_params(PNLGroupCell cell)
        {
            var (fills_title, title_color) = _orderbook_title(cell.column);
            return (
                vm: this.DataContext.mk_orderbook_vm(cell.group, cell.column),
                context_desc: string.Join(_node_path_separator, cell.group.GroupNamePath),
                title_desc: fills_title, fg: title_color);
        }

        private (OrderBookVM? vm, string context_desc, string title_desc, Color fg) _orderbook_params(PNLHeaderRowCell cell)
        {
            var (fills_title, title_color) = _orderbook_title(cell.column);
            return (
                vm: this.DataContext.mk_orderbook_vm(cell.header_row, cell.column),
                context_desc: cell.header_row.get_display_name(TextCapitalizationFormat.Default),
                title_desc: fills_title, fg: title_color);
        }

        /// <summary>
        /// Covers exactly the three working-order columns; any other key throws.
        /// </summary>
        private static (string title, Color title_color) _orderbook_title(Columns key)
        {
            return key switch
            {
                Columns.WorkingLongPos => ("Working Buy Orders", BRIRIBEXColors.MarketData.bid),
                Columns.WorkingShortPos => ("Working Sell Orders", BRIRIBEXColors.MarketData.ask),
                Columns.WorkingNetPos => ("Working Orders", WPFExtensions.rgb_color(0x33_33_33)),
                _ => throw ExceptionBuilder.Argument.unexpected_case(key, nameof(key)),
            };
        }

        #endregion Orderbook

        /// <summary>
        /// Handles CellClickCommand; any parameter other than a PNLCell is only logged.
        /// </summary>
        private void _cell_click_executed(object sender, ExecutedRoutedEventArgs e)
        {
            switch (e.Parameter)
            {
                case PNLCell cell:
                    _cell_click(cell);
                    break;
                default:
                    Log.Ui.Warn($"{nameof(PNLView)} '{nameof(_cell_click_executed)}' parameter should be a {typeof(PNLCell)} (actually '{e.Parameter}').");
                    break;
            }
        }

        #endregion Columns Management

        #region Cell Click Actions

        public static readonly RoutedCommand CellClickCommand = new RoutedCommand();

        #endregion Cell Click Actions

        #region Group Item Click Events

        /// <summary>
        /// Input already handled elsewhere is ignored; the event is marked handled only when one of
        /// the two branches runs.
        /// </summary>
        private void _on_group_item_mouse_down(object sender, MouseButtonEventArgs e)
        {
            if (!e.Handled)
            {
                if (sender is FrameworkElement grid_item && grid_item.DataContext is PNLRowCollectionViewGroup group)
                {
                    // A double click toggles expansion; the first click of it arrives with
                    // ClickCount 1 and goes through the selection branch.
                    if (e.ClickCount == 2)
                    {
                        group.is_expanded = !group.is_expanded;
                    }
                    else if (grid_item.try_find_ancestor_of_type<DIYGrid>(out var grid) && grid.SelectionMode != SelectionMode.Single)
                    {
                        // A null selection state counts as not selected, so clicking a partly
                        // selected group selects all of its rows.
                        group.is_all_selected = !(group.is_all_selected ?? false);
                    }
                    else return;
                    e.Handled = true;
                }
            }
        }

        internal static void _on_group_item_selection_pivot(object sender, GroupItemSelectionPivotEventArgs e)
        {
            // Handled only for expanded PNL groups; collapsed groups and other group items are
            // left unhandled.
            e.Handled = e.group_item is PNLRowCollectionViewGroup group && group.is_expanded;
        }

        #endregion Group Item Click Events

        #region Auxiliary Popups

        /// <summary>
        /// Builds a popup around the given view model and opens it as an adorner on the grid,
        /// placed under the clicked cell.
        /// </summary>
        private async void _show_auxiliary_popup<T>(
            T content, string context_desc, string title_desc, Color fg)
        {
            // An ExpandoObject raises property change notifications, so the popup header and the
            // keep_open binding below follow later changes to these fields.
            dynamic header =
                new ExpandoObject();
            header.context = context_desc;
            header.title = title_desc;
            header.title_foreground =
                fg;
            header.keep_open = false;
            var view = new PNLAuxiliaryPopupView()
            {
                Content = content,
                Header = header,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
            };
            // Waits briefly before measuring the view and finding the cell under the mouse.
            await Task.Delay(100);
            view.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            // Finds the hyperlink cell under the current mouse position; if there is none, the
            // popup covers the grid and opens at the mouse.
            var cell =
                this._grid.ChildAtPoint<HyperlinkCell>(Mouse.GetPosition(this._grid));
            PopupAdorner? popup_adorner = new PopupAdorner(adorned_element: this._grid, adorned_area: (FrameworkElement?)cell ?? this._grid,
                popup_element: view, horizontal_position: HorizontalPosition.Middle, vertical_position: VerticalPosition.Bottom)
            {
                OpenRelativeToMouse = cell is null,
                EnableDragMove = true,
                ClipToBounds = true,
            };
            // The popup stays open only while the header's keep_open is true, starting as false.
            popup_adorner.SetBinding(PopupAdorner.StaysOpenProperty,
                new Binding("keep_open")
                {
                    Source = header,
                });
            // Escape inside the popup raises Close, handled by the binding below.
            popup_adorner.PopupElement.InputBindings.Add(
                new KeyBinding(command: ApplicationCommands.Close,
                    key: Key.Escape, modifiers: ModifierKeys.None));
            popup_adorner.PopupElement.CommandBindings.Add(
                new CommandBinding(
                    command: ApplicationCommands.Close,
                    executed: (s, e) =>
                    {
                        // The captured local is cleared after detaching, so the assert flags a
                        // second Close on an already detached popup.
                        Log.assert(popup_adorner != null);
                        popup_adorner.detach();
                        popup_adorner = default;
                    }
                    ));
            popup_adorner.attach();
            popup_adorner.IsOpen = true;
            // Making the popup a focus scope keeps its keyboard focus apart from the grid's, which
            // takes focus next.
            FocusManager.SetIsFocusScope(popup_adorner.PopupElement, true);
            popup_adorner.AdornedElement.Focus();
        }

        #endregion Auxiliary Popups

    }
}
