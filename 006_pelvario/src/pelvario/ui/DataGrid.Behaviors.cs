/*
 * Attached properties add optional behaviors to a WPF DataGrid. They can copy one grid's
 * horizontal scroll position to another, make a press on a frozen-column cell act on the row
 * header, start editing on a single click, keep SelectedItem in step with cell selection, and show
 * sort glyphs from the items' sort descriptions. Most change callbacks build a holder object that
 * subscribes to grid events and unsubscribes on Dispose. Each holder is stored in a read-only
 * companion attached property, so every change of the public property replaces the stored holder,
 * and null clears it. SingleClickEdit instead adds or removes one static handler.
 */
using pelvario.ui.controls;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ItemsCollection = System.Windows.Controls.ItemCollection;
using System.Linq;
using System.Reflection;

namespace pelvario.ui
{
    public static class DataGridBehavior
    {
        #region HorizontalScrollMaster/HorizontalScrollMasterDependency
        /// <summary>
        /// Holds the link from a master grid to a target grid for as long as both are loaded, and
        /// is rebuilt on each load because the scroll viewers inside a template are found only
        /// after loading.
        /// </summary>
        private class HorizontalScrollMasterLifeDependency : IDisposable
        {
            private readonly System.Windows.Controls.DataGrid _target;
            private readonly System.Windows.Controls.DataGrid _master;
            /// <summary>
            /// Unsubscribes the master's ScrollChanged handler; null while no link is active.
            /// </summary>
            private IDisposable _scroll_hook;

            /// <summary>
            /// Listens to Loaded and Unloaded on both grids because the link needs both visual
            /// trees, and either grid may load first.
            /// </summary>
            public HorizontalScrollMasterLifeDependency(System.Windows.Controls.DataGrid target, System.Windows.Controls.DataGrid master)
            {
                _target = target;
                _master = master;

                _target.Loaded += _loaded;
                _master.Loaded += _loaded;
                _master.Unloaded += _unloaded;
                _target.Unloaded += _unloaded;

                // When the property is set after both grids have already loaded, no Loaded event
                // will follow, so the link is made here.
                if (_target.IsLoaded && _master.IsLoaded)
                {
                    _link();
                }
            }

            private void _loaded(object sender, RoutedEventArgs e)
            {
                if (_target.IsLoaded && _master.IsLoaded)
                {
                    _link();
                }
            }

            /// <summary>
            /// When either grid unloads, the scroll link is dropped; the next Loaded with both
            /// grids loaded makes it again.
            /// </summary>
            private void _unloaded(object sender, RoutedEventArgs e)
            {
                Disposable.dispose(ref _scroll_hook);
            }

            /// <summary>
            /// Uses the first ScrollViewer found under each grid and the first vertical ScrollBar
            /// inside each viewer.
            /// </summary>
            private void _link()
            {
                var msv = _master.descendants_of_type<ScrollViewer>().FirstOrDefault();
                var tsv = _target.descendants_of_type<ScrollViewer>().FirstOrDefault();

                var msb = msv.descendants_of_type<ScrollBar>().Where(sb => sb.Orientation == System.Windows.Controls.Orientation.Vertical).FirstOrDefault();
                var tvsb = tsv.descendants_of_type<ScrollBar>().Where(sb => sb.Orientation == System.Windows.Controls.Orientation.Vertical).FirstOrDefault();

                // The target's vertical bar is shown or collapsed in step with the master's, so
                // both bars take the same room beside their columns.
                if (msb != null && tvsb != null)
                    msb.IsVisibleChanged += (s, e) => tvsb.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;

                // Copying is one-way: only the master's ScrollChanged moves the target, and
                // scrolling the target does not move the master.
                ScrollChangedEventHandler scroll_changed = (s, e) => tsv.ScrollToHorizontalOffset(e.HorizontalOffset);
                msv.ScrollChanged += scroll_changed;
                _scroll_hook = Disposable.Create(() => msv.ScrollChanged -= scroll_changed);
            }

            /// <summary>
            /// Removes all four lifecycle handlers as well as the scroll link, so a replaced holder
            /// no longer reacts to either grid.
            /// </summary>
            public void Dispose()
            {
                _target.Loaded -= _loaded;
                _master.Loaded -= _loaded;
                _master.Unloaded -= _unloaded;
                _target.Unloaded -= _unloaded;
                Disposable.dispose(ref _scroll_hook);
            }
        }

