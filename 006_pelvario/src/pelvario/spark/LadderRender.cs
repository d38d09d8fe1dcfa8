/*
 * Builds the ladder's price rows and draws each ladder column into a WPF DrawingVisual. It also
 * defines the view that hosts the ladder, with zoom, scroll syncing and column headers. gen_prices
 * fixes the row-to-price layout first, with the middle price in the middle row. The render_
 * methods then take that array and place each data item on a row. They do this by adding tick
 * differences to a running row index, starting from a known row. Every RenderOpen call replaces
 * what the visual held before, so even an early return leaves that column empty. Clipping keeps
 * text inside the column's width and the height of its rows.
 */
using briribex;
using briribex.api;
using briribex.collections;
using briribex.utils;
using pelvario.co2;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.converters;
using pelvario.ui.extensions;
using pelvario.ui.utility.text;
using pelvario.utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using System.Windows.Threading;
using static System.Math;

namespace pelvario.spark
{
    internal static class LadderRender
    {
        /// <summary>
        /// Only the top and bottom (6 each) count toward row height; the horizontal sides are not
        /// used in this file.
        /// </summary>
        public static readonly Thickness row_padding = new Thickness(6);

        /// <summary>
        /// A row must fit both the tallest visible column font and an order badge, so the larger of
        /// the two heights wins.
        /// </summary>
        public static double measure_row_height(LadderSettings settings)
        {
            // For example, a largest font of 14 gives 14 + 6 + 6 = 26, unless the badge height
            // plus its top and bottom margins is bigger. With no visible columns the font term
            // falls back to 0.
            return Max(
                settings.visible_columns().Max(c => c.font_size, 0d) + row_padding.Top + row_padding.Bottom,
                BadgeRender.measure_height(
                    settings.badge_style,
                    Badge.DefaultBorderThickness,
                    Badge.DefaultPadding,
                    settings.orders_column.font_size) + Badge.DefaultMargin.Top + Badge.DefaultMargin.Bottom);
        }

        /// <summary>
        /// Array.BinarySearch needs the comparer to match the array's layout, where lower indices
        /// hold tickup results. A hit returns the row; a miss returns the bitwise complement of the
        /// insertion point, which is negative.
        /// </summary>
        public static int index_of(double[] prices, double price, IComparer<double> comparer)
        {
            return Array.BinarySearch(prices, price, comparer);
        }

        /// <summary>
        /// With the Integer display format, format_text strips both separators, so "123.25" renders
        /// as "12325".
        /// </summary>
        private const string tick_separator_period = ".";
        private const string tick_separator_dash = "-";

        /// <summary>
        /// Returns a glyph run centred horizontally in the column width and vertically in its row.
        /// The row index is turned into a y offset of row * row_height, so callers pass the row
        /// rather than pixels.
        /// </summary>
        public static GlyphRun format_text(
            string text,
            int row,
            double row_height,
            LadderColumnSettings settings,
            GlyphContext glyph_context,
            LadderSettings.PriceDisplayFormat price_display_format = LadderSettings.PriceDisplayFormat.Default)
        {
            if (price_display_format == LadderSettings.PriceDisplayFormat.Integer)
                text = text.Replace(tick_separator_period, string.Empty).Replace(tick_separator_dash, string.Empty);

            return glyph_context.get_glyph_run(
                text,
                settings.font_size,
                settings.width,
                row_height,
                HorizontalAlignment.Center, 0d,
                VerticalAlignment.Center, row * row_height,
                true,
                false);
        }

        /// <summary>
        /// The row count must be odd so that the middle price sits exactly on the centre row. Rows
        /// above the centre step with tickup and rows below step with tickdown, one tick per row.
        /// </summary>
        public static double[] gen_prices(double mid, int row_count, ContractSpecificationImmutable spec)
        {
            briribex.Log.assert(row_count % 2 == 1);

            var prices     = new double[row_count];
            // For row_count 5, half_range and mid_index are both 2. Then prices[2] is mid,
            // prices[1] and prices[0] are one and two tickup steps from it, and prices[3] and
            // prices[4] are one and two tickdown steps.
            var half_range = row_count / 2;

            var mid_index  = row_count / 2;

            prices[mid_index] = mid;

            var dn = mid;
            var up = mid;
            // Each pass extends both sides from the previous value, so the outermost rows are
            // half_range ticks from the middle.
            for (var i = 1; i <= half_range; i++)
            {
                dn = TickUtils.tickup(spec, dn);
                up = TickUtils.tickdown(spec, up);

                prices[mid_index - i] = dn;
                prices[mid_index + i] = up;
            }

            return prices;
        }

