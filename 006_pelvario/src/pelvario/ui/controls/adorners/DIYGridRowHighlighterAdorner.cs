/*
 * Draws a filled, stroked rectangle over the DIYGrid row that shows the TargetRow item. The
 * rectangle spans the full width of the grid's scroll viewport. Fill, Stroke and TargetRow are
 * dependency properties whose change callbacks copy each new value into a private field, and
 * OnRender reads those fields. AffectsRender makes every property change trigger a redraw. The
 * rows presenter and its ScrollContentPresenter are found lazily in the grid's visual tree and
 * cached once found. Mouse enter, leave and preview-move events on the grid also force a redraw.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using System.Windows.Input;

using System.Linq;
using System.Collections.Generic;

using pelvario.ui.extensions;

using System.Windows.Documents;

namespace pelvario.ui.controls.adorners {
    using static WPFHelper;

    class DIYGridRowHighlighterAdorner : Adorner<DIYGrid> {
        /// <summary>
        /// The change callback keeps _fill in step with the property so that OnRender does not need
        /// to call GetValue.
        /// </summary>
        public static readonly DependencyProperty FillProperty = create_dp("Fill",
            FrameworkPropertyMetadataOptions.AffectsRender,
            (DIYGridRowHighlighterAdorner o, SolidColorBrush v) => { o._fill = v; },
            DIYGrid.DefaultSelectionHighlight);

        public SolidColorBrush Fill {
            get { return GetValue(FillProperty) as SolidColorBrush; }
            set { SetValue(FillProperty, value); }
        }

        public static readonly DependencyProperty StrokeProperty = create_dp("Stroke",
            FrameworkPropertyMetadataOptions.AffectsRender,
            (DIYGridRowHighlighterAdorner o, Pen v) => { o._stroke = v; },
            DIYGrid.DefaultSelectionStroke);

        public Pen Stroke {
            get { return GetValue(StrokeProperty) as Pen; }
            set { SetValue(StrokeProperty, value); }
        }

        DIYGridRowsPresenter _rows_presenter_backing = null;
        ScrollContentPresenter _content_presenter_backing = null;

        /// <summary>
        /// Mirrors of the three dependency properties, written only by their change callbacks and
        /// the constructor.
        /// </summary>
        object _target_row;
        Brush _fill;
        Pen _stroke;

        /// <summary>
        /// The fields are seeded from the properties' current values because change callbacks run
        /// only on changes, not for defaults.
        /// </summary>
        public DIYGridRowHighlighterAdorner(DIYGrid grid) : base(grid) {
            _target_row = TargetRow;
            _fill = Fill;
            _stroke = Stroke;

            // The overlay must not take mouse input meant for the grid's rows underneath it.
            IsHitTestVisible = false;

            // Each of these events forces OnRender to run again, so the rectangle is recomputed
            // from the grid's current layout.
            grid.SubscribeMouseEnter( (object sender, MouseEventArgs e) => { InvalidateVisual(); } );
            grid.SubscribeMouseLeave( (object sender, MouseEventArgs e) => { InvalidateVisual(); } );
            grid.SubscribePreviewMouseMove( (object sender, MouseEventArgs e) => { InvalidateVisual(); } );
        }

        /// <summary>
        /// A null search result is not cached, so the tree is searched again on the next access
        /// until the presenter exists.
        /// </summary>
        DIYGridRowsPresenter _rows_presenter => _rows_presenter_backing ?? (
            _rows_presenter_backing = AdornedElement.descendants_of_type<DIYGridRowsPresenter>().FirstOrDefault());

        /// <summary>
        /// If no rows presenter exists, ?. yields null and empty_if_null turns it into an empty
        /// sequence, so FirstOrDefault returns null instead of throwing.
        /// </summary>
        ScrollContentPresenter _content_presenter => _content_presenter_backing ?? (
            _content_presenter_backing = _rows_presenter?.descendants_of_type<ScrollContentPresenter>()
                .empty_if_null().FirstOrDefault());

        public static readonly DependencyProperty TargetRowProperty = create_dp("TargetRow",
            FrameworkPropertyMetadataOptions.AffectsRender,
            (DIYGridRowHighlighterAdorner o, object v) => { o._target_row = v; },
            null);

        public object TargetRow {
            get { return GetValue(TargetRowProperty); }
            set { SetValue(TargetRowProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext) {
            // Without a viewport or a target item there is nothing to place, so only the base
            // rendering runs.
            if (_content_presenter == null || _target_row == null) {
                base.OnRender(drawingContext);
                return;
            }
            // If the grid has no container for the item, the cast gives null and nothing is drawn.
            var target_container = AdornedElement.RowContainerGenerator.ContainerFromItem(_target_row) as FrameworkElement;
            if (target_container != null) {
                // The row's origin is taken into viewport coordinates and clamped to the
                // viewport's size. For example, a row at viewport Y = -12 is drawn from Y = 0.
                var container_top_left = target_container.TranslatePoint(new Point(0, 0), _content_presenter);
                var cppt = new Point() {
                    X = briribex.utils.MathUtils.within_range(0, _content_presenter.ActualWidth, container_top_left.X),
                    Y = briribex.utils.MathUtils.within_range(0, _content_presenter.ActualHeight, container_top_left.Y)
                };
                // Adorners draw in the adorned element's coordinates, so the clamped point is
                // translated back into grid space. Width comes from the viewport and height from
                // the row. For a 300-wide viewport and a 20-high row at (0, 40), the rectangle is
                // 300×20 at the grid point matching (0, 40).
                container_top_left = _content_presenter.TranslatePoint(cppt, AdornedElement);
                drawingContext.DrawRectangle(_fill, _stroke,
                    new Rect(container_top_left, new Point(
                        container_top_left.X + _content_presenter.ActualWidth,
                        container_top_left.Y + target_container.ActualHeight)));
            }
        }
    }
}
