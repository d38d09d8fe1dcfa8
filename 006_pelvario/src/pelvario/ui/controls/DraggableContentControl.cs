/*
 * Item container whose optional template part named drag_region acts as the grab handle. It
 * changes the cursor while hovered or pressed, marks where a press may start a drag, and gives the
 * bounds used for the drop indicator. The container also builds the floating shadow shown while
 * dragging, from DragShadowTemplate and, optionally, a DragShadowPath into the content.
 */
using System.Windows;
using System.Windows.Input;
using pelvario.ui.extensions;

namespace pelvario.ui.controls
{
    public class DraggableContentControl : System.Windows.Controls.ContentControl, IHaveDragRegion, IHaveDragShadow, IHaveDropIndicatorZone
    {
        public static readonly DependencyProperty DragShadowTemplateProperty = DependencyProperty.Register("DragShadowTemplate", typeof(DataTemplate), typeof(DraggableContentControl), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Property path into Content used for the shadow; null shows the whole Content.
        /// </summary>
        public static readonly DependencyProperty DragShadowPathProperty = DependencyProperty.Register("DragShadowPath", typeof(string), typeof(DraggableContentControl), new FrameworkPropertyMetadata(null));
        private FrameworkElement _drag_region;

        static DraggableContentControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DraggableContentControl), new FrameworkPropertyMetadata(typeof(DraggableContentControl)));
        }

        public DataTemplate DragShadowTemplate
        {
            get { return GetValue(DragShadowTemplateProperty) as DataTemplate; }
            set { SetValue(DragShadowTemplateProperty, value); }
        }

        public string DragShadowPath
        {
            get { return GetValue(DragShadowPathProperty) as string; }
            set { SetValue(DragShadowPathProperty, value); }
        }

        public FrameworkElement get_drag_region()
        {
            return _drag_region;
        }

        public virtual FrameworkElement get_drag_shadow()
        {
            var path = DragShadowPath;
            if (path == null)
                return new System.Windows.Controls.ContentControl { Content = Content, ContentTemplate = DragShadowTemplate };

            var cp = new System.Windows.Controls.ContentControl { ContentTemplate = DragShadowTemplate };
            // Example: with DragShadowPath "Name", the shadow shows the item's Name property
            // rather than the item itself.
            cp.SetBinding(System.Windows.Controls.ContentControl.ContentProperty, new System.Windows.Data.Binding(path) { Source = Content });
            return cp;
        }

        public Rect get_drop_indicator_zone()
        {
            // Bounds of the drag region in this control's coordinates, or an empty default Rect
            // when the template has no drag region.
            return _drag_region != null ? this.GetChildBounds(_drag_region) : default(Rect);
        }

        private void _try_set_cursor(string resource_key)
        {
            var cursor = TryFindResource(resource_key) as Cursor;
            // A missing resource, or one that is not a Cursor, leaves the current cursor
            // unchanged.
            if (cursor != null)
                Cursor = cursor;
        }

        public override void OnApplyTemplate()
        {
            // Null when the template lacks a FrameworkElement named drag_region. In that case no
            // cursor handlers are attached and get_drag_region returns null.
            _drag_region = GetTemplateChild("drag_region") as FrameworkElement;
            if (_drag_region != null)
            {
                _drag_region.MouseEnter += (s, e) => _try_set_cursor("Grab.Cursor");
                _drag_region.MouseLeftButtonDown += (s, e) => _try_set_cursor("Grabbing.Key");
                _drag_region.MouseLeftButtonUp += (s, e) => _try_set_cursor("Grab.Cursor");
                // Leaving the region restores the arrow cursor, whatever resources exist.
                _drag_region.MouseLeave += (s, e) => Cursor = Cursors.Arrow;
            }
        }
    }
}