        /// <summary>
        /// Formats each price relative to reference_price, optionally in tick terms. It uses the
        /// default display format, so separators are never stripped here.
        /// </summary>
        public static GlyphRun[] format_prices(double[] prices, double reference_price, bool format_in_tick_terms, double row_height, LadderColumnSettings settings,
            GlyphContext glyph_context, ContractSpecificationImmutable spec)
        {
            GlyphRun[] result = new GlyphRun[prices.Length];

            // Each iteration writes only its own slot, so the result array needs no locking.
            // get_glyph_run is still called from several threads at once.
            Parallel.For(0, prices.Length, i =>
                result[i] = format_text(TickUtils.format(spec, prices[i], reference_price, format_in_tick_terms), i, row_height, settings, glyph_context)
            );

            return result;
        }

        /// <summary>
        /// Formats absolute prices and forwards price_display_format, so the Integer format applies
        /// to this overload only.
        /// </summary>
        public static GlyphRun[] format_prices(double[] prices, double row_height, LadderColumnSettings settings,
           GlyphContext glyph_context, ContractSpecificationImmutable spec, LadderSettings.PriceDisplayFormat price_display_format)
        {
            GlyphRun[] result = new GlyphRun[prices.Length];

            Parallel.For(0, prices.Length, i =>
                result[i] = format_text(TickUtils.format(spec, prices[i]), i, row_height, settings, glyph_context, price_display_format)
            );

            return result;
        }

        /// <summary>
        /// One "-" placeholder per row, formatted in parallel the same way as real prices.
        /// </summary>
        private static GlyphRun[] _format_empty_prices(int row_count, double row_height, LadderColumnSettings settings, GlyphContext glyph_context)
        {
            GlyphRun[] result = new GlyphRun[row_count];
            Parallel.For(0, row_count, i =>
                result[i] = format_text("-", i, row_height, settings, glyph_context)
            );
            return result;
        }

        /// <summary>
        /// Replaces the column's prices with placeholder dashes, keeping the same row positions and
        /// clip.
        /// </summary>
        public static void clear_prices(DrawingVisual price, int row_count, double row_height, LadderColumnSettings settings, GlyphContext glyph_context)
        {
            var fg = settings.foreground.rgb_brush();
            var text = _format_empty_prices(row_count, row_height, settings, glyph_context);

            // The usings nest so the clip is popped before the drawing context closes. Closing the
            // context first would leave the Pop call unmatched.
            using (var dc = price.RenderOpen())
            using (_draw_with_clip(dc, settings, row_height, row_count))
            {
                for (int i = 0; i < row_count; ++i)
                {
                    dc.DrawGlyphRun(fg, text[i]);
                }
            }
        }

        /// <summary>
        /// Clips to the column width times the full height of all rows. Disposing the returned
        /// handle pops the clip, so it must be disposed while the context is still open.
        /// </summary>
        private static IDisposable _draw_with_clip(DrawingContext dc, LadderColumnSettings settings, double row_height, int row_count)
        {
            dc.PushClip(new RectangleGeometry(new Rect(0, 0, settings.width, row_height * row_count)));
            return Disposable.Create(dc.Pop);
        }

        /// <summary>
        /// Generates the rows around mid and draws them, returning the array. Callers need it to
        /// map later prices to rows.
        /// </summary>
        public static double[] render_prices(DrawingVisual price, GlyphContext glyph_context, double mid, double wrt_price, bool format_in_tick_terms, int row_count, double row_height,
            LadderColumnSettings settings, ContractSpecificationImmutable spec)
        {
            var dprices = gen_prices(mid, row_count, spec);

            render_prices(price, glyph_context, row_count, row_height, dprices, wrt_price, format_in_tick_terms, settings, spec);

            return dprices;
        }