        /// <summary>
        /// Setting this to a DataGrid links the two grids with a new holder; setting null or any
        /// other value clears the holder.
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollMasterProperty =
            DependencyProperty.RegisterAttached(
                "HorizontalScrollMaster",
                typeof(System.Windows.Controls.DataGrid),
                typeof(DataGridBehavior),
                new PropertyMetadata(null, OnHorizontalScrollMasterChanged)
            );

        /// <summary>
        /// The read-only key keeps outside code from setting the holder; only
        /// SetHorizontalScrollMasterDependency can write it.
        /// </summary>
        private static readonly DependencyPropertyKey HorizontalScrollMasterDependencyPropertyKey = 
            DependencyProperty.RegisterAttachedReadOnly(
                "HorizontalScrollMasterDependency",
                typeof(IDisposable),
                typeof(DataGridBehavior),
                new PropertyMetadata(null, FrameworkElementLifeDependencyHelper.DisposeOld)
            );
        public static readonly DependencyProperty HorizontalScrollMasterDependencyProperty = HorizontalScrollMasterDependencyPropertyKey.DependencyProperty;

        private static void OnHorizontalScrollMasterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Each new master builds a fresh holder, even when the same grid is set again.
            if (e.NewValue is System.Windows.Controls.DataGrid master)
            {
                var target = (System.Windows.Controls.DataGrid)d;
                target.SetHorizontalScrollMasterDependency(new HorizontalScrollMasterLifeDependency(target, master));
            }
            else
            {
                ((System.Windows.Controls.DataGrid)d).SetHorizontalScrollMasterDependency(null);
            }
        }

        public static System.Windows.Controls.DataGrid GetHorizontalScrollMaster(System.Windows.Controls.DataGrid target) =>
            target.GetValue(HorizontalScrollMasterProperty) as System.Windows.Controls.DataGrid;

        public static void SetHorizontalScrollMaster(System.Windows.Controls.DataGrid target, System.Windows.Controls.DataGrid value) =>
            target.SetValue(HorizontalScrollMasterProperty, value);

        public static IDisposable GetHorizontalScrollMasterDependency(System.Windows.Controls.DataGrid target) => 
            target.GetValue(HorizontalScrollMasterDependencyProperty) as IDisposable;

        private static void SetHorizontalScrollMasterDependency(this System.Windows.Controls.DataGrid target, IDisposable value) =>
            target.SetValue(HorizontalScrollMasterDependencyPropertyKey, value);
        #endregion

        #region FrozenColumnsSelectWholeRow / FrozenColumnsSelectWholeRowDependency
        /// <summary>
        /// Turns a left press on a cell in a frozen column into a row-header click on that row.
        /// </summary>
        private class FrozenColumnsSelectWholeRowLifeDependency :
            FrameworkElementLifeDependency<System.Windows.Controls.DataGrid>
        {
            private readonly MethodInfo _dgh_click_method;
            private IDisposable _row_hooks;

            public FrozenColumnsSelectWholeRowLifeDependency(System.Windows.Controls.DataGrid target) : base(target)
            {
                // DataGridRowHeader's OnClick is not public, so it is looked up once by reflection
                // and called for each matching press.
                _dgh_click_method = typeof(DataGridRowHeader).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            }

            /// <summary>
            /// Row events are subscribed and kept in one disposable, so unloading or disposing
            /// removes both handlers together.
            /// </summary>
            private void _set_row_hooks()
            {
                Target.LoadingRow += this.LoadingRow;
                Target.UnloadingRow += this.UnloadingRow;
                _row_hooks = Disposable.Create(() =>
                {
                    Target.LoadingRow -= this.LoadingRow;
                    Target.UnloadingRow -= this.UnloadingRow;
                });
            }

            /// <summary>
            /// Each row gets the handler as it is realized and loses it as it is unloaded, so
            /// recycled rows do not gather duplicate handlers.
            /// </summary>
            private void LoadingRow(object sender, DataGridRowEventArgs e)
            {
                e.Row.PreviewMouseLeftButtonDown += this.Row_PreviewMouseLeftButtonDown;
            }

            private void UnloadingRow(object sender, DataGridRowEventArgs e)
            {
                e.Row.PreviewMouseLeftButtonDown -= this.Row_PreviewMouseLeftButtonDown;
            }

            private void Row_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
                var row = (DataGridRow)sender;
                // Finds the cell under the pointer in grid coordinates; a press on the row header
                // or on empty space yields null, and nothing happens.
                var cell = Target.get_item<DataGridCell>(e.GetPosition(Target));

                // The null-conditional compare means a missing cell counts the same as a cell in a
                // non-frozen column.
                if (cell?.Column.IsFrozen == true)
                {
                    var header = row.descendants_of_type<DataGridRowHeader>().FirstOrDefault();
                    if (header != null)
                    {
                        // Marking the event handled stops the grid's own cell handling, so the
                        // press acts only through the header.
                        _dgh_click_method.Invoke(header, null);
                        e.Handled = true;
                    }
                }
            }

