/*
 * Adds two helpers to DIYGrid. One turns the grid's column layout event into a callback that
 * receives a dictionary of column geometry keyed by column key, and returns a handle that unhooks
 * the event. The other builds an observable of the row item under the mouse, checked on mouse
 * enter, leave and move. It emits only when that item changes according to a given comparer.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using pelvario.ui.extensions;

namespace pelvario.ui.controls
{
    static class DIYGridExtensions
    {
        public static IDisposable subscribe_ColumnLayoutChanged<TColKey>(this DIYGrid grid, Action<IDictionary<TColKey, DIYGrid.ColumnGeometry>> callback)
        {
            // The handler does not use its argument. It asks the grid for geometry again on every
            // layout change and keeps only columns that implement IKeyedColumn for TColKey.
            Action<List<DIYGrid.ColumnGeometry>> handler = column_geometry =>
            {
                var d = new Dictionary<TColKey, DIYGrid.ColumnGeometry>();

                foreach (var g in grid.GetColumnGeometry(false))
                {
                    var keyed = g.column as DIYGrid.IKeyedColumn<TColKey>;
                    if (keyed != null)
                    {
                        // Dictionary.Add throws if two keyed columns share a key, so keys must be
                        // unique among the grid's columns.
                        d.Add(keyed.key, g);
                    }
                }

                callback(d);
            };

            grid.ColumnLayoutChanged += handler;

            // The lambda removes the same handler instance it added, so disposing the result
            // detaches exactly this subscription.
            return Disposable.Create(() => grid.ColumnLayoutChanged -= handler);
        }

        public static IObservable<T> SubscribeMouseHoverRow<T>(this DIYGrid grid) where T : class
        {
            return grid.SubscribeMouseHoverRow(EqualityComparer<T>.Default);
        }

        public static IObservable<T> SubscribeMouseHoverRow<T>(this DIYGrid grid, IEqualityComparer<T> comparer) where T : class
        {
            // Each subscriber gets its own curr_row and its own three mouse subscriptions, which
            // are combined into the disposable returned here.
            return Observable.Create<T>(o =>
            {
                var curr_row = (T)null;

                return Disposable.Create(grid.SubscribeMouseEnter((s, e) => check()),
                                         grid.SubscribeMouseLeave((s, e) => check()),
                                         grid.SubscribePreviewMouseMove((s, e) => check()));

                void check()
                {
                    // Hit-tests for the ListBoxItem under the mouse and maps that container back
                    // to its data item. The result is null over empty space or when the item is
                    // not a T.
                    var next_row = grid.ChildAtPoint<ListBoxItem>(Mouse.GetPosition(grid))?.pipe_from(grid.RowContainerGenerator.ItemFromContainer) as T;

                    // curr_row starts as null, so the first emission happens only once the mouse
                    // reaches a row. Leaving all rows later emits a single null.
                    if (!comparer.Equals(curr_row, next_row))
                    {
                        o.OnNext(curr_row = next_row);
                    }
                }
            });
        }
    }
}