        /// <summary>
        /// Same as the reference-price overload, but uses the display-format path instead of
        /// reference-relative formatting.
        /// </summary>
        public static double[] render_prices(DrawingVisual price, GlyphContext glyph_context, double mid, int row_count, double row_height,
            LadderColumnSettings settings, ContractSpecificationImmutable spec, LadderSettings.PriceDisplayFormat price_display_format)
        {
            var dprices = gen_prices(mid, row_count, spec);

            render_prices(price, glyph_context, row_count, row_height, dprices, settings, spec, price_display_format);

            return dprices;
        }

        /// <summary>
        /// Draws text for the first row_count entries, so dprices must hold at least row_count
        /// prices.
        /// </summary>
        public static void render_prices(DrawingVisual price, GlyphContext glyph_context, int row_count, double row_height, double[] dprices,
            double wrt_price, bool format_in_tick_terms, LadderColumnSettings settings, ContractSpecificationImmutable spec)
        {
            var fg    = settings.foreground.rgb_brush();
            var text  = format_prices(dprices, wrt_price, format_in_tick_terms, row_height, settings, glyph_context, spec);

            using (var dc = price.RenderOpen())
            using (_draw_with_clip(dc, settings, row_height, row_count))
            {
                for (int i = 0; i < row_count; ++i)
                {
                    dc.DrawGlyphRun(fg, text[i]);
                }
            }
        }

        public static void render_prices(DrawingVisual price, GlyphContext glyph_context, int row_count, double row_height, double[] dprices, LadderColumnSettings settings, ContractSpecificationImmutable spec,
            LadderSettings.PriceDisplayFormat price_display_format)
        {
            var fg    = settings.foreground.rgb_brush();
            var text  = format_prices(dprices, row_height, settings, glyph_context, spec, price_display_format);

            using (var dc = price.RenderOpen())
            using (_draw_with_clip(dc, settings, row_height, row_count))
            {
                for (int i = 0; i < row_count; ++i)
                {
                    dc.DrawGlyphRun(fg, text[i]);
                }
            }
        }

        /// <summary>
        /// Fills each column's background across every row, then draws the row separators over all
        /// columns.
        /// </summary>
        public static void render_grid(DrawingVisual dv, IEnumerable<LadderGridHost.IColumn> columns, int rowcount, double row_height, uint line_color)
        {
            Brush brush = line_color.rgb_brush();

            using (var dc = dv.RenderOpen())
            {
                foreach (var col in columns)
                {
                    var bg = col.settings.background.rgb_brush();
                    // Freezing lets WPF treat the background brush as immutable when it records it
                    // into the drawing.
                    bg.Freeze();
                    dc.DrawRectangle(bg, null, new Rect(col.x_left, 0, col.settings.width, rowcount * row_height));
                }

                // Starting at 1 skips the top edge, and stopping before rowcount skips the bottom
                // edge. Three rows of 20 give lines at y 20 and y 40.
                for (var i = 1; i < rowcount; ++i)
                {
                    var y = i * row_height;
                    // The separator width is a fixed 500 rather than the sum of column widths; it
                    // is one pixel tall.
                    dc.DrawRectangle(brush, null, new Rect(0, y, 500, 1));
                }
            }
        }

        /// <summary>
        /// Callback used by _render_cells to draw one item at a computed row.
        /// </summary>
        public delegate void RenderCell<T>(DrawingContext dc, int row, T data_item);

        /// <summary>
        /// Anchors at prices[origin_index] and walks the rungs in order. Each rung's row is the
        /// previous row plus the tick difference between the previous price and this rung's price.
        /// fmt turns a rung into its cell text.
        /// </summary>
        public static void render_sizes(DrawingVisual dv, GlyphContext glyph_context, int origin_index, double[] prices, NativePriceSize[] rungs, double row_height, ContractSpecificationImmutable spec, LadderColumnSettings settings,
            Func<NativePriceSize, string> fmt)
        {
            using (var dc = dv.RenderOpen())
            using (_draw_with_clip(dc, settings, row_height, prices.Length))
            {
                // Returning here still clears the visual, because RenderOpen has already started a
                // fresh drawing.
                if (!prices.within_range(origin_index) || rungs.is_null_or_empty())
                    return;

                var fg = settings.foreground.rgb_brush();

                var index = origin_index;
                var price = prices[index];

                for (int i = 0; i < rungs.Length; ++i)
                {
                    // The first NaN rung ends the walk; rungs after it are never drawn.
                    if (rungs[i].is_nan)
                        return;

                    var new_price = rungs[i].price;
                    // For example, from origin row 10, a first rung with tickdiff 2 lands on row
                    // 12. A next rung with tickdiff 1 from that price lands on row 13.
                    var tickdiff  = TickUtils.tickdiff_unchecked(spec, price, new_price);

                    index += tickdiff;
                    price  = new_price;

                    // The walk stops at the first rung outside the rows, even if later rungs would
                    // map back inside.
                    if (index < 0 || index >= prices.Length)
                        break;


                    var text = format_text(fmt(rungs[i]), index, row_height, settings, glyph_context);
                    dc.DrawGlyphRun(fg, text);
                }
            }
        }

