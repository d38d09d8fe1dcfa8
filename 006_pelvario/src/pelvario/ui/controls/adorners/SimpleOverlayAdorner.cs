/*
 * Draws overlay visuals on top of an adorned element, each placed over its own target element.
 * OverlayVisual gives every visual a rising id, stores it with its target in _cache, registers it
 * as a visual child and returns a disposable that removes it again. The adorner is attached
 * through AdornerHelper when the list goes from empty to one entry, and detached when it empties.
 * Measure and arrange walk the same list: each UIElement child is measured with its target's
 * desired size and arranged over the target's bounds in the adorned element's coordinates.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using briribex.utils;

namespace pelvario.ui.controls.adorners {
    internal class SimpleOverlayAdorner : Adorner {
        /// <summary>
        /// Ids grow with each call, so _cache stays sorted by id in insertion order, which the
        /// BinarySearch in remove depends on.
        /// </summary>
        int                                                                  _child_id_counter;
        /// <summary>
        /// Orders entries by id alone, so a probe tuple with null target and child still finds the
        /// matching entry.
        /// </summary>
        static readonly IComparer<(int id, UIElement target, Visual child)>? _id_comparer =
            CompareUtils.wrap<int, (int id, UIElement target, Visual child)>(Comparer<int>.Default, tup => tup.id);
        readonly List<(int id, UIElement target, Visual child)>              _cache = new List<(int id, UIElement target, Visual child)>();

        public SimpleOverlayAdorner(UIElement adorned_element) : base(adorned_element) { }

        protected override int VisualChildrenCount => _cache.Count;

        /// First position in list has highest z order.
        public IDisposable OverlayVisual(UIElement target, Visual visual) {
            int id = _child_id_counter++;
            _cache.Add((id, target, visual));
            AddVisualChild(visual);

            if (_cache.Count == 1) AdornerHelper.attach(this);

            // The disposer reaches the list through a weak reference and does nothing if the list
            // is gone.
            var weak_cache_ref =
                new WeakReference<List<(int id, UIElement
                    target, Visual child)>>(_cache);
            return Disposable.Create(remove);

            void remove() {
                if (weak_cache_ref.TryGetTarget(out var cache)) {
                    int index = cache.BinarySearch((id, null!, null!), _id_comparer);

                    // A negative index means this entry was already removed, so a repeated dispose
                    // removes nothing.
                    if (index >= 0) {
                        RemoveVisualChild(cache[index].child);
                        cache.RemoveAt(index);
                    }

                    if (cache.Count == 0) AdornerHelper.detach(this);
                }
            }
        }

        protected override Size ArrangeOverride(Size final_size) {
            double   left = final_size.Width, right = 0;
            double   top  = final_size.Height,  bottom = 0;
            var overall = new Rect(new Point(0, 0), final_size);

            // Children that are not UIElements stay registered as visual children but are never
            // arranged.
            foreach ((int _, var target, var child_visual) in _cache) {
                var child = child_visual as UIElement;

                if (child != null) {
                var target_origin   = target.TranslatePoint(new Point(0, 0), AdornedElement);
                var    target_bound = new Point(target_origin.X + target.RenderSize.Width, target_origin.Y + target.RenderSize.Height);
                var    bounds       = new Rect(target_origin, target_bound);

                // Clips to the adorner's area; a target wholly outside it yields an empty rect and
                // is skipped. Example: final size 100x100 and a target at (80,10) sized 50x20
                // gives bounds (80,10,20,20).
                bounds.Intersect(overall);

                if ( !bounds.Size.IsEmpty) {
                    child.Arrange(bounds);

                    if (bounds.Right > right) right = bounds.Right;
                    if (bounds.Bottom > bottom) bottom = bounds.Bottom;
                    if (bounds.Left < left) left = bounds.Left;
                    if (bounds.Top < top) top = bounds.Top;
                }
                }
            }

            // The result is the size of the union of the arranged bounds, not measured from the
            // origin; with nothing arranged it is zero.
            if (left < right && top < bottom)
                return new Size(right - left, bottom - top);
            else return new Size();
        }

        protected override Visual GetVisualChild(int index) {
            // Out-of-range indexes return null instead of throwing.
            if (index < 0 || index >= _cache.Count) return null!;

            return _cache[index].child;
        }

        protected override Size MeasureOverride(Size constraint) {
            foreach ((int _, var target, var child_visual) in _cache) {
                if (child_visual is UIElement child) child.Measure(target.DesiredSize);
            }

            // The adorner asks for the adorned element's desired size, capped by the constraint.
            return new Size(Math.Min(constraint.Width,  AdornedElement.DesiredSize.Width),
                            Math.Min(constraint.Height, AdornedElement.DesiredSize.Height));
        }
    }
}
