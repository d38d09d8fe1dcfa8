using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace pelvario.ui.controls
{
    /// <summary>
    /// Draws a vertical line through the cells at the right edge of every column that carries a
    /// pen (attached VerticalGridLine), following scrolling and column widths.
    /// </summary>
    internal class GridLineAdorner : DataGridExVerticalLineAdorner
    {
        public static readonly DependencyProperty VerticalGridLineProperty =
            DependencyProperty.RegisterAttached("VerticalGridLine", typeof(Pen), typeof(GridLineAdorner));

        public static Pen GetVerticalGridLine(DependencyObject d) => d.GetValue(VerticalGridLineProperty) as Pen;

        public static void SetVerticalGridLine(DependencyObject d, Pen value) => d.SetValue(VerticalGridLineProperty, value);

        public GridLineAdorner(DataGridEx grid) : base(grid) { }

        protected override IEnumerable<IDisposable> get_col_hooks(DataGridColumn col) =>
            base.get_col_hooks(col).Append(col.ObserveProperty(VerticalGridLineProperty, (s, e) => InvalidateVisual()));

        protected override void OnRender(DrawingContext dc)
        {
            if (_col_header_presenter == null)
                return;
            var top = _grid.super_header_height + _col_header_presenter.ActualHeight;
            var x = _grid.HeadersVisibility == DataGridHeadersVisibility.All || _grid.HeadersVisibility == DataGridHeadersVisibility.Row
                        ? (double.IsNaN(_grid.RowHeaderActualWidth) ? 0d : _grid.RowHeaderActualWidth) : 0d;
            foreach (var col in _grid.Columns.Where(c => c.Visibility == Visibility.Visible))
            {
                x += col.ActualWidth;
                var pen = GetVerticalGridLine(col);
                if (pen != null)
                    dc.DrawLine(pen, new Point(x, top), new Point(x, _grid.ActualHeight));
            }
            // Horizontal scrolling moves this transform (see the base class).
            if (!(RenderTransform is TranslateTransform))
                RenderTransform = new TranslateTransform();
        }
    }

    /// <summary>
    /// Adds up the numbers bound to it (a super header's width is the sum of its columns' widths).
    /// </summary>
    internal class SumConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) =>
            values.OfType<double>().Where(v => !double.IsNaN(v)).Sum();

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