        /// <summary>
        /// Generic form of the tick walk, starting at row 0 instead of an origin row and handing
        /// each item to render_cell.
        /// </summary>
        private static void _render_cells<T>(DrawingVisual dv, double row_height, IEnumerable<(double price, T tp)> data, LadderColumnSettings settings, double[] prices, ContractSpecificationImmutable spec, RenderCell<T> render_cell)
        {
            using (var dc = dv.RenderOpen())
            using (_draw_with_clip(dc, settings, row_height, prices.Length))
            {
                if (data.is_null_or_empty())
                    return;

                // The anchor is the top row, so data positions are measured from prices[0].
                var index = 0;
                var price = prices[index];
                foreach (var (new_price, tp) in data)
                {
                    // Unlike render_sizes, a NaN price is skipped and the walk continues with the
                    // next item.
                    if (double.IsNaN(new_price))
                        continue;

                    // When tickdiff yields no value, the item lands on the same row as the
                    // previous one, because the difference counts as 0.
                    var tickdiff = TickUtils.tickdiff(spec, price, new_price).GetValueOrDefault();

                    index += tickdiff;
                    price  = new_price;

                    if (index < 0 || index >= prices.Length)
                        break;

                    render_cell(dc, index, tp);
                }
            }
        }

        /// <summary>
        /// Draws the size at a row the caller gives, with no clip and no range check on index.
        /// </summary>
        internal static void render_last(DrawingVisual dv, GlyphContext glyph_context, NativePriceSize last, int index, double row_height, LadderColumnSettings settings)
        {
            using (var dc = dv.RenderOpen())
            {
                var text = format_text(last.size.ToString(), index, row_height, settings, glyph_context);
                var fg   = settings.foreground.rgb_brush();
                dc.DrawGlyphRun(fg, text);
            }
        }

        /// <summary>
        /// Same tick walk as render_sizes, but for (price, count) pairs with no NaN check. Each
        /// count is drawn as plain text.
        /// </summary>
        internal static void render_piqs(DrawingVisual dv, GlyphContext glyph_context, int origin_index, double[] prices, IEnumerable<(double price, uint piq)> pvp, double row_height, ContractSpecificationImmutable spec, LadderColumnSettings settings)
        {
            using (var dc = dv.RenderOpen())
            using (_draw_with_clip(dc, settings, row_height, prices.Length))
            {
                if (!prices.within_range(origin_index) || pvp.is_null_or_empty())
                    return;

                var fg = settings.foreground.rgb_brush();

                var index  = origin_index;
                var price  = prices[index];

                foreach (var (new_price, piq) in pvp)
                {
                    var tickdiff = TickUtils.tickdiff_unchecked(spec, price, new_price);

                    index += tickdiff;
                    price  = new_price;

                    if (index < 0 || index >= prices.Length)
                        break;

                    var text = format_text(piq.ToString(), index, row_height, settings, glyph_context);

                    dc.DrawGlyphRun(fg, text);
                }
            }
        }

        /// <summary>
        /// Spans the primary screen's full width so the break line crosses every column regardless
        /// of layout.
        /// </summary>
        public static void render_mkt_break(DrawingVisual dv, int index, double row_height, uint color)
        {
            render_single_grid_line(dv, index, row_height, color, 0d, SystemParameters.FullPrimaryScreenWidth);
        }

