/*
 * Extends the WPF DataGrid with a row of super headers above the column headers, columns built
 * from bound definitions, keyboard changes, and two-way selection syncing with a collection.
 * OnApplyTemplate splits the header presenter's grid into two rows and puts a horizontal panel of
 * labels in the top row. UpdateSuperHeaders refills that panel whenever the headers, the columns
 * or the template change, binding each label's width to the widths of the columns it spans.
 * BoundColumns is turned into real columns by CreateColumn, which resolves named templates and
 * styles either at once or after the grid loads, and later changes to that collection are mirrored
 * into Columns. In full-row mode, SelectedUnits and the rows' IsSelected are kept in step by two
 * handlers, each of which detaches the other direction while it writes so that updates do not echo
 * back.
 */
using pelvario.ui.converters;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using WPFTextBoxAutoComplete;
using pelvario.ui.shell;
using Binding = System.Windows.Data.Binding;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;

namespace pelvario.ui.controls {
    /// <summary>
    /// DataGrid subclass that adds super headers, definition-driven columns and selection syncing;
    /// most of its attached properties are plain storage read by column styles and helpers.
    /// </summary>
    public class DataGridEx : DataGrid {
        /// <summary>
        /// True while a PopupControl inside the grid is open; both key handlers return early while
        /// it is set, so the popup gets the arrow, Enter and Escape keys and the grid does not.
        /// </summary>
        bool _popup_open = false;
        /// <summary>
        /// Forwards selection changes to the current data context; it is replaced on every
        /// DataContext change.
        /// </summary>
        IDisposable _selection_handler;
        /// <summary>
        /// Set only for the duration of CancelEdit in the Escape branch, so cell_select does not
        /// start a new edit when focus returns to the cell during cancellation.
        /// </summary>
        bool _cancelling_edit;

        /// <summary>
        ///     the column header presenter (the row of headers) inside the datagrid.
        /// </summary>
        DataGridColumnHeadersPresenter _column_header_presenter;

        /// <summary>
        ///     the control which is modifying the column header presenter.
        /// </summary>
        StackPanel _superheader_container;

        /// <summary>
        /// Created once, by the first column definition that has a vertical grid line pen, and kept
        /// for the grid's lifetime.
        /// </summary>
        GridLineAdorner _line_adorner;
        /// <summary>
        /// Created once, by the first column definition that has a left or right border, and kept
        /// for the grid's lifetime.
        /// </summary>
        DataGridExVerticalLineAdorner _line_adorner_ex;

