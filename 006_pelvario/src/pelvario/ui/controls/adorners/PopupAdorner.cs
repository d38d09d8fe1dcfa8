using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace pelvario.ui.controls.adorners
{
    /// <summary>
    /// Shows child over ad_holder's adorner layer, placed at horz_pos/vert_pos of ad_target (or at the mouse
    /// when OpenRelativeToMouse), while IsOpen. With EnableDragMove the child can be dragged.
    /// attach/detach (AdornerHelper) put it on and take it off the layer.
    /// </summary>
    internal class PopupAdorner : Adorner
    {
        readonly FrameworkElement _target;
        readonly UIElement _child;
        readonly HorizontalPosition _horz_pos;
        readonly VerticalPosition _vert_pos;
        Point? _position;
        Point? _drag_start;
        bool _is_open;

        public PopupAdorner(UIElement ad_holder, FrameworkElement ad_target, UIElement child, HorizontalPosition horz_pos, VerticalPosition vert_pos)
            : base(ad_holder)
        {
            _target = ad_target;
            _child = child;
            _horz_pos = horz_pos;
            _vert_pos = vert_pos;
            child.PreviewMouseLeftButtonDown += (s, e) => { if (EnableDragMove && e.OriginalSource == _child) { _drag_start = e.GetPosition(this); _child.CaptureMouse(); } };
            child.MouseMove += (s, e) => { if (_drag_start is Point start) { var now = e.GetPosition(this); _position = _position.GetValueOrDefault() + (now - start); _drag_start = now; InvalidateArrange(); } };
            child.MouseLeftButtonUp += (s, e) => { _drag_start = null; _child.ReleaseMouseCapture(); };
        }

        /// <summary>
        /// The same popup, as the P&amp;L screen names its parts.
        /// </summary>
        public PopupAdorner(FrameworkElement adorned_element, FrameworkElement adorned_area, FrameworkElement popup_element, HorizontalPosition horizontal_position, VerticalPosition vertical_position)
            : this(ad_holder: adorned_element, ad_target: adorned_area, child: popup_element, horz_pos: horizontal_position, vert_pos: vertical_position)
        {
        }

        /// <summary>
        /// While false (true by default), a mouse press on the adorned element closes the popup and
        /// takes it off the layer.
        /// </summary>
        public static readonly DependencyProperty StaysOpenProperty = WPFHelper.create_dp<bool, PopupAdorner>(nameof(StaysOpen), true);

        public bool StaysOpen { get => (bool)GetValue(StaysOpenProperty); set => SetValue(StaysOpenProperty, value); }

        public UIElement PopupElement => _child;

        void _on_adorned_mouse_down(object sender, MouseButtonEventArgs e)
        {
            if (StaysOpen) return;
            IsOpen = false;
            this.detach();
        }

        public bool OpenRelativeToMouse { get; set; }

        public bool EnableDragMove { get; set; }

        public bool IsOpen
        {
            get => _is_open;
            set
            {
                if (_is_open == value) return;
                _is_open = value;
                if (value)
                {
                    _position = null;
                    AddVisualChild(_child);
                    AdornedElement.PreviewMouseDown += _on_adorned_mouse_down;
                }
                else
                {
                    RemoveVisualChild(_child);
                    AdornedElement.PreviewMouseDown -= _on_adorned_mouse_down;
                }
                InvalidateMeasure();
            }
        }

        protected override int VisualChildrenCount => _is_open ? 1 : 0;

        protected override Visual GetVisualChild(int index) => _child;

        protected override Size MeasureOverride(Size constraint)
        {
            _child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return base.MeasureOverride(constraint);
        }

        protected override Size ArrangeOverride(Size final_size)
        {
            if (_position == null)
            {
                var size = _child.DesiredSize;
                var anchor = OpenRelativeToMouse ? Mouse.GetPosition(AdornedElement)
                    : _target.TranslatePoint(new Point(_target.ActualWidth * (int)_horz_pos / 2, _target.ActualHeight * (int)_vert_pos / 2), AdornedElement);
                _position = new Point(anchor.X - size.Width * (int)_horz_pos / 2, anchor.Y - size.Height * (int)_vert_pos / 2);
            }
            _child.Arrange(new Rect(_position.Value, _child.DesiredSize));
            return final_size;
        }
    }
}