        /// <summary>
        /// A negative index leaves the visual empty, because the drawing is opened and closed with
        /// nothing in it.
        /// </summary>
        public static void render_single_grid_line(DrawingVisual dv, int index, double row_height, uint color, double x_left, double width)
        {
            using (var dc = dv.RenderOpen())
            {
                if (index >= 0)
                {
                    // The band is 3 pixels tall and starts one pixel above the row boundary. Index
                    // 4 with rows of 20 covers y 79 to 82.
                    dc.DrawRectangle(color.rgb_brush(), null, new Rect(x_left, index * row_height - 1, width, 3));
                }
            }
        }

        /// <summary>
        /// Shades from the top of high_index's row down to the top of low_index's row at 20%
        /// opacity. Rect rejects negative heights, so low_index must not be below high_index.
        /// </summary>
        public static void render_session_range(DrawingVisual dv, uint color, LadderColumnSettings settings, int low_index, int high_index, double[] prices, double row_height)
        {
            using (var dc = dv.RenderOpen())
            using (_draw_with_clip(dc, settings, row_height, prices.Length))
            {
                 // For high_index 3, low_index 7 and rows of 20, the rectangle starts at y 60 with
                 // height 80, covering rows 3 to 6.
                 dc.DrawRectangle(new SolidColorBrush(color.rgb_color()) {Opacity = 0.2}, null, new Rect(0, high_index * row_height, settings.width, (low_index - high_index) * row_height));
            }
        }

        /// <summary>
        /// Opening and closing a render context with no drawing calls removes the visual's previous
        /// content.
        /// </summary>
        private static void _clear_visual(DrawingVisual dv)
        {
            using (dv.RenderOpen())
            { }
        }
    }

    internal partial class LadderView : UserControl
    {
        /// <summary>
        /// Wires the header row to the ladder's visible columns and publishes the securities map as
        /// a resource. It ties the scroll syncing to the view model's lifetime and hooks the zoom
        /// and mouse handlers.
        /// </summary>
        internal LadderView(LadderVM vm)
        {
            InitializeComponent();

            _column_headers_presenter.Columns = new GridViewColumnCollection();
            // The header columns are rebuilt from scratch each time the set of visible columns
            // changes.
            _ladder.visible_columns_changed += () =>
                _column_headers_presenter.Columns.SetItems(_ladder.visible_column_types.Select(t => ColumnFactory.create(_ladder, t)));

            this.vm           = vm;

            // Updates arrive through the dispatcher, so Resources["Securities"] is only written on
            // the UI thread.
            FrameworkElementHelper.ConnectDataContext<LadderVM>(this,
                lvm =>
                    ((ISubscribe)lvm.bus).subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag)
                      .OnDispatcher()
                      .Subscribe(sec_map => Resources["Securities"] = sec_map));

            // The scroll hooks are released when the view model is disposed.
            vm.SubscribeDisposed(this._connect_left_panel_scroll());

            DataContext = vm;
            // This handler is attached after the first DataContext assignment, so vm is set
            // directly for the initial value.
            DataContextChanged += datacontext_changed;

            _ui_scaler.MouseDoubleClick += _ui_scaler_MouseDoubleClick;
            PreviewMouseWheel += LadderView_PreviewMouseWheel;
            PreviewMouseDown += LadderView_PreviewMouseDown;
        }

