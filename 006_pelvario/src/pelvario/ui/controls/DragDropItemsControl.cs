/*
 * Hosts a reorderable list. Each item gets a DraggableContentControl container, and a left press
 * on a container's drag region arms a pending drag that starts once the mouse moves far enough.
 * The drag carries the item's content through DragDrop.DoDragDrop, and indicator and shadow
 * adorners stay on screen while it runs. On the receiving side, drag-enter asks the
 * IDragDropManager for the allowed effects, and drop hands the source and target items to it. When
 * no manager is assigned, coercion supplies one that moves the dragged item to the target's
 * position in an IList ItemsSource.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using pelvario.ui.extensions;

namespace pelvario.ui.controls
{
    public class DragDropItemsControl : ItemsControl
    {
        /// <summary>
        /// Defaults to null. The coerce callback turns an unset or non-manager value into the
        /// built-in reordering manager, which is why every use below calls CoerceValue first.
        /// </summary>
        public static readonly DependencyProperty DragDropManagerProperty = DependencyProperty.Register("DragDropManager", typeof(IDragDropManager), typeof(DragDropItemsControl), new FrameworkPropertyMetadata(null, _coerce_drag_drop_manager));
        private DragIndicatorAdorner<DraggableContentControl> _adorner;

        static DragDropItemsControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DragDropItemsControl), new FrameworkPropertyMetadata(typeof(DragDropItemsControl)));
        }

        private static object _coerce_drag_drop_manager(DependencyObject d, object baseValue)
        {
            if (baseValue is IDragDropManager)
                return baseValue;

            var items_control = (ItemsControl)d;

            return new DragDropManager(
                item => DragDropEffects.Move,
                (src, tgt) => src.Equals(tgt) ? DragDropEffects.None : DragDropEffects.Move,
                (src, tgt) =>
                {
                    var list = items_control.ItemsSource as IList;
                    if (list != null)
                    {
                        // Example: with items [A,B,C,D], dragging A onto C gives i = 2; removing A
                        // leaves [B,C,D] and inserting at 2 gives [B,C,A,D]. Dragging D onto B
                        // gives i = 1 and [A,D,B,C], so the item lands after a target below it and
                        // before a target above it.
                        var i = list.IndexOf(tgt);
                        list.Remove(src);
                        list.Insert(i, src);
                        // A collection without change notifications won't refresh the view by
                        // itself, so the control repaints instead.
                        if (!(items_control.ItemsSource is INotifyCollectionChanged))
                            items_control.InvalidateVisual();
                    }
                });
        }

        public IDragDropManager DragDropManager
        {
            get { return GetValue(DragDropManagerProperty) as IDragDropManager; }
            set { SetValue(DragDropManagerProperty, value); }
        }

        public DragDropItemsControl()
        {
            // The indicator adorner exists only after loading and only if an adorner layer is
            // found. Otherwise _adorner stays null and the container handlers below do nothing.
            Loaded += (s, e) => AdornerLayer.GetAdornerLayer(this)?.Add(_adorner = new DragIndicatorAdorner<DraggableContentControl>(this));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            var container = new DraggableContentControl();
            // Entering or leaving any item repaints the indicator so it follows the hovered item.
            container.MouseEnter += (s, e) => _adorner?.InvalidateVisual();
            container.MouseLeave += (s, e) => _adorner?.InvalidateVisual();
            return container;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Every left press is marked handled, whether or not a drag gets armed.
            e.Handled = true;
            var drag_start = e.GetPosition(this);
            var container = this.ChildAtPoint<DraggableContentControl>(drag_start);
            // Only presses inside the container's drag region arm a drag; a press elsewhere in the
            // item does nothing.
            if (container != null && container.get_drag_region().IsMouseOver)
                _begin_drag(container, drag_start);
        }

        /// <summary>
        /// Holds the mouse-move and mouse-up subscriptions of a drag that is armed but not yet
        /// started.
        /// </summary>
        private IDisposable _drag_operation;

        protected override void OnPreviewDragEnter(DragEventArgs e)
        {
            // A drag entering the control ends any press subscription that is still pending.
            Disposable.dispose(ref _drag_operation);

            var src = _get_source_data(e);
            var tgt = _get_target_container(e);

            // Non-string data, or a pointer that is not over an item container, refuses the drop.
            if (src != null && tgt != null)
            {
                CoerceValue(DragDropManagerProperty);
                e.Effects = DragDropManager.ProposeDrop(src, tgt.Content);
            }
            else
                e.Effects = DragDropEffects.None;
        }

        protected override void OnPreviewDrop(DragEventArgs e)
        {
            var src = _get_source_data(e);
            var tgt = _get_target_container(e);

            if (src != null && tgt != null)
            {
                CoerceValue(DragDropManagerProperty);
                DragDropManager.Drop(src, tgt.Content);
            }
        }

        private ContentControl _get_target_container(DragEventArgs e)
        {
            // Maps the element under the pointer to the item container that holds it.
            return e.OriginalSource is DependencyObject ? ContainerFromElement(e.OriginalSource as DependencyObject) as ContentControl : null;
        }

        private object _get_source_data(DragEventArgs e)
        {
            // Only data offered in the string format is accepted, which matches what _begin_drag
            // puts on the DataObject.
            return e.Data.GetDataPresent(DataFormats.StringFormat) ? e.Data.GetData(DataFormats.StringFormat) : null;
        }

        private void _begin_drag(DraggableContentControl container, Point drag_start)
        {
            // A new press replaces any earlier pending drag.
            Disposable.dispose(ref _drag_operation);

            var mouse_move_cookie = this.SubscribeMouseMove((s, e) =>
            {
                if (DragDropHelper.is_sufficient_delta(drag_start, e.GetPosition(this)))
                {
                    // The subscriptions are dropped before the drag starts, so further mouse moves
                    // can't start a second one.
                    Disposable.dispose(ref _drag_operation);

                    CoerceValue(DragDropManagerProperty);
                    var effects = DragDropManager.Drag(container.Content);
                    // A None result from the manager skips the drag. DoDragDrop blocks until the
                    // drop ends, so the using blocks keep both adorners up for the drag and remove
                    // them afterwards.
                    if (effects != DragDropEffects.None)
                        using (new ItemsControlDropIndicatorAdorner<DraggableContentControl>(this))
                        using (new DragShadowAdorner(this, container.get_drag_shadow()))
                            DragDrop.DoDragDrop(this, new DataObject(DataFormats.StringFormat, container.Content), effects);

                }
            });

            // Releasing the button before the threshold is reached disarms the drag.
            var mouse_up_cookie = this.SubscribeMouseLeftButtonUp((s, e) => Disposable.dispose(ref _drag_operation));

            _drag_operation = Disposable.Create(mouse_move_cookie, mouse_up_cookie);
        }
    }
}
