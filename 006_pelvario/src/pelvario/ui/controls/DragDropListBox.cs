/*
 * ListBox variant of the drag-to-reorder control. Items are wrapped in DraggableListBoxItem
 * containers, and a press on an item's drag region arms a drag that starts once mouse movement
 * passes the distance threshold, sending the item's content as string-format data. Drag-enter and
 * drop consult the DragDropManager property, whose coercion falls back to a manager that reorders
 * an IList ItemsSource. The press is watched in the preview phase and passed to the base class
 * first, so normal ListBox selection happens alongside the drag.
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
    public class DragDropListBox : ListBox
    {
        /// <summary>
        /// Reuses the DragDropItemsControl property identifier with its own metadata, so this type
        /// gets its own coerce callback.
        /// </summary>
        public static readonly DependencyProperty DragDropManagerProperty = DragDropItemsControl.DragDropManagerProperty.AddOwner(typeof(DragDropListBox), new FrameworkPropertyMetadata(null, _coerce_drag_drop_manager));
        private DragIndicatorAdorner<DraggableListBoxItem> _adorner;

        private static object _coerce_drag_drop_manager(DependencyObject d, object baseValue)
        {
            // An explicitly assigned manager wins; anything else, including null, is replaced by
            // the default reorderer.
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
                        // The target's index is taken before removal, so a downward move ends
                        // after the target. In [A,B,C], dropping A on C gives i = 2, then [B,C]
                        // after removal, then [B,C,A].
                        var i = list.IndexOf(tgt);
                        list.Remove(src);
                        list.Insert(i, src);
                        // Views over collections that raise change notifications update
                        // themselves; other collections need a repaint.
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

        public DragDropListBox()
        {
            // _adorner stays null when no adorner layer is found, and the item mouse handlers
            // allow for that.
            Loaded += (s, e) => AdornerLayer.GetAdornerLayer(this)?.Add(_adorner = new DragIndicatorAdorner<DraggableListBoxItem>(this));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            var container = new DraggableListBoxItem();
            // Hovering a different item repaints the drag indicator.
            container.MouseEnter += (s, e) => _adorner?.InvalidateVisual();
            container.MouseLeave += (s, e) => _adorner?.InvalidateVisual();
            return container;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Base handling runs first and the event is left unhandled, so the ListBox still
            // selects the pressed item.
            base.OnPreviewMouseLeftButtonDown(e);
            var drag_start = e.GetPosition(this);
            var container = this.ChildAtPoint<DraggableListBoxItem>(drag_start);

            // A press outside the drag region only selects the item and does not arm a drag.
            if (container != null && container.get_drag_region().IsMouseOver)
                _begin_drag(container, drag_start);
        }

        /// <summary>
        /// Holds the pending-drag subscriptions. _begin_drag sets it, and it is cleared on release,
        /// on reaching the threshold, on a new press or on drag-enter.
        /// </summary>
        private IDisposable _drag_operation;

        protected override void OnPreviewDragEnter(DragEventArgs e)
        {
            // Any leftover pending subscriptions end once a drag reaches this control.
            Disposable.dispose(ref _drag_operation);

            var src = _get_source_data(e);
            var tgt = _get_target_container(e);

            if (src != null && tgt != null)
            {
                // Forces coercion, so an unset property yields the default manager rather than
                // null.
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
                // Same coercion as on drag-enter, so Drop is not called on a null property value.
                CoerceValue(DragDropManagerProperty);
                DragDropManager.Drop(src, tgt.Content);
            }
        }

        private ContentControl _get_target_container(DragEventArgs e)
        {
            // Null when the original source is not a DependencyObject or no ContentControl
            // container encloses it.
            return e.OriginalSource is DependencyObject ? ContainerFromElement(e.OriginalSource as DependencyObject) as ContentControl : null;
        }

        private object _get_source_data(DragEventArgs e)
        {
            // Source data is read only in the string format used when the drag began.
            return e.Data.GetDataPresent(DataFormats.StringFormat) ? e.Data.GetData(DataFormats.StringFormat) : null;
        }

        private void _begin_drag(DraggableListBoxItem container, Point drag_start)
        {
            //Begin pondering about drag operation in response to PreviewMouseLeftButtonDown on the DragDropListBox
            Disposable.dispose(ref _drag_operation);

            //Create two event handler on MouseMove and MouseUp
            var mouse_move_cookie = this.SubscribeMouseMove
            (
                (s, e) =>
                {
                    // Nothing starts until the pointer has moved far enough from the press point,
                    // as judged by DragDropHelper.
                    if (DragDropHelper.is_sufficient_delta(drag_start, e.GetPosition(this)))
                    {
                        // Disarming first means each press starts at most one DoDragDrop.
                        Disposable.dispose(ref _drag_operation);

                        CoerceValue(DragDropManagerProperty);
                        var effects = DragDropManager.Drag(container.Content);
                        // When the manager reports no effects, the drag is skipped. Otherwise the
                        // adorners live only while the blocking DoDragDrop call runs.
                        if (effects != DragDropEffects.None)
                            using (new ItemsControlDropIndicatorAdorner<DraggableListBoxItem>(this))
                            using (new DragShadowAdorner(this, container.get_drag_shadow()))

                            DragDrop.DoDragDrop(this, new DataObject(DataFormats.StringFormat, container.Content), effects);
                    }
                }
            );

            // Lifting the button before the threshold just disarms the drag.
            var mouse_up_cookie = this.SubscribeMouseLeftButtonUp((s, e) => Disposable.dispose(ref _drag_operation));

            //Compose the event handlers so they're IDisposable
            _drag_operation = Disposable.Create(mouse_move_cookie, mouse_up_cookie);
        }
    }
}