        /// <summary>
        /// Keeps the left panel's scroll position when its content height changes, and reports
        /// extent and viewport heights to the view model. The returned handle and the view model's
        /// disposal both lead to the same teardown.
        /// </summary>
        private IDisposable _connect_left_panel_scroll()
        {
            // While busy is set, further extent changes are ignored. A burst of changes therefore
            // queues only one deferred update.
            var busy = false;
            var extent_height_hook = _left_panel_scroll.ObserveProperty(ScrollViewer.ExtentHeightProperty, (s,e) =>
            {
                if (busy)
                    return;

                // The position is captured before the deferred work runs, so it is restored to
                // where the user was when the change began.
                var scroll_pos = vm.left_panel_scroll_position;
                busy = true;
                // ApplicationIdle runs this after layout has settled, so ExtentHeight and
                // VerticalOffset hold their new values.
                Dispatcher.InvokeAsync(() =>
                {
                    vm.left_panel_extent_height = _left_panel_scroll.ExtentHeight;
                    if (_left_panel_scroll.VerticalOffset != scroll_pos)
                        _left_panel_scroll.TryScrollToVerticalOffset(scroll_pos);

                    busy = false;
                }, DispatcherPriority.ApplicationIdle);
            });

            // The scrollbar only exists once the template is applied, so the binding is set on
            // Loaded.
            _left_panel_scroll.Loaded += sync;
            var on_dispose = Disposable.CreateDisposeOnce(() =>
            {
                Disposable.dispose(ref extent_height_hook);
                _left_panel_scroll.Loaded -= sync;
            });

            return Disposable.Create(
                on_dispose,
                vm.SubscribeDisposed(on_dispose)
            );

            // Binds the vertical scrollbar's viewport size one-way to source, so the view model
            // receives the visible height. The binding path resolves against the scrollbar's data
            // context.
            void sync(object sender, RoutedEventArgs e)
            {
                var sb1 = _left_panel_scroll.descendants_of_type<ScrollBar>().FirstOrDefault(sb => sb.Orientation == Orientation.Vertical);
                sb1?.SetBinding(
                    ScrollBar.ViewportSizeProperty,
                    new Binding(nameof(vm.left_panel_view_port_height))
                    {
                        Converter = ValueConverter.create<double, Size>(d => new Size(0,d), sz => sz.Height),
                        Mode      = BindingMode.OneWayToSource
                    }
                );
            }
        }

        /// <summary>
        /// Ctrl plus the wheel changes zoom by 0.1 per notch, in the direction of Delta.
        /// </summary>
        private void LadderView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            base.OnPreviewMouseWheel(e);
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                var increment = e.Delta > 0 ? .1 : -.1;

                var scale = _ui_scaler.Value + increment;