        /// <summary>
        /// Points the default style key at DataGrid, so this control uses the stock DataGrid theme
        /// template; OnApplyTemplate relies on the parts of that template, DG_ScrollViewer and
        /// PART_ColumnHeadersPresenter.
        /// </summary>
        static DataGridEx() {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGridEx),
                                                                      new FrameworkPropertyMetadata(typeof(DataGrid)));
        }

        /// <summary>
        /// A single converter instance shared by the width MultiBinding of every super header
        /// label.
        /// </summary>
        SumConverter _sum_converter = new SumConverter();

        public DataGridEx() {
            // Super headers are matched to columns by position (Skip/Take over Columns and
            // DisplayIndex ranges), so letting the user drag columns would leave them under the
            // wrong super header.
            this.CanUserReorderColumns = false;
            this.SelectionChanged += this.DataGridEx_SelectionChanged;
            this.ItemContainerGenerator.StatusChanged += this.ItemContainerGenerator_StatusChanged;

            // GotFocus is routed, so this fires for any focused descendant; cell_select filters
            // for DataGridCell sources.
            this.AddHandler(GotFocusEvent, new RoutedEventHandler(cell_select));
            this.AddHandler(PreviewMouseRightButtonUpEvent,
                            new RoutedEventHandler(cell_open_context_menu));
            // Popup open and close events bubble up from child controls and toggle _popup_open.
            this.AddHandler(PopupControl.OpenedEvent, new RoutedEventHandler(this._on_popup_opened));
            this.AddHandler(PopupControl.ClosedEvent, new RoutedEventHandler(this._on_popup_closed));

            // Selection forwarding is chosen from the data context, so it has to be rebuilt
            // whenever the context changes.
            this.DataContextChanged += this.OnDataContextChanged;
        }


        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            // The previous handler is released first, so selection events stop going to the old
            // context's model.
            Disposable.dispose(ref this._selection_handler);
            // Cell selection is tested first, so a model that implements both interfaces gets only
            // cell notifications. A context that implements neither gets no new handler.
            switch (e.NewValue) {
                case IHandleCellSelection model:
                    this._selection_handler = new CellSelectionHandler(this, model);
                    break;
                case IHandleRowSelection model:
                    this._selection_handler = new RowSelectionHandler(this, model);
                    break;
            }
        }


        void _on_popup_opened(object sender, RoutedEventArgs e) {
            this._popup_open = true;
        }

        void _on_popup_closed(object sender, RoutedEventArgs e) {
            this._popup_open = false;
        }

        /// <summary>
        /// Enter can be made to behave like Tab. The base class still sees Enter when
        /// ConvertEnterKeyToTab is false or when a different key is pressed.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e) {
            if (this._popup_open) return;
            if (e.Key == Key.Return && this.ConvertEnterKeyToTab) {
                // A fresh KeyEventArgs with Key.Tab is built from the original device, source and
                // timestamp. RoutedEvent is copied so the base handler treats it as the same
                // key-down event.
                var new_event = new KeyEventArgs(e.KeyboardDevice, e.InputSource, e.Timestamp, Key.Tab) {
                    RoutedEvent = e.RoutedEvent,
                };
                base.OnKeyDown(new_event);
            }
            else {
                base.OnKeyDown(e);
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e) {
            if (this._popup_open) return;
            // When focus is not on a UIElement there is nothing to move focus from, so the key
            // goes straight to the base handling.
            if (!(Keyboard.FocusedElement is UIElement focused_ui_element)) {
                base.OnPreviewKeyDown(e);
                return;
            }

            // With Alt held, WPF reports the key as Key.System and the real key in SystemKey, so
            // these branches test SystemKey together with Modifiers equal to Alt alone. Alt+Right
            // moves focus Next (tab order), while Alt+Left moves it spatially Left.
            if (e.SystemKey == Key.Right && Keyboard.Modifiers == ModifierKeys.Alt) {
                focused_ui_element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
            else if (e.SystemKey == Key.Left && Keyboard.Modifiers == ModifierKeys.Alt) {
                focused_ui_element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Left));
            }
            else if (e.Key == Key.Up) {
                if (!this._popup_open) {
                    focused_ui_element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
                }
            }
            else if (e.Key == Key.Down) {
                if (!this._popup_open) {
                    focused_ui_element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                }
            }
            else if (e.Key == Key.Escape) {
                // Escape cancels an edit only when the row container of the current cell's item
                // exists and is in edit mode; otherwise nothing here happens and the key just
                // passes on.
                var cci = CurrentCell;
                object cii = cci.Item;
                if (this.ItemContainerGenerator.ContainerFromItem(cii) is DataGridRow dgr &&
                    dgr.IsEditing) {

                    // The flag brackets CancelEdit, because cancelling can hand focus back to the
                    // cell and cell_select would otherwise call BeginEdit again at once.
                    this._cancelling_edit = true;
                    this.CancelEdit();
                    e.Handled = true;
                    this._cancelling_edit = false;
                }

            }

            // Runs for every key that reaches here, including the handled Escape and the arrow
            // keys already acted on above.
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        ///     begins editing when a cell is selected (either via keyboard or mouse).
        /// </summary>
        protected void cell_select(object sender, RoutedEventArgs e) {
            // Skipped while an Escape cancel is in progress, see _cancelling_edit.
            if (this._cancelling_edit) return;
            if (e.OriginalSource is DataGridCell cell) {
                // Editing starts as soon as a cell gets focus, whether by mouse or keyboard. Then
                // the first TextBox among the cell's descendants gets focus so typing goes into
                // the editor.
                this.BeginEdit(e);
                var tb = cell.descendants_of_type<TextBox>().FirstOrDefault();
                tb?.Focus();
            }
        }

        /// <summary>
        /// Right button up opens the context menu of the element directly under the pointer, and
        /// only when that element defines one.
        /// </summary>
        protected void cell_open_context_menu(object sender, RoutedEventArgs e) {
            if (e.OriginalSource is FrameworkElement fe && fe.ContextMenu != null) {
                fe.ContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// When true, OnKeyDown turns Enter into Tab.
        /// </summary>
        public bool ConvertEnterKeyToTab { get; set; }

        /// <summary>
        ///     the height of the superheader panel.
        /// </summary>
        public double super_header_height => this._superheader_container?.ActualHeight ?? 0;

        /// <summary>
        ///     when the datagrid's style/template includes all of the settings that normally go into a datagrid visual tree, we
        ///     can
        ///     include the useful items in this method (e.g. getting direct access to controls inside the visual tree.)
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // The scroll viewer's template is applied first so that the column headers presenter
            // inside it exists in the visual tree before it is searched for.
            var scroll_viewer = this.GetTemplateChild("DG_ScrollViewer") as ScrollViewer;
            scroll_viewer?.ApplyTemplate();

            // Looks up the presenter by its template part name among the grid's visual children.
            this._column_header_presenter =
                this.visual_children_where(x => x.Name == "PART_ColumnHeadersPresenter")
                    .FirstOrDefault() as DataGridColumnHeadersPresenter;

            // The presenter's own template is applied so that its inner Grid is available.
            this._column_header_presenter.ApplyTemplate();

            // The first Grid inside the presenter is the one that holds the header row.
            var grid = this._column_header_presenter
                       .visual_children_where(x => x is Grid)
                       .Cast<Grid>()
                       .FirstOrDefault();
            // Two rows are added. Every existing header element moves to row 1, and the super
            // header panel, added with the default Grid.Row of 0, sits above them.
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());

            foreach (var fe in grid.Children.OfType<FrameworkElement>()) {
                Grid.SetRow(fe, 1);
            }

            // The panel's Background follows SuperHeaderBackground on this grid through a binding,
            // so later changes to that property show up without rebuilding.
            this._superheader_container = new StackPanel { Orientation = Orientation.Horizontal };
            this._superheader_container.SetBinding(BackgroundProperty,
                                                   new Binding {
                                                       Path = new PropertyPath(SuperHeaderBackgroundProperty.Name),
                                                       Source = this
                                                   });
            grid.Children.Add(this._superheader_container);

            // Super headers set before the template was applied could not be built then because
            // the panel was null, so they are built here.
            this.UpdateSuperHeaders();
        }

        /// <summary>
        /// When enable_is_editing_hack is on, the cell model under edit is flagged through dynamic
        /// dispatch.
        /// </summary>
        protected override void OnBeginningEdit(DataGridBeginningEditEventArgs e) {
            base.OnBeginningEdit(e);

            if (this.enable_is_editing_hack) {
                try {
                    // The row's DataContext supplies the cell by the column's DisplayIndex, so the
                    // display order has to match the model's cell order.
                    if (e.Row.DataContext is IDataGridCellCollection cells) {
                        dynamic item = cells.get_cell(e.Column.DisplayIndex);

                        if (item != null) {
                            // Dynamic assignment: a cell object with no writable is_editing member
                            // raises RuntimeBinderException, which is swallowed below so such
                            // cells are skipped quietly.
                            item.is_editing = true;
                        }
                    }
                }
                catch (RuntimeBinderException) {
                }
            }
        }

        /// <summary>
        ///     the headers shown above the column headers, each spanning one or more columns.
        /// </summary>
        public IEnumerable<DataGridSuperHeader> SuperHeaders {
            get => (IEnumerable<DataGridSuperHeader>)this.GetValue(SuperHeadersProperty);
            set => this.SetValue(SuperHeadersProperty, value);
        }

        /// <summary>
        /// Reads the panel directly, so it needs OnApplyTemplate to have run; super_header_height
        /// gives 0 before that.
        /// </summary>
        public double SuperHeadersHeight => this._superheader_container.ActualHeight;

        /// <summary>
        ///     event handler when superheader value changed
        /// </summary>
        private static void superheaders_changed(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (d is DataGridEx dgx) {
                dgx.UpdateSuperHeaders();
            }
        }

        /// <summary>
        /// Rebuilds the label panel from SuperHeaders. Each header takes the next header.Width
        /// columns in collection order, and its label width is bound to the ActualWidth of the
        /// visible ones among them.
        /// </summary>
        void UpdateSuperHeaders() {
            // Nothing is built before the template supplies the panel or while there are no
            // columns. OnApplyTemplate and the BoundColumns handlers call this again later.
            if (this._superheader_container == null) {
                return;
            }

            if (this.Columns.Count == 0) {
                return;
            }

            // The panel is always rebuilt from scratch, so old labels and their bindings are
            // dropped.
            this._superheader_container.Children.Clear();

            // i is the index of the first column that the current header covers.
            var i = 0;
            foreach (var header in this.SuperHeaders) {
                FrameworkElement fe = null;
                Style final_style = null;
                // A header's own StyleName is looked up as a resource. If it is empty or does not
                // resolve to a Style, the grid's SuperHeaderStyle is used instead.
                if (!string.IsNullOrEmpty(header.StyleName)) {
                    final_style = this.TryFindResource(header.StyleName) as Style;
                }

                if (final_style == null) {
                    final_style = this.SuperHeaderStyle;
                }

                if (fe == null) {
                    fe = new Label {
                        Content = header.Content,
                        Style = final_style,
                        DataContext = header.DataContext
                    };
                }

                // Example: headers of widths 2 and 3 over five columns, with column 3 collapsed.
                // The first label binds columns 0 and 1, and the second binds only columns 2 and
                // 4, so its width follows the visible columns alone.
                var multi = new MultiBinding { Converter = this._sum_converter };
                foreach (var col in this.Columns.Skip(i).Take(header.Width)) {
                    // Hidden columns add no binding, so they add nothing to the label width.
                    // Because this is checked only at rebuild time, a later visibility change is
                    // not picked up until the next rebuild.
                    if (col.Visibility != Visibility.Visible) {
                        continue;
                    }

                    multi.Bindings.Add(new Binding {
                        Path = new PropertyPath("ActualWidth"),
                        Source = col
                    });
                }

                fe.SetBinding(WidthProperty, multi);
                // MinWidth comes from the header and applies on top of the bound width.
                fe.MinWidth = header.min_width;
                // i advances by the declared width whether or not the columns were visible, so
                // later headers stay aligned with their columns.
                i += header.Width;

                this._superheader_container.Children.Add(fe);
            }
        }

        /// <summary>
        /// Fallback style for super header labels whose StyleName is empty or unresolved.
        /// </summary>
        public Style SuperHeaderStyle {
            get => (Style)this.GetValue(SuperHeaderStyleProperty);
            set => this.SetValue(SuperHeaderStyleProperty, value);
        }

        /// <summary>
        /// Read-only in practice: the setter does nothing, and the value is written only from
        /// OnSelectedCellsChanged through the private dependency property.
        /// </summary>
        public DataGridSuperHeader SelectedSuperHeader {
            get => (DataGridSuperHeader)this.GetValue(SelectedSuperHeaderProperty);
            set { }
        }

        public Brush SuperHeaderBackground {
            get => (Brush)this.GetValue(SuperHeaderBackgroundProperty);
            set => this.SetValue(SuperHeaderBackgroundProperty, value);
        }

        /// <summary>
        /// Column definitions. Setting this replaces every column, and an ObservableCollection is
        /// also watched for later changes.
        /// </summary>
        public IEnumerable<BoundColumn> BoundColumns {
            get => (IEnumerable<BoundColumn>)this.GetValue(BoundColumnsProperty);
            set => this.SetValue(BoundColumnsProperty, value);
        }

        /// <summary>
        /// The empty-array default lets UpdateSuperHeaders enumerate without a null check when no
        /// headers are set.
        /// </summary>
        public static readonly DependencyProperty SuperHeadersProperty =
            DependencyProperty.Register("SuperHeaders",
                                        typeof(IEnumerable<DataGridSuperHeader>),
                                        typeof(DataGridEx),
                                        new PropertyMetadata(new DataGridSuperHeader[] { },
                                                             superheaders_changed));

        public static readonly DependencyProperty SuperHeaderStyleProperty =
            DependencyProperty.Register("SuperHeaderStyle",
                                        typeof(Style),
                                        typeof(DataGridEx),
                                        new PropertyMetadata(null));

        /// <summary>
        /// Registered privately, so only this class can write it through SetValue, and the public
        /// property setter is empty.
        /// </summary>
        private static readonly DependencyProperty SelectedSuperHeaderProperty =
            DependencyProperty.Register("SelectedSuperHeader",
                                        typeof(DataGridSuperHeader),
                                        typeof(DataGridEx),
                                        new PropertyMetadata(null));

        public static readonly DependencyProperty SuperHeaderBackgroundProperty =
            DependencyProperty.Register("SuperHeaderBackground",
                                        typeof(Brush),
                                        typeof(DataGridEx),
                                        new PropertyMetadata(new SolidColorBrush((Color)BRIRIBEXColors.header)));

        /// <summary>
        /// The default is an empty array, so a grid without definitions starts with no generated
        /// columns.
        /// </summary>
        public static readonly DependencyProperty BoundColumnsProperty =
            DependencyProperty.Register("BoundColumns",
                                        typeof(IEnumerable<BoundColumn>),
                                        typeof(DataGridEx),
                                        new PropertyMetadata(new BoundColumn[] { }, bound_columns_changing));

        /// <summary>
        /// Written from OnSelectedCellsChanged with the first newly selected cell's item; the
        /// public setter does nothing.
        /// </summary>
        public static readonly DependencyProperty SelectedRowProperty =
            DependencyProperty.Register("SelectedRow", typeof(object), typeof(DataGridEx),
                                        new PropertyMetadata(null));

        /// <summary>
        /// Publishes the first newly selected cell as SelectedRow, SelectedColumnIndex and, if it
        /// falls under one, SelectedSuperHeader.
        /// </summary>
        protected override void OnSelectedCellsChanged(SelectedCellsChangedEventArgs e) {
            base.OnSelectedCellsChanged(e);
            // With no added cells this is the default cell info, whose Column is null, so
            // SelectedColumnIndex falls back to -1 below.
            var first_added_cell = e.AddedCells.FirstOrDefault();
            DataGridSuperHeader sh = this.super_header_for_cell(first_added_cell);
            // SelectedSuperHeader is only ever replaced, never cleared, so it keeps the last match
            // when the new cell lies outside every header.
            if (sh != null) {
                this.SetValue(SelectedSuperHeaderProperty, sh);
            }

            this.SetValue(SelectedRowProperty, first_added_cell.Item);
            if (first_added_cell.Column != null) {
                this.SetValue(SelectedColumnIndexProperty, first_added_cell.Column.DisplayIndex);
                return;
            }

            this.SetValue(SelectedColumnIndexProperty, -1);
        }

        /// <summary>
        /// Finds the super header whose column range contains the cell's DisplayIndex, walking the
        /// headers with a running start index.
        /// </summary>
        DataGridSuperHeader super_header_for_cell(DataGridCellInfo cell) {
            var c = cell.Column;
            if (c == null) {
                return null;
            }

            var c_i = c.DisplayIndex;
            var i = 0;
            foreach (DataGridSuperHeader sh in this.SuperHeaders) {
                // Example: widths 2 then 3 and DisplayIndex 3. The first header covers 0..1, so i
                // becomes 2; the second covers 2..4 and is returned. An index past the last range
                // gives null.
                if (c_i >= i && c_i < i + sh.Width) {
                    return sh;
                }

                i += sh.Width;
            }

            return null;
        }

        public object SelectedRow {
            get => this.GetValue(SelectedRowProperty);
            set {
            }
        }

        /// <summary>
        /// Items shared with a view model as the selection. In FullRow mode, changes in either the
        /// collection or the grid are copied to the other.
        /// </summary>
        public ObservableCollection<object> SelectedUnits {
            get => (ObservableCollection<object>)this.GetValue(SelectedUnitsProperty);
            set => this.SetValue(SelectedUnitsProperty, value);
        }

        /// <summary>
        ///     attached property for a DataGridEx.
        /// </summary>
        public static DependencyProperty SelectedUnitsProperty =
            DependencyProperty.Register("SelectedUnits",
                                        typeof(ObservableCollection<object>),
                                        typeof(DataGridEx),
                                        new PropertyMetadata(null, (s, e) => {
                                            var dg = s as DataGridEx;

                                            if (dg.SelectionUnit == DataGridSelectionUnit.FullRow) {
                                                dg._update_dg_selected_rows_from_selected_units();
                                            }

                                            if (dg.SelectedUnits != null) {
                                                dg.SelectedUnits.CollectionChanged += dg.SelectedUnits_CollectionChanged;
                                            }
                                        }));

        /// <summary>
        /// Row containers may not exist when SelectedUnits changes; once the generator finishes,
        /// the selection is applied again.
        /// </summary>
        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e) {
            if (this.SelectionUnit == DataGridSelectionUnit.FullRow) {
                this._update_dg_selected_rows_from_selected_units();
            }
        }

        private void SelectedUnits_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (this.SelectionUnit == DataGridSelectionUnit.FullRow) {
                this._update_dg_selected_rows_from_selected_units();
            }
        }

        /// <summary>
        /// Grid to collection direction: removed rows are taken out of SelectedUnits and added rows
        /// put in, with Contains checks so that no item appears twice.
        /// </summary>
        private void DataGridEx_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (this.SelectedUnits != null) {
                // The collection handler is detached while editing SelectedUnits, so these edits
                // do not trigger _update_dg_selected_rows_from_selected_units and loop back into
                // the grid.
                this.SelectedUnits.CollectionChanged -= this.SelectedUnits_CollectionChanged;

                if (this.SelectionUnit == DataGridSelectionUnit.FullRow) {
                    if (e.RemovedItems != null) {
                        foreach (var item in e.RemovedItems) {
                            if (this.SelectedUnits.Contains(item)) {
                                this.SelectedUnits.Remove(item);
                            }
                        }
                    }

                    if (e.AddedItems != null) {
                        foreach (var item in e.AddedItems) {
                            if (!this.SelectedUnits.Contains(item)) {
                                this.SelectedUnits.Add(item);
                            }
                        }
                    }
                }

                this.SelectedUnits.CollectionChanged += this.SelectedUnits_CollectionChanged;
            }
        }

        /// <summary>
        /// Collection to grid direction: sets IsSelected on each realized row to whether its item
        /// is in SelectedUnits. It runs only when SelectedUnits is set and containers have been
        /// generated.
        /// </summary>
        private void _update_dg_selected_rows_from_selected_units() {
            if (this.SelectedUnits != null
                && this.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated) {
                // SelectionChanged is detached while rows are toggled, so setting IsSelected does
                // not write back into SelectedUnits in the middle of the loop.
                this.SelectionChanged -= this.DataGridEx_SelectionChanged;

                foreach (var item in this.ItemsSource) {
                    // Items without a generated container, such as virtualized rows, are skipped
                    // and keep whatever state they get when generated.
                    if (this.ItemContainerGenerator.ContainerFromItem(item) is DataGridRow container) {
                        var contains = this.SelectedUnits.Contains(item);
                        // Only rows whose state differs are touched, which avoids raising
                        // selection changes for rows already correct.
                        if (container.IsSelected != contains) {
                            container.IsSelected = contains;
                        }
                    }
                }

                this.SelectionChanged += this.DataGridEx_SelectionChanged;
            }
        }

        /// <summary>
        ///     attached property for an index of the selected column
        /// </summary>
        public static readonly DependencyProperty SelectedColumnIndexProperty =
            DependencyProperty.Register("SelectedColumnIndex", typeof(int), typeof(DataGridEx),
                                        new PropertyMetadata(-1));

        /// <summary>
        /// Display index of the first newly selected cell, or -1 when there is none; the setter
        /// does nothing.
        /// </summary>
        public int SelectedColumnIndex {
            get => (int)this.GetValue(SelectedColumnIndexProperty);
            set { }
        }

        /// <summary>
        /// Turns on the is_editing flagging in OnBeginningEdit.
        /// </summary>
        public bool enable_is_editing_hack { get; set; }


        /// <summary>
        /// Attached to any DataGrid: when set to true, every current-cell change commits the whole
        /// row edit, so bound sources update cell by cell instead of when the row is left.
        /// </summary>
        public static readonly DependencyProperty UpdateBindingSourceByCellProperty =
            DependencyProperty.RegisterAttached("UpdateBindingSourceByCell", typeof(bool), typeof(DataGridEx),
                                                new PropertyMetadata(false, SetUpdateBindingSourceByCellChanged));

        public static bool GetUpdateBindingSourceByCell(DependencyObject obj) {
            return (bool)obj.GetValue(UpdateBindingSourceByCellProperty);
        }

        public static void SetUpdateBindingSourceByCell(DependencyObject obj, bool value) {
            obj.SetValue(UpdateBindingSourceByCellProperty, value);
        }

        static void SetUpdateBindingSourceByCellChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (!(d is DataGrid datagrid))
                return;

            // Only a change to true adds a handler; setting it to false adds nothing.
            if ((bool)e.NewValue) {
                datagrid.CurrentCellChanged += (o, arg) => datagrid.CommitEdit(DataGridEditingUnit.Row, true);
            }
        }

        /// <summary>
        /// Attached to any DataGrid: setting an item scrolls the grid's scroll viewer so that
        /// item's row comes into view.
        /// </summary>
        public static readonly DependencyProperty VisibleItemProperty =
            DependencyProperty.RegisterAttached("VisibleItem", typeof(object), typeof(DataGridEx),
                                                new PropertyMetadata(null, VisibileItemChanged));

        public static object GetVisibleItem(DependencyObject obj) {
            return obj.GetValue(VisibleItemProperty);
        }

        public static void SetVisibleItem(DependencyObject obj, object value) {
            obj.SetValue(VisibleItemProperty, value);
        }

        static void VisibileItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (!(d is DataGrid dg))
                return;

            // Null clears nothing and does not scroll.
            if (e.NewValue == null)
                return;

            // SingleOrDefault expects at most one ScrollViewer among the grid's visual children as
            // returned by visual_children_where.
            ScrollViewer scroll_viewer = dg
               .visual_children_where(fe => fe is ScrollViewer)
               .OfType<ScrollViewer>()
               .SingleOrDefault();
            if (scroll_viewer != null) {
                // The item's index is used as the vertical offset, which matches row positions
                // when the scroll viewer scrolls by item. An item not in Items gives -1, which is
                // passed through as is.
                double row_index = dg.Items.IndexOf(e.NewValue);
                scroll_viewer.ScrollToVerticalOffset(row_index);
            }
        }

        /// <summary>
        /// Attached brush with a transparent default. Only storage is defined here.
        /// </summary>
        public static readonly DependencyProperty CellStaticBackgroundProperty =
            DependencyProperty.RegisterAttached("CellStaticBackground", typeof(Brush),
                                                typeof(DataGridEx),
                                                new PropertyMetadata(Brushes.Transparent));

        public static Brush GetCellStaticBackground(DependencyObject d) {
            return d.GetValue(CellStaticBackgroundProperty) as Brush;
        }

        public static void SetCellStaticBackground(DependencyObject d, Brush value) {
            d.SetValue(CellStaticBackgroundProperty, value);
        }

        /// <summary>
        /// Attached string set on generated columns from BoundColumn.CellPath; the default is an
        /// empty string.
        /// </summary>
        public static readonly DependencyProperty CellPathProperty =
            DependencyProperty.RegisterAttached("CellPath", typeof(string), typeof(DataGridEx),
                                                new PropertyMetadata(""));

        public static string GetCellPath(DependencyObject obj) {
            return (string)obj.GetValue(CellPathProperty);
        }

        public static void SetCellPath(DependencyObject obj, string value) {
            obj.SetValue(CellPathProperty, value);
        }

        /// <summary>
        /// Attached key set on generated columns from BoundColumn.CellKey.
        /// </summary>
        public static readonly DependencyProperty CellKeyProperty =
            DependencyProperty.RegisterAttached("CellKey", typeof(object), typeof(DataGridEx),
                                                new PropertyMetadata(null));

        /// <summary>
        /// Direct routing: only handlers attached to the element that raises it are called; the
        /// event does not bubble or tunnel.
        /// </summary>
        public static readonly RoutedEvent CellKeyChangedEvent = EventManager.RegisterRoutedEvent("CellKeyChanged",
                                                                                                  RoutingStrategy.Direct,
                                                                                                  typeof(
                                                                                                      RoutedEventHandler
                                                                                                  ),
                                                                                                  typeof(DataGridEx));

        public static object GetCellKey(DependencyObject obj) {
            return obj.GetValue(CellKeyProperty);
        }

        public static void SetCellKey(DependencyObject obj, object value) {
            obj.SetValue(CellKeyProperty, value);
        }

        /// <summary>
        /// Attached value set on generated columns from BoundColumn.Argument.
        /// </summary>
        public static readonly DependencyProperty ArgumentProperty =
            DependencyProperty.RegisterAttached("Argument", typeof(object), typeof(DataGridEx),
                                                new PropertyMetadata(null));

        public static object GetArgument(DependencyObject obj) {
            return obj.GetValue(ArgumentProperty);
        }

        public static void SetArgument(DependencyObject obj, object value) {
            obj.SetValue(ArgumentProperty, value);
        }

        public event RoutedEventHandler CellKeyChanged {
            add => this.AddHandler(CellKeyChangedEvent, value);
            remove => this.RemoveHandler(CellKeyChangedEvent, value);
        }

        /// <summary>
        /// Vertical line drawn at a column's left edge; setting it through a definition also
        /// creates _line_adorner_ex.
        /// </summary>
        public static readonly DependencyProperty LeftBorderProperty =
            DependencyProperty.RegisterAttached("LeftBorder", typeof(DataGridExVerticalLine),
                                                typeof(DataGridEx),
                                                new PropertyMetadata(null));

        public static DataGridExVerticalLine GetLeftBorder(DependencyObject d) {
            return d.GetValue(LeftBorderProperty) as DataGridExVerticalLine;
        }

        public static void SetLeftBorder(DependencyObject d, DataGridExVerticalLine value) {
            d.SetValue(LeftBorderProperty,
                       value);
        }

        /// <summary>
        /// Vertical line drawn at a column's right edge; see LeftBorderProperty.
        /// </summary>
        public static readonly DependencyProperty RightBorderProperty =
            DependencyProperty.RegisterAttached("RightBorder", typeof(DataGridExVerticalLine),
                                                typeof(DataGridEx),
                                                new PropertyMetadata(null));

        public static DataGridExVerticalLine GetRightBorder(DependencyObject d) {
            return d.GetValue(RightBorderProperty) as DataGridExVerticalLine;
        }

        public static void SetRightBorder(DependencyObject d, DataGridExVerticalLine value) {
            d.SetValue(RightBorderProperty,
                       value);
        }

        /// <summary>
        /// Attached column name with a null default. Only storage is defined here.
        /// </summary>
        public static readonly DependencyProperty ColumnNameProperty =
            DependencyProperty.RegisterAttached("ColumnName", typeof(String),
                                                typeof(DataGridEx),
                                                new PropertyMetadata(null));

        public static string GetColumnName(DependencyObject obj) {
            return obj.GetValue(ColumnNameProperty) as string;
        }

        public static void SetColumnName(DependencyObject obj, string value) {
            obj.SetValue(ColumnNameProperty, value);
        }

        /// <summary>
        /// Rebuilds every column from the new definitions and moves the collection-change
        /// subscription from the old collection to the new one. Only ObservableCollection instances
        /// are watched; any other sequence is read once.
        /// </summary>
        private static void bound_columns_changing(DependencyObject d,
                                                   DependencyPropertyChangedEventArgs e) {
            if (!(d is DataGridEx dg)) return;
            if (e.OldValue is ObservableCollection<BoundColumn> prev_collection) {
                prev_collection.CollectionChanged -= dg.BoundColumns_CollectionChanged;
            }

            // Columns are cleared even when the new value is null, which leaves the grid with no
            // columns.
            dg.Columns.Clear();
            if (e.NewValue != null) {
                foreach (var def in (IEnumerable<BoundColumn>)e.NewValue) {
                    dg.Columns.Add(dg.CreateColumn(def));
                }
            }

            if (e.NewValue is ObservableCollection<BoundColumn> next_collection) {
                next_collection.CollectionChanged += dg.BoundColumns_CollectionChanged;
            }

            // Super headers span columns by position, so they are rebuilt after the column set
            // changes.
            dg.UpdateSuperHeaders();
        }

        /// <summary>
        /// Resolves a named resource of type T and hands it to set_result. An empty name does
        /// nothing. Before load, a missing resource is retried on Loaded, when resources from the
        /// parent tree can be found. After load, a missing resource throws KeyNotFoundException.
        /// </summary>
        private void load_and_set_resource<T>(string resource_name, Action<T> set_result) where T : class {
            if (string.IsNullOrEmpty(resource_name)) {
                return;
            }

            if (this.TryFindResource(resource_name) is T resource) {
                set_result(resource);
            }
            else if (!this.IsLoaded) {
                RoutedEventHandler setter = null;
                // The deferred lookup casts directly, so a resource of the wrong type throws here,
                // and one still missing passes null to set_result. The handler stays attached and
                // runs again on each Loaded.
                setter = ((sender, args) => {
                    set_result((T)this.TryFindResource(resource_name));
                });
                this.Loaded += setter;
            }
            else {
                throw new KeyNotFoundException(resource_name);
            }
        }

        /// <summary>
        /// Builds a real column from a definition: a template column, a text column, or a column
        /// taken from resources by key. Definition values that are not null then override the
        /// column's own, and the line adorners are created on first need.
        /// </summary>
        DataGridColumn CreateColumn(BoundColumn def) {
            DataGridColumn col = null;
            if (def is BoundTemplateColumn t_def) {
                // The definition's CellStyle is applied first so that a named CellStyleName style
                // can later be merged over it rather than replace it.
                var c = new DataGridTemplateColumn { IsReadOnly = t_def.IsReadOnly, ClipboardContentBinding = t_def.ClipboardBinding };
                if (t_def.CellStyle != null) c.CellStyle = t_def.CellStyle;
                // Width is bound to the definition only when bind_width is set; otherwise the
                // column keeps its default width.
                if (def.bind_width) {
                    BindingOperations.SetBinding(c,
                                                 DataGridColumn.WidthProperty,
                                                 new Binding("Width") { Source = t_def });
                }

                BindingOperations.SetBinding(c,
                                             DataGridColumn.VisibilityProperty,
                                             new Binding("Visibility") { Source = t_def });

                this.load_and_set_resource<DataTemplate>(t_def.CellTemplateName,
                                                         result => c.CellTemplate = result);
                this.load_and_set_resource<DataTemplate>(t_def.CellEditingTemplateName,
                                                         result => c.CellEditingTemplate = result);
                this.load_and_set_resource<DataTemplate>(t_def.HeaderTemplateName,
                                                         result => c.HeaderTemplate = result);
                // Example: CellStyle sets Background and CellStyleName adds Foreground. The merged
                // style has both, with the named style's setters added after the existing ones.
                this.load_and_set_resource<Style>(t_def.CellStyleName,
                                                  result => {
                                                      c.CellStyle = merge_styles(
                                                                                 result,
                                                                                 c.CellStyle);
                                                  });
                this.load_and_set_resource<Style>(t_def.HeaderStyleName,
                                                  result => c.HeaderStyle = result);
                col = c;
            }

            // Checked with a separate if, so a definition that is both a template and a text
            // definition ends up as a text column.
            if (def is BoundTextColumn t_column) {
                var c = new DataGridTextColumn {
                    Binding = t_column.Binding,
                    CellStyle = t_column.CellStyle,
                    IsReadOnly = t_column.IsReadOnly
                };
                if (t_column.CellStyle != null) c.CellStyle = t_column.CellStyle;
                if (def.bind_width) {
                    BindingOperations.SetBinding(c,
                                                 DataGridColumn.WidthProperty,
                                                 new Binding("Width") { Source = t_column });
                }

                this.load_and_set_resource<DataTemplate>(t_column.HeaderTemplateName,
                                                         result => c.HeaderTemplate = result);
                this.load_and_set_resource<Style>(t_column.EditingStyleName,
                                                  result => c.EditingElementStyle = result);
                this.load_and_set_resource<Style>(t_column.ElementStyleName,
                                                  result => c.ElementStyle = result);
                this.load_and_set_resource<Style>(t_column.CellStyleName,
                                                  result => c.CellStyle =
                                                      merge_styles(
                                                                   result,
                                                                   c.CellStyle));
                this.load_and_set_resource<Style>(t_column.HeaderStyleName,
                                                  result => c.HeaderStyle = result);
                col = c;
            }
            else if (def is BoundResourceColumn resource) {
                col = this.TryFindResource(resource.ResourceKey) as DataGridColumn;
            }

            if (col == null) {
                throw new ArgumentException("Invalid column type for DataGridEx");
            }

            // Each shared setting is applied only when the definition provides it, so a resource
            // column keeps its own values otherwise.
            if (def.Header != null)
                col.Header = def.Header;
            if (def.Argument != null)
                col.SetValue(ArgumentProperty, def.Argument);
            if (def.CellKey != null)
                col.SetValue(CellKeyProperty, def.CellKey);
            if (def.CellPath != null)
                col.SetValue(CellPathProperty, def.CellPath);
            if (def.SortMemberPath != null)
                col.SortMemberPath = def.SortMemberPath;
            // Visibility always follows the definition, which UpdateSuperHeaders relies on when it
            // skips hidden columns.
            BindingOperations.SetBinding(col,
                                         DataGridColumn.VisibilityProperty,
                                         new Binding("Visibility") { Source = def });
            if (def.vertical_grid_line_pen != null) {
                // One adorner serves the whole grid; each column only carries its pen as an
                // attached value.
                if (this._line_adorner == null) {
                    this._line_adorner = new GridLineAdorner(this);
                }

                GridLineAdorner.SetVerticalGridLine(col,
                                                    def.vertical_grid_line_pen);
            }

            if (def.left_border != null || def.right_border != null) {
                if (this._line_adorner_ex == null) {
                    this._line_adorner_ex = new DataGridExVerticalLineAdorner(this);
                }

                if (def.left_border != null)
                    SetLeftBorder(col, def.left_border);
                if (def.right_border != null)
                    SetRightBorder(col, def.right_border);
            }

            return col;
        }

        /// <summary>
        /// Combines two styles without changing either one. With no existing style the named style
        /// is returned as it is. Otherwise a new style with the existing TargetType gets the
        /// existing setters and triggers, then the named style's.
        /// </summary>
        static Style merge_styles(Style style, Style existing_style) {
            if (existing_style == null) {
                return style;
            }

            var new_style = new Style(existing_style.TargetType);
            new_style.Setters.AddRange(existing_style.Setters);
            new_style.Setters.AddRange(style.Setters);
            new_style.Triggers.AddRange(existing_style.Triggers);
            new_style.Triggers.AddRange(style.Triggers);
            return new_style;
        }

        /// <summary>
        /// Mirrors changes of an observed BoundColumns collection into Columns by index, then
        /// rebuilds the super headers.
        /// </summary>
        void BoundColumns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            switch (e.Action) {
                case NotifyCollectionChangedAction.Add:
                    // Items are inserted in reverse at the same index so they end up in their
                    // original order. For example, adding A and B at 2 inserts B at 2, then A at
                    // 2, giving A, B.
                    foreach (BoundColumn c in e.NewItems.Cast<BoundColumn>().Reverse()) {
                        this.Columns.Insert(e.NewStartingIndex, this.CreateColumn(c));
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Later columns shift down after each removal, so removing at the same index
                    // once per old item removes the whole contiguous block.
                    foreach (var _ in e.OldItems) {
                        this.Columns.RemoveAt(e.OldStartingIndex);
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:
                    this.Columns.Clear();
                    // A Reset event usually carries no NewItems, so the sender itself is read as
                    // the list of current definitions.
                    var reset_items = e.NewItems ?? sender as System.Collections.IList;
                    if (reset_items != null) {
                        foreach (BoundColumn c in reset_items.Cast<BoundColumn>()) {
                            this.Columns.Add(this.CreateColumn(c));
                        }
                    }

                    break;
                case NotifyCollectionChangedAction.Move:
                    for (int i = 0; i < e.NewItems.Count; i++) {
                        // DisplayIndex is set before the column is moved in the collection, so the
                        // display order follows the new position.
                        this.Columns[e.OldStartingIndex].DisplayIndex = e.NewStartingIndex;
                        this.Columns.Move(e.OldStartingIndex, e.NewStartingIndex);
                    }

                    break;
            }

            this.UpdateSuperHeaders();
        }

        /// <summary>
        /// Passes the grid's added and removed cells straight to the cell-selection model until it
        /// is disposed.
        /// </summary>
        class CellSelectionHandler : IDisposable {
            private readonly DataGridEx _owner;
            private readonly IHandleCellSelection _vm;

            public CellSelectionHandler(DataGridEx owner, IHandleCellSelection vm) {
                this._vm = vm;
                this._owner = owner;
                this._owner.SelectedCellsChanged += this.OnSelectedCellsChanged;
            }

            private void OnSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e) {
                this._vm.cell_selection_changed(e.AddedCells, e.RemovedCells);
            }

            public void Dispose() {
                this._owner.SelectedCellsChanged -= this.OnSelectedCellsChanged;
            }
        }

        /// <summary>
        /// Passes the grid's SelectionChanged arguments unchanged to the row-selection model until
        /// it is disposed.
        /// </summary>
        class RowSelectionHandler : IDisposable {
            private readonly DataGridEx _owner;
            private readonly IHandleRowSelection _vm;

            public RowSelectionHandler(DataGridEx owner, IHandleRowSelection vm) {
                this._vm = vm;
                (this._owner = owner).SelectionChanged += this.OnSelectionChanged;
            }

            private void OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
                this._vm.row_selection_changed(e);
            }

            public void Dispose() {
                this._owner.SelectionChanged -= this.OnSelectionChanged;
            }
        }
    }
}
