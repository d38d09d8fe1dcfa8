/*
 * Draws cell-level highlights over grid rows in an adorner layer: filled backgrounds, outlines and
 * small up or down arrows. The drawing is driven by a per-row attached property. Setting
 * RowAnimation on an element raises a bubbling RowAnimationChanged event that carries the
 * element's DataContext as the row, along with the old and new animation lists. An adorner on the
 * grid handles that event and keeps a map from row item to animations keyed by column; on render
 * it resolves each row item to its generated container, locates each column's cell and hands every
 * animation to Render.draw_animation. The DIYGrid adorner takes column positions from the grid's
 * published column layout, the DataGrid adorner measures DataGridCell visuals directly, and both
 * repaint on scrolling, resizing and item-generator changes through hooks that Dispose releases.
 */
using briribex;
using briribex.collections;
using pelvario.ui.controls;
using pelvario.ui.spark;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace pelvario.ui.spark
{
    /// <summary>
    /// Holds the RowAnimation attached property, its change event, the two adorners that render it
    /// and the shared drawing code.
    /// </summary>
    internal static class GridAnimation
    {
        #region "attached properties"

        /// <summary>
        /// The change callback turns each assignment into a RowAnimationChanged event raised on the
        /// element itself. The element's DataContext is sent as the row, so it must be the very
        /// item the grid's ItemContainerGenerator holds, or the adorner never finds a container to
        /// draw on.
        /// </summary>
        public static readonly DependencyProperty RowAnimationProperty = DependencyProperty.RegisterAttached(
            "RowAnimation",
            typeof(IEnumerable<CellAnimation>),
            typeof(GridAnimation),
            new PropertyMetadata(WPFHelper.prop_changed_callback<IList<CellAnimation>, FrameworkElement>((FrameworkElement s, IList<CellAnimation> ov, IList<CellAnimation> nv) => 
            {
                s.RaiseEvent(new RowAnimationChangedEventArgs(RowAnimationChangedEvent, s, s.DataContext, ov, nv));
            })));

        /// <summary>
        /// Returns null both when nothing is set and when the stored value is not an IList.
        /// </summary>
        public static IEnumerable<CellAnimation> GetRowAnimation(DependencyObject d)
        {
            return d.GetValue(RowAnimationProperty) as IList<CellAnimation>;
        }
        public static void SetRowAnimation(DependencyObject d, IList<CellAnimation> value)
        {
            d.SetValue(RowAnimationProperty, value);
        }

        #endregion

        #region "RoutedEvent for notification of value changed"

        /// <summary>
        /// Bubbles, so an event raised on a row-level element reaches the handler registered on the
        /// grid that contains it.
        /// </summary>
        public static readonly RoutedEvent RowAnimationChangedEvent = EventManager.RegisterRoutedEvent("RowAnimationChanged", RoutingStrategy.Bubble, typeof(RowAnimationChangedEventHandler), typeof(GridAnimation));
        public static void AddRowAnimationChangedHandler(UIElement target, RowAnimationChangedEventHandler handler)
        {
            target.AddHandler(RowAnimationChangedEvent, handler);
        }
        public static void RemoveRowAnimationChangedHandler(UIElement target, RowAnimationChangedEventHandler handler)
        {
            target.RemoveHandler(RowAnimationChangedEvent, handler);
        }

        #endregion
        
        /// <summary>
        /// Adorns a DIYGridRowsPresenter; TColKey must be the type of the grid's column layout keys
        /// and of the column values carried by the animations, since those values are cast to
        /// TColKey while drawing.
        /// </summary>
        public class DIYGridAnimationAdorner<TColKey> : Adorner, IDisposable
        {
            /// <summary>
            /// Every subscription made here is pushed onto _grid_hooks so Dispose can undo it; the
            /// scroll viewer and its scrollbars are searched for once, so parts created later get
            /// no hooks.
            /// </summary>
            public DIYGridAnimationAdorner(DIYGrid grid, DIYGridRowsPresenter presenter) 
                : base(presenter)
            {
                _grid = grid;
                _rows_presenter = presenter;
                // need to update whenever changes are made to rows in the RowPresenter
                _rows_presenter.ItemContainerGenerator.ItemsChanged += _rows_presenter_ItemsChanged;
                _rows_presenter.ItemContainerGenerator.StatusChanged += _rows_presenter_StatusChanged;
                _grid_hooks.Add(_grid.ObserveProperty(FrameworkElement.ActualHeightProperty, (s, e) => InvalidateVisual()));
                // Replaces the cached layout wholesale and repaints; until the first callback the
                // layout is empty and every column is skipped when drawing.
                _grid_hooks.Add(_grid.subscribe_ColumnLayoutChanged<TColKey>((column_layout) => 
                {
                    _column_layout = column_layout;
                    InvalidateVisual();
                }));
                _grid_hooks.Add(Disposable.Create(() => 
                {
                    _rows_presenter.ItemContainerGenerator.ItemsChanged -= _rows_presenter_ItemsChanged;
                    _rows_presenter.ItemContainerGenerator.StatusChanged -= _rows_presenter_StatusChanged;
                }));

                // subscribe to change events from the scroll viewer to update our visuals
                _scroll_viewer = _rows_presenter.descendants_of_type<ScrollViewer>().FirstOrDefault();
                // Without a ScrollViewer only item and height changes trigger repaints, and
                // OnRender draws nothing because _scroll_presenter stays null.
                if (_scroll_viewer != null)
                {
                    var h_scroll = _scroll_viewer.descendants_of_type<ScrollBar>().FirstOrDefault(s => s.Orientation == System.Windows.Controls.Orientation.Horizontal);
                    if (h_scroll != null)
                        _grid_hooks.Add(_get_scrollbar_hook(h_scroll));
                    var v_scroll = _scroll_viewer.descendants_of_type<ScrollBar>().FirstOrDefault(s => s.Orientation == System.Windows.Controls.Orientation.Vertical);
                    if (v_scroll != null)
                        _grid_hooks.Add(_get_scrollbar_hook(v_scroll));
                    _scroll_viewer.ScrollChanged += _scroll_viewer_ScrollChanged;
                    _grid_hooks.Add(Disposable.Create(() => _scroll_viewer.ScrollChanged -= _scroll_viewer_ScrollChanged));
                }

                // add the RowAnimationChangedEventHandler that reflects changes in the bound RowAnimationProperty
                GridAnimation.AddRowAnimationChangedHandler(_grid, _grid_RowAnimationChanged);
            }

            /// <summary>
            /// Looked up lazily and cached once found; while the search returns null it is repeated
            /// on each access, so a presenter that appears after construction is still picked up.
            /// </summary>
            private ScrollContentPresenter _scroll_presenter
            {
                get
                {
                    return _scroll_presenter_backing ?? (_scroll_presenter_backing = _scroll_viewer?.descendants_of_type<ScrollContentPresenter>().FirstOrDefault());
                }
            }
            public void Dispose()
            {
                _dispose_hooks();
                GridAnimation.RemoveRowAnimationChangedHandler(_grid, _grid_RowAnimationChanged);
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                var scroll_presenter = _scroll_presenter;
                // Nothing to draw without a viewport or without row animations; returning before
                // PushClip keeps the push and pop balanced.
                if (scroll_presenter == null || _row_animation_map.Count == 0)
                    return;
                // The clip is the scroll content area mapped into adorner coordinates, so cells of
                // partly scrolled rows cannot paint over headers or scrollbars.
                var clip_rect = new Rect(scroll_presenter.TranslatePoint(new Point(0, 0), this), scroll_presenter.RenderSize);

                drawingContext.PushClip(new RectangleGeometry(clip_rect));
                foreach (var kvp in _row_animation_map)
                {
                    var row_vms = kvp.Key;
                    var cell_animations = kvp.Value;
                    var row_view = _rows_presenter.ItemContainerGenerator.ContainerFromItem(row_vms) as FrameworkElement;
                    // Rows with no generated container (virtualized away) or that are not visible
                    // are skipped; their map entries remain and are drawn again once the container
                    // exists and is shown.
                    if (row_view is null || !row_view.IsVisible)
                        continue;
                    animate_row(drawingContext, row_vms, cell_animations, row_view);
                }
                drawingContext.Pop();
            }

            /// <summary>
            /// Works out the row's height and top edge in adorner coordinates, then hands its
            /// column-keyed animations to apply_animations.
            /// </summary>
            protected void animate_row(DrawingContext drawing_context, object row_vm, IDictionary<object, IEnumerable<CellAnimation>> cell_animations, FrameworkElement row_view)
            {
                // get the height of the row the animations belong to
                var height = 0d;
                // Group rows hold a header plus their content, so only the first row definition of
                // the first Grid inside the container gives the height; a group container without
                // such a Grid is not drawn.
                if (row_vm is CollectionViewGroup)
                {
                    Grid grid;
                    if (!row_view.try_find_descendent_of_type(out grid) || grid.RowDefinitions.Count == 0)
                        return;
                    height = grid.RowDefinitions[0].ActualHeight;
                }
                else
                {
                    height = row_view.ActualHeight;
                }

                // calculate where the row is in the grid
                var row_pt = row_view.TranslatePoint(new Point(0, 0), this);
                // Only the top edge is tested: a row whose top is at -5 is skipped whole even if
                // most of it shows, while rows running past the bottom are left to the clip.
                if (row_pt.Y < 0) // row is above the viewport
                    return;

                apply_animations(drawing_context, row_pt.Y, height, cell_animations);
            }
            protected void apply_animations(DrawingContext drawing_context, double row_top, double row_height, IDictionary<object, IEnumerable<CellAnimation>> cell_animations)
            {
                _apply_animations(drawing_context, row_top, row_height, cell_animations, _column_layout);
            }
            /// <summary>
            /// Cells span the full row height and take left and width from the column layout.
            /// Example: a column at left 120 with width 80, on a row at top 40 and height 22, gets
            /// its animations in the rectangle from (120,40) to (200,62).
            /// </summary>
            private static void _apply_animations(DrawingContext drawing_context, double row_top, double row_height, IDictionary<object, IEnumerable<CellAnimation>> cell_animations, IDictionary<TColKey, DIYGrid.ColumnGeometry> column_layout)
            {
                foreach (var kvp in cell_animations)
                {
                    DIYGrid.ColumnGeometry g;
                    // Columns absent from the layout are skipped; the cast throws if an
                    // animation's column value is not a TColKey.
                    if (!column_layout.TryGetValue((TColKey)kvp.Key, out g))
                        continue;
                    foreach (var animation in kvp.Value)
                        Render.draw_animation(drawing_context, animation, new Point(g.left, row_top), g.width, row_height);
                }
            }

            // manages the update of animations attached to the grid overall (PropertyChanged isn't notified for attached properties)
            private void _grid_RowAnimationChanged(object sender, RowAnimationChangedEventArgs e)
            {
                // Clearing a row that already had nothing is ignored without a repaint, and
                // clearing a row that had animations drops its entry. Any non-empty list replaces
                // the row's whole entry, regrouped by each animation's column, so animations are
                // never merged across assignments.
                if (e.NewValue.IsNullOrEmpty())
                {
                    if (e.OldValue.IsNullOrEmpty())
                        return;
                    _row_animation_map.Remove(e.Row);
                }
                else
                {
                    _row_animation_map[e.Row] = e.NewValue.Map<object, CellAnimation>(a => a.column);
                }

                InvalidateVisual();
            }

            /// <summary>
            /// Scrollbars showing, hiding or resizing change the viewport, so each of those changes
            /// triggers a repaint.
            /// </summary>
            private IDisposable _get_scrollbar_hook(ScrollBar sb)
            {
                return Disposable.Create(new[]
                {
                    sb.ObserveProperty(UIElement.VisibilityProperty, (s, e) => InvalidateVisual()),
                    sb.ObserveProperty(FrameworkElement.ActualWidthProperty, (s, e) => InvalidateVisual()),
                    sb.ObserveProperty(FrameworkElement.ActualHeightProperty, (s, e) => InvalidateVisual())
                });
            }
            /// <summary>
            /// Disposes every hook, then clears the column hooks so a second Dispose does not
            /// dispose them again.
            /// </summary>
            private void _dispose_hooks()
            {
                _grid_hooks.dispose();
                foreach (var h in _column_hooks.Values)
                    h.Dispose();
                _column_hooks.Clear();
            }
            private void _rows_presenter_ItemsChanged(object sender, ItemsChangedEventArgs e)
            {
                InvalidateVisual();
            }
            private void _rows_presenter_StatusChanged(object sender, EventArgs e)
            {
                InvalidateVisual();
            }
            private void _scroll_viewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
            {
                InvalidateVisual();
            }

            private readonly DIYGridRowsPresenter _rows_presenter;
            private readonly DIYGrid _grid;
            private ScrollViewer _scroll_viewer;
            private ScrollContentPresenter _scroll_presenter_backing;
            private IList<IDisposable> _grid_hooks = new List<IDisposable>();
            private IDictionary<DataGridColumn, IDisposable> _column_hooks = new Dictionary<DataGridColumn, IDisposable>();
            private IDictionary<object, IDictionary<object, IEnumerable<CellAnimation>>> _row_animation_map = new Dictionary<object, IDictionary<object, IEnumerable<CellAnimation>>>();
            private IDictionary<TColKey, DIYGrid.ColumnGeometry> _column_layout = new Dictionary<TColKey, DIYGrid.ColumnGeometry>();
        }

        /// <summary>
        /// Adorns a DataGrid's ScrollContentPresenter and places animations using the real
        /// DataGridCell visuals, matched to animation columns through DataGridEx.GetCellKey.
        /// </summary>
        private class GridAnimationAdorner : Adorner, IDisposable
        {
            /// <summary>
            /// The change handler is registered before _init, so map updates are tracked even when
            /// _init stops early because a template part is missing.
            /// </summary>
            public GridAnimationAdorner(DataGrid grid, ScrollContentPresenter presenter)
                : base(presenter)
            {
                _grid = grid;
                _presenter = presenter;
                
                GridAnimation.AddRowAnimationChangedHandler(_grid, _grid_RowAnimationChanged);

                _init();
            }

            /// <summary>
            /// Undoes the hooks from _init and the change handler, then detaches the adorner.
            /// </summary>
            public void Dispose()
            {
                _dispose_hooks();
                GridAnimation.RemoveRowAnimationChangedHandler(_grid, _grid_RowAnimationChanged);
                this.detach();
            }
            protected override void OnRender(DrawingContext drawingContext)
            {
                // The bottom edge of the column headers in adorner coordinates, used as the upper
                // cut-off for rows.
                var sv_bounds = _col_header_presenter.TranslatePoint(new Point(0, _col_header_presenter.ActualHeight), this);

                foreach (var kvp in _row_animation_map)
                {
                    var row_vms = kvp.Key;
                    var cell_animations = kvp.Value;
                    var row_view = _grid.ItemContainerGenerator.ContainerFromItem(row_vms) as DataGridRow;
                    if (row_view is null)
                        continue;

                    // Uses the row's vertical midpoint. With headers 24 high at the top, a 20-high
                    // row whose top is at 10 has its midpoint at 20 ≤ 24 and is skipped; at top 16
                    // the midpoint is 26 and it is drawn. No clip is pushed here, unlike the DIY
                    // adorner.
                    var row_pt_offset = row_view.TranslatePoint(new Point(0, row_view.ActualHeight * 0.5), this);
                    if (row_pt_offset.Y <= sv_bounds.Y)
                        continue;

                    var cells = row_view.descendants_of_type<DataGridCell>();
                    // Rebuilt for each row. Columns whose cell key is null are left out, and the
                    // keys must be distinct, since ToDictionary is used. Every keyed column must
                    // have a DataGridCell in this row, since First is used.
                    var cell_views = _grid.Columns.Select(c => Tuple.Create(c, DataGridEx.GetCellKey(c))).Where(t => t.Item2 != null).ToDictionary(t => t.Item2, t => cells.First(c => c.Column.Equals(t.Item1)));
                    foreach (var ca in cell_animations)
                    {
                        // Each animated column must be one of those cell keys; the cell's own
                        // top-left, width and height bound the drawing.
                        var cell_view = cell_views[ca.Key];
                        var pt = cell_view.TranslatePoint(new Point(0, 0), this);
                        foreach (var a in ca.Value)
                            Render.draw_animation(drawingContext, a, pt, cell_view.ActualWidth, cell_view.ActualHeight);
                    }
                }
            }

            // manages the update of animations attached to the grid overall (PropertyChanged isn't notified for attached properties)
            private void _grid_RowAnimationChanged(object sender, RowAnimationChangedEventArgs e)
            {
                // Same map upkeep as the DIY adorner: ignore empty-to-empty, remove on clear,
                // otherwise replace the row's entry.
                if (e.NewValue.IsNullOrEmpty())
                {
                    if (e.OldValue.IsNullOrEmpty())
                        return;
                    _row_animation_map.Remove(e.Row);
                }
                else
                {
                    _row_animation_map[e.Row] = e.NewValue.Map<object, CellAnimation>(a => a.column);
                }

                InvalidateVisual();
            }

            private void _init()
            {
                // Prefers the template part named DG_ScrollViewer and falls back to the first
                // ScrollViewer found among the grid's visual children.
                _scroll_viewer = _grid.visual_children_where(fe => fe.Name == "DG_ScrollViewer").Cast<ScrollViewer>().FirstOrDefault()
                    ?? _grid.visual_children_where(fe => fe is ScrollViewer).Cast<ScrollViewer>().FirstOrDefault();
                _col_header_presenter = _grid.visual_children_where(fe => fe is DataGridColumnHeadersPresenter).Cast<DataGridColumnHeadersPresenter>().FirstOrDefault();
                _h_scroll = _grid.visual_children_where(fe => fe is ScrollBar).Cast<ScrollBar>().Where(s => s.Orientation == System.Windows.Controls.Orientation.Horizontal).FirstOrDefault();
                _v_scroll = _grid.visual_children_where(fe => fe is ScrollBar).Cast<ScrollBar>().Where(s => s.Orientation == System.Windows.Controls.Orientation.Vertical).FirstOrDefault();

                // If any of the four parts is missing, nothing is hooked and attach is never
                // reached, so the adorner only follows the row event.
                if (_scroll_viewer == null || _col_header_presenter == null || _h_scroll == null || _v_scroll == null)
                    return;

                _grid_hooks.Add(_get_scrollbar_hook(_h_scroll));
                _grid_hooks.Add(_get_scrollbar_hook(_v_scroll));
                _grid_hooks.Add(_grid.ObserveProperty(FrameworkElement.ActualHeightProperty, (s, e) => InvalidateVisual()));
                // Only columns present at this point get width and visibility hooks; columns added
                // later trigger no repaint of their own.
                foreach (var col in _grid.Columns)
                    _column_hooks.Add(col, _get_col_hook(col));
                _scroll_viewer.ScrollChanged += _scroll_viewer_ScrollChanged;
                _grid.ItemContainerGenerator.ItemsChanged += _grid_ItemsChanged;
                _grid.ItemContainerGenerator.StatusChanged += _grid_StatusChanged;
                _grid_hooks.Add(Disposable.Create(() =>
                {
                    _scroll_viewer.ScrollChanged -= _scroll_viewer_ScrollChanged;
                    _grid.ItemContainerGenerator.ItemsChanged -= _grid_ItemsChanged;
                    _grid.ItemContainerGenerator.StatusChanged -= _grid_StatusChanged;
                }));

                // Attaching comes last, once every hook is in place.
                this.attach();
            }

            private IDisposable _get_col_hook(DataGridColumn col)
            {
                return Disposable.Create(new[]
                {
                    col.ObserveProperty(DataGridColumn.WidthProperty, (s, e) => InvalidateVisual()),
                    col.ObserveProperty(DataGridColumn.VisibilityProperty, (s, e) => InvalidateVisual())
                });
            }
            private IDisposable _get_scrollbar_hook(ScrollBar sb)
            {
                return Disposable.Create(new[]
                {
                    sb.ObserveProperty(UIElement.VisibilityProperty, (s, e) => InvalidateVisual()),
                    sb.ObserveProperty(FrameworkElement.ActualWidthProperty, (s, e) => InvalidateVisual()),
                    sb.ObserveProperty(FrameworkElement.ActualHeightProperty, (s, e) => InvalidateVisual())
                });
            }
            private void _dispose_hooks()
            {
                _grid_hooks.dispose();
                foreach (var h in _column_hooks.Values)
                    h.Dispose();
                _column_hooks.Clear();
            }
            private void _grid_ItemsChanged(object sender, ItemsChangedEventArgs e)
            {
                InvalidateVisual();
            }
            private void _grid_StatusChanged(object sender, EventArgs e)
            {
                InvalidateVisual();
            }
            private void _scroll_viewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
            {
                InvalidateVisual();
            }

            private readonly ScrollContentPresenter _presenter;
            private readonly DataGrid _grid;
            private ScrollViewer _scroll_viewer;
            private ScrollBar _h_scroll;
            private ScrollBar _v_scroll;
            private DataGridColumnHeadersPresenter _col_header_presenter;
            private IList<IDisposable> _grid_hooks = new List<IDisposable>();
            private IDictionary<DataGridColumn, IDisposable> _column_hooks = new Dictionary<DataGridColumn, IDisposable>();
            private IDictionary<object, IDictionary<object, IEnumerable<CellAnimation>>> _row_animation_map = new Dictionary<object, IDictionary<object, IEnumerable<CellAnimation>>>();
        }

        /// <summary>
        /// Turns one animation into drawing commands inside a cell rectangle given by its top-left
        /// corner, width and height; a type not listed here draws nothing.
        /// </summary>
        private static class Render
        {
            public static void draw_animation(DrawingContext dc, CellAnimation animation, Point cell_tl, double width, double row_height)
            {
                switch(animation.type)
                {
                    case CellAnimation.Type.Background:
                        // Fills the cell with the brush and strokes its edge with a 1-pixel pen of
                        // the same brush.
                        dc.DrawRectangle(animation.brush, new Pen(animation.brush, 1), new Rect(cell_tl, new Point(cell_tl.X + width, cell_tl.Y + row_height)));
                        break;
                    // Outlines the four sides clockwise from the top-left corner without filling.
                    case CellAnimation.Type.Border:
                        var pen = new Pen(animation.brush, 1);
                        var pt_right = new Point(cell_tl.X + width, cell_tl.Y);
                        var pt_br = new Point(cell_tl.X + width, cell_tl.Y + row_height);
                        var pt_bl = new Point(cell_tl.X, cell_tl.Y + row_height);
                        dc.DrawLine(pen, cell_tl, pt_right);
                        dc.DrawLine(pen, pt_right, pt_br);
                        dc.DrawLine(pen, pt_br, pt_bl);
                        dc.DrawLine(pen, pt_bl, cell_tl);
                        break;
                    case CellAnimation.Type.UpArrow:
                        // Arrows are anchored at the cell's left edge, centred vertically, and
                        // ignore the width.
                        dc.DrawGeometry(animation.brush, new Pen(animation.brush, 1), _get_arrow_up(new Point(cell_tl.X, cell_tl.Y + row_height * 0.5)));
                        break;
                    case CellAnimation.Type.DownArrow:
                        dc.DrawGeometry(animation.brush, new Pen(animation.brush, 1), _get_arrow_down(new Point(cell_tl.X, cell_tl.Y + row_height * 0.5)));
                        break;
                }
            }

            /// <summary>
            /// An open, unfilled chevron 6 wide and 3 high, so only the pen shows; from (10,20) it
            /// runs to (13,17) and back down to (16,20).
            /// </summary>
            private static PathGeometry _get_arrow_up(Point start_point)
            {
                var figure = new PathFigure
                {
                    StartPoint = start_point,
                    IsFilled = false,
                    IsClosed = false
                };
                figure.Segments.Add(new LineSegment
                {
                    Point = new Point(start_point.X + 3, start_point.Y - 3)
                });
                figure.Segments.Add(new LineSegment
                {
                    Point = new Point(start_point.X + 6, start_point.Y)
                });
                return new PathGeometry(new[] { figure });
            }
            /// <summary>
            /// The mirror of the up arrow: from (10,20) it runs to (13,23) and back up to (16,20).
            /// </summary>
            private static PathGeometry _get_arrow_down(Point start_point)
            {
                var figure = new PathFigure
                {
                    StartPoint = start_point,
                    IsFilled = false,
                    IsClosed = false
                };
                figure.Segments.Add(new LineSegment
                {
                    Point = new Point(start_point.X + 3, start_point.Y + 3)
                });
                figure.Segments.Add(new LineSegment
                {
                    Point = new Point(start_point.X + 6, start_point.Y)
                });
                return new PathGeometry(new[] { figure });
            }
        }
    }

    /// <summary>
    /// Signature of handlers for RowAnimationChangedEvent.
    /// </summary>
    internal delegate void RowAnimationChangedEventHandler(object sender, RowAnimationChangedEventArgs e);

    /// <summary>
    /// Row is the DataContext of the element whose RowAnimation changed, used as the adorners' map
    /// key; either list may be null.
    /// </summary>
    internal class RowAnimationChangedEventArgs : RoutedEventArgs
    {
        public readonly object Row;
        public readonly IList<CellAnimation> OldValue;
        public readonly IList<CellAnimation> NewValue;
        public RowAnimationChangedEventArgs(RoutedEvent routedEvent, object source, object row, IList<CellAnimation> oldValue, IList<CellAnimation> newValue)
            : base(routedEvent, source)
        {
            Row = row;
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