                // The bounds are exclusive. A step that reaches MinZoomFactor or MaxZoomFactor, or
                // goes past them, is dropped and the value stays as it was.
                if (MinZoomFactor < scale && scale < MaxZoomFactor)
                    _ui_scaler.Value = scale;
            }
        }

        /// <summary>
        /// Ctrl plus the middle button resets zoom by reusing the slider's double-click handler.
        /// </summary>
        private void LadderView_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                if (e.MiddleButton == MouseButtonState.Pressed)
                    _ui_scaler_MouseDoubleClick(_ui_scaler, e);
        }

        /// <summary>
        /// Resets the zoom slider to 1 only when the sender is a Slider.
        /// </summary>
        private void _ui_scaler_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is Slider s)
                s.Value = 1;
        }

        /// <summary>
        /// vm follows DataContext and becomes null when the new context is not a LadderVM.
        /// </summary>
        private void datacontext_changed(object sender, DependencyPropertyChangedEventArgs e)
        {
            vm = DataContext as LadderVM;
        }

        /// <summary>
        /// Stops a thumb drag that would shrink its nearest Canvas ancestor below that canvas's
        /// MinWidth.
        /// </summary>
        private void Thumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (sender != null)
            {
                // If no Canvas ancestor exists, GetParent eventually returns null and GetType
                // throws. The empty catch absorbs this, so the drag proceeds.
                try
                {
                    DependencyObject parentObject = sender as DependencyObject;
                    // The match is on the exact Canvas type, so subclasses of Canvas are walked
                    // past.
                    do
                    {
                        // object type corresponding to a Canvas
                        parentObject = VisualTreeHelper.GetParent(parentObject);
                    } while (parentObject.GetType() != typeof(Canvas));

                    if ((parentObject as Canvas) is Canvas currentCanvas
                        && currentCanvas.ActualWidth + e.HorizontalChange < currentCanvas.MinWidth)
                        e.Handled = true;
                }
                catch { }
            }
        }

        /// <summary>
        /// Maps each column type to a header text and the name of the view model property holding
        /// that column's width. Unknown types throw.
        /// </summary>
        private static class ColumnFactory
        {
            public static GridViewColumn create(LadderGridHost host, LadderGridHost.ColumnType type)
            {
                string header = null, width_prop = null;
                switch (type)
                {
                    case LadderGridHost.ColumnType.Order:
                        header = "Orders";
                        width_prop = nameof(LadderVM.orders_column_width);
                        break;
                    case LadderGridHost.ColumnType.Bid:
                        header = "Bid";
                        width_prop = nameof(LadderVM.bid_column_width);
                        break;
                    case LadderGridHost.ColumnType.Price:
                        header = "Price";
                        width_prop = nameof(LadderVM.price_column_width);
                        break;
                    case LadderGridHost.ColumnType.Ask:
                        header = "Ask";
                        width_prop = nameof(LadderVM.ask_column_width);
                        break;
                    case LadderGridHost.ColumnType.Volume:
                        header = "Volume";
                        width_prop = nameof(LadderVM.volume_column_width);
                        break;
                    case LadderGridHost.ColumnType.Last:
                        header = "Last";
                        width_prop = nameof(LadderVM.last_column_width);
                        break;
                    case LadderGridHost.ColumnType.PIQ:
                        header = "PIQ";
                        width_prop = nameof(LadderVM.piq_column_width);
                        break;
                    default:
                        throw ExceptionBuilder.Argument.unexpected_case(type, nameof(type));
                }

                // The path goes through DataContext because the binding source is the grid host,
                // not the view model.
                return _create(host, header, $"{nameof(LadderView.DataContext)}.{width_prop}");
            }

            private static GridViewColumn _create(LadderGridHost host, string header, string width_prop)
            {
                var c = new GridViewColumn {
                    Header = header
                };

                // Two-way with PropertyChanged means resizing a header writes the width straight
                // back to the view model property.
                BindingOperations.SetBinding(c, GridViewColumn.WidthProperty, new Binding(width_prop)
                {
                    Source              = host,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                    Mode                = BindingMode.TwoWay
                });

                return c;
            }
        }

        /// <summary>
        /// The setter is private; datacontext_changed keeps it in step with DataContext.
        /// </summary>
        internal LadderVM vm
        {
            get;
            private set;
        }

        /// <summary>
        /// Refuses drops on the view itself and tells the ladder the drag has left its rows.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = DragDropEffects.None;
            _ladder.drag_out_of_bounds();
        }

        /// <summary>
        /// Marks the feedback as handled so the system's standard drag cursors are shown.
        /// </summary>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            e.Handled = true;
            e.UseDefaultCursors = true;
        }


        /// <summary>
        /// Builds the position tooltip from the account and three flags. The first enabled part is
        /// primary and follows the account name; later parts get their own separator and suffix.
        /// </summary>
        public static System.Windows.Data.IMultiValueConverter PositionToolTipConverter =
            ValueConverter.create<AccountTuple?, bool, bool, bool, string>(
            (account, show_day_pos, show_raw_day_pos, show_total_pos) =>
            {
                // Without an account the tooltip is empty, whatever the flags.
                if (!account.HasValue)
                    return String.Empty;

                int part_count       = 0;
                StringBuilderEx sb   = new StringBuilderEx();
                string primary_pos   = null;

                // Only parts after the first use the separator and suffix; the first part is
                // prefixed with the account name instead.
                void add_position(string part_name, string separator = null, string separator_suffix = null)
                {                
                    if (part_count > 0)
                    {
                        sb.Add(separator);
                        sb.Add(part_name);
                        sb.Add(separator_suffix);
                    }
                    else
                    {
                        primary_pos = part_name;
                        sb.Add(account.Value.name + " " + part_name);
                    }
                    ++part_count;
                }

                if (show_day_pos)
                    add_position("day", " / ");

                if (show_raw_day_pos)
                    add_position("raw day", " / ");

                if (show_total_pos)
                    add_position("total", " (", ")");

                // With several parts, the text is quoted and names the primary part. For account A
                // with day and total enabled, this gives "'A day (total)' position" and then
                // "(click to copy day to size)" on a new line.
                if (part_count > 1)
                {
                    sb.Insert(0, "'");
                    sb.Add("'");
                    sb.Add(" position", "\n(click to copy ", primary_pos, " to size)");
                }
                else
                {
                    // With one part this gives, for example, "A day position" and then "(click to
                    // copy to size)". With no parts, the text has no account name at all.
                    sb.Add(" position", "\n(click to copy to size)");
                }

                return sb.ToString();
            }
        );
    }
}
