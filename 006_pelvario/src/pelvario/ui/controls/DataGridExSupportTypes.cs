/*
 * Draws vertical border lines over a DataGridEx as an adorner, placing each line from the summed
 * widths of visible columns and the row header, and moving the lines with horizontal scrolling
 * through a translate transform. Property observers on the scrollbars, the grid and each column
 * only invalidate the visual, so OnRender recomputes every position. Column-collection changes
 * also rebuild the per-column observers. All subscriptions are kept as disposables so Dispose can
 * release them. A string-keyed row dictionary and a popup control with its own default style key
 * are defined alongside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using briribex.collections;
using pelvario.ui.shell;

namespace pelvario.ui.controls
{
	internal class DataGridExVerticalLineAdorner : Adorner, IDisposable
	{
		protected readonly DataGridEx _grid;
		private readonly IList<IDisposable> _grid_hooks = new List<IDisposable>();
		private readonly IDictionary<DataGridColumn, IList<IDisposable>> _column_hooks = new Dictionary<DataGridColumn, IList<IDisposable>>();

		public DataGridExVerticalLineAdorner(DataGridEx grid) : base(grid)
		{
			_grid = grid;

			// Each template part is the first matching visual child of the grid; the scrollbars
			// are told apart by orientation.
			_scroll_viewer = _grid
				.visual_children_where(fe => fe is ScrollViewer)
				.Cast<ScrollViewer>()
				.FirstOrDefault();
			_col_header_presenter = _grid
				.visual_children_where(fe => fe is DataGridColumnHeadersPresenter)
				.Cast<DataGridColumnHeadersPresenter>()
				.FirstOrDefault();
			_h_scroll = _grid
				.visual_children_where(fe => fe is ScrollBar)
				.Cast<ScrollBar>()
				.Where(s => s.Orientation == Orientation.Horizontal)
				.FirstOrDefault();
			_v_scroll = _grid
				.visual_children_where(fe => fe is ScrollBar)
				.Cast<ScrollBar>()
				.Where(s => s.Orientation == Orientation.Vertical)
				.FirstOrDefault();

			// With any part missing, no hooks are registered and OnRender returns on the same
			// check, so the adorner stays blank.
			if(_scroll_viewer == null || _col_header_presenter == null || _h_scroll == null || _v_scroll == null)
				return;

			_grid_hooks.AddRange(get_scrollbar_hooks(_h_scroll));
			_grid_hooks.AddRange(get_scrollbar_hooks(_v_scroll));
			_grid_hooks.Add(_grid.ObserveProperty(FrameworkElement.ActualHeightProperty, (s, e) => this.InvalidateVisual()));
			_grid_hooks.AddRange(get_other_hooks());

			// Columns present now get observers here; later ones arrive through
			// _columns_CollectionChanged, which finds them again by column key.
			foreach(var col in _grid.Columns)
				_column_hooks.Add(col, get_col_hooks(col).ToList());

			_grid_hooks.Add(_grid.Columns.Subscribe(_columns_CollectionChanged));

			_scroll_viewer.ScrollChanged += _scroll_viewer_ScrollChanged;
			// The event is wrapped in a disposable that unsubscribes, so _dispose_hooks removes it
			// together with the other hooks.
			_grid_hooks.Add(Disposable.Create(() => _scroll_viewer.ScrollChanged -= _scroll_viewer_ScrollChanged));
		}

		public void Dispose()
		{
			_dispose_hooks();
		}

		/// <summary>
		/// Virtual so subclasses can observe more column properties; any change that moves or
		/// restyles a border line triggers a redraw.
		/// </summary>
		protected virtual IEnumerable<IDisposable> get_col_hooks(DataGridColumn col)
		{
			yield return col.ObserveProperty(DataGridColumn.WidthProperty, (s, e) => this.InvalidateVisual());
			yield return col.ObserveProperty(DataGridColumn.VisibilityProperty, (s, e) => this.InvalidateVisual());
			yield return col.ObserveProperty(DataGridEx.LeftBorderProperty, (s, e) => this.InvalidateVisual());
			yield return col.ObserveProperty(DataGridEx.RightBorderProperty, (s, e) => this.InvalidateVisual());
		}

		protected virtual IEnumerable<IDisposable> get_scrollbar_hooks(ScrollBar sb)
		{
			yield return sb.ObserveProperty(ScrollBar.VisibilityProperty, (s, e) => this.InvalidateVisual());
			yield return sb.ObserveProperty(ScrollBar.ActualWidthProperty, (s, e) => this.InvalidateVisual());
			yield return sb.ObserveProperty(ScrollBar.ActualHeightProperty, (s, e) => this.InvalidateVisual());
		}

		protected virtual IEnumerable<IDisposable> get_other_hooks()
		{
			return Enumerable.Empty<IDisposable>();
		}

		/// <summary>
		/// Header and cells: the line runs from the top down to the top of the horizontal
		/// scrollbar. Header only: it stops at the bottom of the super header plus the column
		/// headers. Cells only: it starts there and runs to the grid's full height. Neither:
		/// nothing is drawn.
		/// </summary>
		protected virtual void draw_vertical_line(DrawingContext dc, double x, DataGridExVerticalLine line)
		{
			if(line.through_colum_header)
			{
				if(line.through_cells)
				{
					dc.DrawLine(
						line.pen.Value
					,	new System.Windows.Point(x, 0d)
					,	new System.Windows.Point(x, _grid.ActualHeight - _h_scroll.ActualHeight));
				}
				else
				{
					dc.DrawLine(
						line.pen.Value
					,	new System.Windows.Point(x, 0d)
					,	new System.Windows.Point(x, _grid.super_header_height + _col_header_presenter.ActualHeight));
				}
				return;
			}

			if(line.through_cells)
			{
				dc.DrawLine(
					line.pen.Value
				,	new System.Windows.Point(x, _grid.super_header_height + _col_header_presenter.ActualHeight)
				,	new System.Windows.Point(x, _grid.ActualHeight));
			}
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			if(_scroll_viewer == null || _col_header_presenter == null || _h_scroll == null || _v_scroll == null)
				return;

			// Lines are drawn only for unfrozen columns, so x starts past the visible frozen ones;
			// hidden frozen columns add no width.
			double x = _grid
				.Columns
				.Take(_grid.FrozenColumnCount)
				.Where(c => c.Visibility == Visibility.Visible)
				.Select(c => c.ActualWidth)
				.Sum();

			var headers_vis = _grid.HeadersVisibility;
			if(headers_vis == DataGridHeadersVisibility.All || headers_vis == DataGridHeadersVisibility.Row)
			{
				// The row header width is added only when it is a number. For example, frozen
				// widths 80 and 40 plus a 30 header give x = 150.
				double w = _grid.RowHeaderActualWidth;
				if(!double.IsNaN(w))
					x += w;
			}

			// Continuing the example, a 100-wide column gets its left line at 150 and its right
			// line at 250.
			foreach(var col in _grid.Columns.Skip(_grid.FrozenColumnCount).Where(c => c.Visibility == Visibility.Visible))
			{
				var v = DataGridEx.GetLeftBorder(col);
				if(v != null)
					draw_vertical_line(drawingContext, x, v);
				x += col.ActualWidth;
				v = DataGridEx.GetRightBorder(col);
				if(v != null)
					draw_vertical_line(drawingContext, x, v);
			}

			// The transform is installed once, seeded from the offset gathered by scroll events,
			// and then adjusted in place.
			if(!(this.RenderTransform is TranslateTransform))
				this.RenderTransform = new TranslateTransform(_horizontal_offset, 0d);
		}

		private void _dispose_hooks()
		{
			_grid_hooks.dispose();

			foreach(var v in _column_hooks.Values)
				v.dispose();

			_column_hooks.Clear();
		}

		/// <summary>
		/// Reset disposes every observer and rebuilds the map from the current columns. Remove
		/// ignores columns that have no entry.
		/// </summary>
		private void _columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only Add, Remove and Reset change the hooks. Other actions just redraw.
			switch(e.Action)
			{
				case NotifyCollectionChangedAction.Add:
				{
					foreach(DataGridColumn col in e.NewItems)
						_column_hooks.Add(col, get_col_hooks(col).ToList());
					break;
				}
				case NotifyCollectionChangedAction.Reset:
				{
					foreach(var v in _column_hooks.Values)
						v.dispose();
					_column_hooks.Clear();
					foreach(var col in _grid.Columns)
						_column_hooks.Add(col, get_col_hooks(col).ToList());
					break;
				}
				case NotifyCollectionChangedAction.Remove:
				{
					foreach(DataGridColumn col in e.OldItems)
					{
						if(_column_hooks.TryGetValue(col, out var v))
						{
							v.dispose();
							_column_hooks.Remove(col);
						}
					}
					break;
				}
			}
			this.InvalidateVisual();
		}

		private void _scroll_viewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			// Only the viewer's own scroll counts, not scroll events that bubble up from nested
			// viewers.
			if(e.OriginalSource == sender)
			{
				var trans = this.RenderTransform as TranslateTransform;
				if(trans != null)
				{
					// Scrolling right by 20 lowers X by 20, so the lines stay over their columns.
					trans.X -= e.HorizontalChange;
				}
				else
				{
					trans = new TranslateTransform(-e.HorizontalChange, 0d);
				}
				// When no transform is installed yet, only this stored offset carries the change;
				// OnRender applies it later.
				_horizontal_offset = trans.X;
			}
		}

		protected ScrollViewer _scroll_viewer;
		protected ScrollBar _h_scroll;
		protected ScrollBar _v_scroll;
		protected DataGridColumnHeadersPresenter _col_header_presenter;
		/// <summary>
		/// Running horizontal translation; it seeds the transform that OnRender creates.
		/// </summary>
		private double _horizontal_offset;
	}

	/// <summary>
	/// Cells are keyed by a string column key.
	/// </summary>
	public class DataGridRow<TRowKey, TColKey, TCell> : Dictionary<string, TCell>, IDataGridRow<TRowKey, TColKey, TCell>
		where TCell : DataGridCellBase<TRowKey, TColKey>
	{
		public object get_cell(string key)
		{
			// A missing key yields null rather than an exception.
			if(this.TryGetValue(key, out var value))
				return value;
			return null;
		}
		public object get_cell(int index)
		{
			// The index follows the dictionary's enumeration order, and an out-of-range index
			// throws.
			return this.Values.ElementAt(index);
		}
	}

	/// <summary>
	/// Fixes the cell type to the plain cell base.
	/// </summary>
	public class DataGridRow<TRowKey, TColKey> : DataGridRow<TRowKey, TColKey, DataGridCellBase<TRowKey, TColKey>>, IDataGridRow<TRowKey, TColKey>
	{
	}

	public class DataGridColumnFilterPopupControl : PopupControl
	{
		static DataGridColumnFilterPopupControl()
		{
			// Makes WPF look up the theme style keyed to this type instead of the base control's.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGridColumnFilterPopupControl), new FrameworkPropertyMetadata(typeof(DataGridColumnFilterPopupControl)));
		}
	}
}