            protected override void OnInitialized() => _set_row_hooks();
            /// <summary>
            /// Disposing before hooking again keeps the row events from being subscribed twice when
            /// OnLoaded runs after OnInitialized.
            /// </summary>
            protected override void OnLoaded()
            {
                Disposable.dispose(ref _row_hooks);
                _set_row_hooks();
            }
            protected override void OnUnloaded() => Disposable.dispose(ref _row_hooks);
            protected override void OnDisposed() => Disposable.dispose(ref _row_hooks);
        }

        /// <summary>
        /// True attaches a holder to the grid; false stores null in its place.
        /// </summary>
        public static readonly DependencyProperty FrozenColumnsSelectWholeRowProperty =
            DependencyProperty.RegisterAttached(
                "FrozenColumnsSelectWholeRow",
                typeof(bool),
                typeof(DataGridBehavior),
                new PropertyMetadata(false, OnFrozenColumnsSelectWholeRowChanged)
            );

        /// <summary>
        /// Stores the holder; its change callback is the helper's DisposeOldInitializeNew, unlike
        /// the scroll master's DisposeOld.
        /// </summary>
        private static readonly DependencyPropertyKey FrozenColumnsSelectWholeRowDependencyPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly(
                "FrozenColumnsSelectWholeRowDependency",
                typeof(IDisposable),
                typeof(DataGridBehavior),
                new PropertyMetadata(null, FrameworkElementLifeDependencyHelper.DisposeOldInitializeNew)
            );
        public static readonly DependencyProperty FrozenColumnsSelectWholeRowDependencyProperty = FrozenColumnsSelectWholeRowDependencyPropertyKey.DependencyProperty;

        private static void OnFrozenColumnsSelectWholeRowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var target = (System.Windows.Controls.DataGrid)d;
            target.SetFrozenColumnsSelectWholeRowDependency(((bool)e.NewValue ? new FrozenColumnsSelectWholeRowLifeDependency(target) : null));
        }

        public static bool GetFrozenColumnsSelectWholeRow(System.Windows.Controls.DataGrid target) => (bool)target.GetValue(FrozenColumnsSelectWholeRowProperty);
        public static void SetFrozenColumnsSelectWholeRow(System.Windows.Controls.DataGrid target, bool value) =>
            target.SetValue(FrozenColumnsSelectWholeRowProperty, value);

        public static IDisposable GetFrozenColumnsSelectWholeRowDependency(System.Windows.Controls.DataGrid target) => 
            target.GetValue(FrozenColumnsSelectWholeRowDependencyProperty) as IDisposable;

        private static void SetFrozenColumnsSelectWholeRowDependency(this System.Windows.Controls.DataGrid target, IDisposable value) =>
            target.SetValue(FrozenColumnsSelectWholeRowDependencyPropertyKey, value);
        #endregion

        #region SingleClickEdit
        /// <summary>
        /// Static handler: turning the property on adds one shared PreviewMouseLeftButtonDown
        /// handler, and turning it off removes that same delegate.
        /// </summary>
        public static readonly DependencyProperty SingleClickEditProperty = DependencyProperty.RegisterAttached("SingleClickEdit", typeof(bool), typeof(DataGridBehavior), new PropertyMetadata(false, SingleClickEdit.on_property_changed));
        public static bool GetSingleClickEdit(System.Windows.Controls.DataGrid target) => (bool)target.GetValue(SingleClickEditProperty);
        public static void SetSingleClickEdit(System.Windows.Controls.DataGrid target, bool value) =>
            target.SetValue(SingleClickEditProperty, value);

        static class SingleClickEdit
        {
            public static void on_property_changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
            {
                // Any element that is not a DataGrid is ignored.
                if (!(d is System.Windows.Controls.DataGrid grid))
                    return;

                if ((bool)e.NewValue == true)
                {
                    grid.PreviewMouseLeftButtonDown += _on_preview_mouse_left_button_down;
                }
                else
                {
                    grid.PreviewMouseLeftButtonDown -= _on_preview_mouse_left_button_down;
                }
            }

            private static void _on_preview_mouse_left_button_down(object sender, MouseButtonEventArgs e)
            {
                var cell = _get_cell(e.OriginalSource);

                // Read-only cells are left alone, and so are cells already editing, so clicks
                // inside an open editor are not taken over.
                if (cell == null || cell.IsReadOnly || cell.IsEditing)
                    return;

                if (!(sender is System.Windows.Controls.DataGrid view))
                    return;

                //select the grid item or row when clicking
                if (DataGridExtensions.TryGetRowView(view, cell.DataContext, out DataGridRow row))
                {
                    // A plain click replaces the selection with this row's item. With Ctrl or
                    // Shift held, the row is only marked selected, which adds it to the current
                    // selection.
                    if (!KeyboardExtensions.IsCtrlDown() && !KeyboardExtensions.IsShiftDown())
                    {
                        //select the item at the row
                        WPFHelper.set_current_if_changed<object>(view, Selector.SelectedItemProperty, row.Item);
                    }
                    else
                    {
                        //select the row in ctrl-select or shift-select mode
                        WPFHelper.set_current_if_changed<bool>(row, DataGridRow.IsSelectedProperty, true);
                    }
                }

                // Focusing the cell first makes it the grid's current cell, and BeginEdit then
                // opens that cell.
                cell.Focus();

                //initiate cell editing mode
                view.BeginEdit();
            }

            private static DataGridCell _get_cell(object original_source)
            {
                // The press often lands on an element inside the cell's template, so the visual
                // tree is walked up to the nearest DataGridCell.
                return original_source as DataGridCell ?? (original_source as FrameworkElement)?.find_ancestor_of_type<DataGridCell>();
            }
        }
        #endregion

        #region Cell Selection Behavior
        /// <summary>
        /// True subscribes to SelectedCellsChanged; false stores null in the dispose slot.
        /// </summary>
        public static readonly DependencyProperty SelectRowWithCellProperty = 
            DependencyProperty.RegisterAttached(
                "SelectRowWithCell", 
                typeof(bool), 
                typeof(DataGridBehavior), 
                new PropertyMetadata(false, OnSelectRowWithCellChanged)
            );

        /// <summary>
        /// Holds the unsubscription for the SelectedCellsChanged handler.
        /// </summary>
        private static readonly DependencyPropertyKey SelectRowWithCellDisposePropertyKey = 
            DependencyProperty.RegisterAttachedReadOnly(
                "SelectRowWithCellDispose", 
                typeof(IDisposable), 
                typeof(DataGridBehavior), 
                new PropertyMetadata(null, FrameworkElementLifeDependencyHelper.DisposeOld)
            );

        internal static readonly DependencyProperty SelectRowWithCellDisposeProperty = SelectRowWithCellDisposePropertyKey.DependencyProperty;

        public static bool GetSelectRowWithCell(System.Windows.Controls.DataGrid target) => (bool)target.GetValue(SelectRowWithCellProperty);
        public static void SetSelectRowWithCell(System.Windows.Controls.DataGrid target, bool value) => 
            target.SetValue(SelectRowWithCellProperty, value);

        internal static IDisposable GetSelectRowWithCellDispose(System.Windows.Controls.DataGrid target) => target.GetValue(SelectRowWithCellDisposeProperty) as IDisposable;
        private static void SetSelectRowWithCellDispose(System.Windows.Controls.DataGrid target, IDisposable value) => target.SetValue(SelectRowWithCellDisposePropertyKey, value);

        private static void OnSelectRowWithCellChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                var grid = (System.Windows.Controls.DataGrid)d;
                SelectedCellsChangedEventHandler on_selected_cells_changed = (_, args) =>
                {
                    // Removing cells without adding any leaves SelectedItem unchanged.
                    if (args.AddedCells?.Count > 0)
                    {
                        //select the selected item
                        var cell = args.RemovedCells?.Count > 0 ? args.AddedCells[0] : grid.CurrentCell;
                        grid.SelectedItem = cell.Item;
                    }
                };

                grid.SelectedCellsChanged += on_selected_cells_changed;
                // A second true without an earlier false adds another handler and replaces the
                // stored disposable with a new one.
                SetSelectRowWithCellDispose(grid, Disposable.Create(() => grid.SelectedCellsChanged -= on_selected_cells_changed));
            }
            else
            {
                SetSelectRowWithCellDispose((System.Windows.Controls.DataGrid)d, null);
            }
        }
        #endregion

        #region NotifyViewOfSorting
        /// <summary>
        /// Keeps each column's SortDirection in step with the sort descriptions on the grid's
        /// items, including sorts applied outside the column headers.
        /// </summary>
        class NotifyColumnsOfSortingLifeDependency : FrameworkElementLifeDependency<System.Windows.Controls.DataGrid>
        {
            private IDisposable _sub;

            public NotifyColumnsOfSortingLifeDependency(System.Windows.Controls.DataGrid target) : base(target)
            {
            }

            /// <summary>
            /// Subscribes to changes in the sort descriptions and then applies the current ones at
            /// once, since the list may already hold entries.
            /// </summary>
            private void reset()
            {
                ItemsCollection itemsCollection = Target.Items;
                _sub = itemsCollection.SortDescriptions.Subscribe((s, e) =>
                {
                    _update_column_view_sort_descriptions();
                });

                _update_column_view_sort_descriptions();
            }

            /// <summary>
            /// Each column is first cleared and then given the direction of the first sort
            /// description whose PropertyName equals its SortMemberPath. Example: with descriptions
            /// [Name ascending, Age descending], the column whose path is "Age" gets Descending and
            /// a column with path "Id" gets null.
            /// </summary>
            private void _update_column_view_sort_descriptions()
            {
                var view = Target.Items;
                var sort_descriptions = view.SortDescriptions;
                foreach (var col in Target.Columns)
                {
                    // Clearing first removes a stale glyph from a column whose sort description
                    // has been removed.
                    col.SortDirection = null;
                    sort_descriptions.ApplyToFirst(sd => sd.PropertyName == col.SortMemberPath, sd => col.SortDirection = sd.Direction);
                }
            }

            /// <summary>
            /// The subscription is made only on load and dropped on unload or dispose, and
            /// disposing first keeps a second load from doubling it.
            /// </summary>
            protected override void OnLoaded()
            {
                Disposable.dispose(ref _sub);
                reset();
            }

            protected override void OnUnloaded()
            {
                Disposable.dispose(ref _sub);
            }

            protected override void OnDisposed()
            {
                Disposable.dispose(ref _sub);
            }
        }

        public static readonly DependencyProperty NotifyColumnsOfSortingProperty = 
            DependencyProperty.RegisterAttached(
                "NotifyColumnsOfSorting", 
                typeof(bool), 
                typeof(DataGridBehavior), 
                new PropertyMetadata(false, OnNotifyColumnsOfSortingChanged)
            );

        /// <summary>
        /// Typed as FrameworkElementLifeDependency rather than IDisposable, so the matching getter
        /// and setter use that type.
        /// </summary>
        internal static readonly DependencyPropertyKey NotifyColumnsOfSortingDependencyPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly(
                "NotifyColumnsOfSortingDependency",
                typeof(FrameworkElementLifeDependency),
                typeof(DataGridBehavior),
                new PropertyMetadata(null, FrameworkElementLifeDependencyHelper.DisposeOldInitializeNew)
            );

        private static readonly DependencyProperty NotifyColumnsOfsortingDependencyProperty = 
            NotifyColumnsOfSortingDependencyPropertyKey.DependencyProperty;

        private static void OnNotifyColumnsOfSortingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast to DataGrid takes place only when the value is true; false stores null.
            SetNotifyColumnsOfSortingDependency(d, (bool)e.NewValue ? new NotifyColumnsOfSortingLifeDependency((System.Windows.Controls.DataGrid)d) : null);
        }

        public static bool GetNotifyColumnsOfSorting(DependencyObject d) => (bool)d.GetValue(NotifyColumnsOfSortingProperty);
        public static void SetNotifyColumnsOfSorting(DependencyObject d, bool value) => d.SetValue(NotifyColumnsOfSortingProperty, value);

        internal static FrameworkElementLifeDependency GetNotifyColumnsOfSortingDependency(DependencyObject d) =>
            d.GetValue(NotifyColumnsOfsortingDependencyProperty) as FrameworkElementLifeDependency;
        internal static void SetNotifyColumnsOfSortingDependency(DependencyObject d, FrameworkElementLifeDependency value) =>
            d.SetValue(NotifyColumnsOfSortingDependencyPropertyKey, value);
        #endregion
    }
}
