using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using pelvario.ui.extensions;

namespace pelvario.ui.controls
{
    /// <summary>
    /// While it lives (the length of a drag), marks the drop target under the mouse in the host:
    /// a rectangle around the zone the subclass gives for that target.
    /// </summary>
    internal abstract class DropIndicatorAdornerBase<THost, TTarget> : Adorner, IDisposable
        where THost : UIElement
        where TTarget : FrameworkElement
    {
        readonly AdornerLayer _layer;
        readonly IDisposable _hooks;
        TTarget _target;

        protected DropIndicatorAdornerBase(THost host) : base(host)
        {
            IsHitTestVisible = false;
            _layer = AdornerLayer.GetAdornerLayer(host);
            _layer?.Add(this);
            _hooks = System.Reactive.Disposables.StableCompositeDisposable.Create(
                host.SubscribePreviewDragOver((s, e) => _set_target(DIYGrid.ancestor_or_self<TTarget>(e.OriginalSource as DependencyObject))),
                host.SubscribePreviewDragLeave((s, e) => _set_target(null)));
        }

        public new THost AdornedElement => (THost)base.AdornedElement;

        protected abstract Rect get_drop_inidicator_zone(TTarget drop_target);

        protected override void OnRender(DrawingContext dc)
        {
            if (_target != null)
                dc.DrawRectangle(null, new Pen(SystemColors.HighlightBrush, 2), get_drop_inidicator_zone(_target));
        }

        public void Dispose()
        {
            _hooks.Dispose();
            _layer?.Remove(this);
        }

        void _set_target(TTarget target)
        {
            if (target == _target) return;
            _target = target;
            InvalidateVisual();
        }
    }

    /// <summary>
    /// The drop indicator of an items control: the drop indicator zone of the item container under
    /// the mouse.
    /// </summary>
    internal class ItemsControlDropIndicatorAdorner<TContainer> : DropIndicatorAdornerBase<ItemsControl, TContainer>
        where TContainer : FrameworkElement, IHaveDropIndicatorZone
    {
        public ItemsControlDropIndicatorAdorner(ItemsControl host) : base(host) { }

        protected override Rect get_drop_inidicator_zone(TContainer drop_target)
        {
            var zone = drop_target.get_drop_indicator_zone();
            return drop_target.TransformToAncestor(AdornedElement).TransformBounds(zone);
        }
    }

    /// <summary>
    /// Outlines the drag region of the item container under the mouse, so the user sees where an
    /// item can be picked up. The host redraws it as the mouse enters and leaves its items.
    /// </summary>
    internal class DragIndicatorAdorner<TContainer> : Adorner
        where TContainer : FrameworkElement, IHaveDragRegion
    {
        public DragIndicatorAdorner(ItemsControl host) : base(host)
        {
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext dc)
        {
            var host = (ItemsControl)AdornedElement;
            var hovered = Enumerable.Range(0, host.Items.Count)
                                    .Select(i => host.ItemContainerGenerator.ContainerFromIndex(i) as TContainer)
                                    .FirstOrDefault(c => c != null && c.IsMouseOver);
            var region = hovered?.get_drag_region();
            if (region != null && region.IsVisible)
                dc.DrawRectangle(null, new Pen(SystemColors.ControlDarkBrush, 1), host.GetChildBounds(region));
        }
    }

    /// <summary>
    /// Shows the dragged item's shadow at the mouse over the host while a drag lasts.
    /// </summary>
    internal class DragShadowAdorner : Adorner, IDisposable
    {
        readonly AdornerLayer _layer;
        readonly VisualBrush _shadow;
        readonly Size _size;
        readonly IDisposable _hook;
        Point _at;

        public DragShadowAdorner(UIElement host, FrameworkElement shadow) : base(host)
        {
            IsHitTestVisible = false;
            shadow.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            shadow.Arrange(new Rect(shadow.DesiredSize));
            _size = shadow.DesiredSize;
            _shadow = new VisualBrush(shadow) { Opacity = 0.6 };
            _layer = AdornerLayer.GetAdornerLayer(host);
            _layer?.Add(this);
            _hook = host.SubscribePreviewDragOver((s, e) => { _at = e.GetPosition(host); InvalidateVisual(); });
        }

        protected override void OnRender(DrawingContext dc) => dc.DrawRectangle(_shadow, null, new Rect(_at, _size));

        public void Dispose()
        {
            _hook.Dispose();
            _layer?.Remove(this);
        }
    }

    /// <summary>
    /// The item container of DragDropListBox: a list box item dragged by the template part
    /// "drag_region", with a shadow built from DragShadowTemplate.
    /// </summary>
    public class DraggableListBoxItem : ListBoxItem, IHaveDragRegion, IHaveDragShadow, IHaveDropIndicatorZone
    {
        FrameworkElement _drag_region;

        public static readonly DependencyProperty DragShadowTemplateProperty = DraggableContentControl.DragShadowTemplateProperty.AddOwner(typeof(DraggableListBoxItem));

        public DataTemplate DragShadowTemplate
        {
            get { return GetValue(DragShadowTemplateProperty) as DataTemplate; }
            set { SetValue(DragShadowTemplateProperty, value); }
        }

        public FrameworkElement get_drag_region() => _drag_region ?? this;

        public FrameworkElement get_drag_shadow() => new ContentControl { Content = Content, ContentTemplate = DragShadowTemplate };

        public Rect get_drop_indicator_zone() => this.GetChildBounds(get_drag_region());

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _drag_region = GetTemplateChild("drag_region") as FrameworkElement;
        }
    }
}
