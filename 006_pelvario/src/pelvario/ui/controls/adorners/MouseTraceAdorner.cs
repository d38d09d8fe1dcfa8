/*
 * Draws a caller-supplied visual in the adorner layer of a target element and moves it to follow
 * the pointer, either during ordinary mouse movement or during drag-and-drop over the target. Each
 * factory builds the adorner, positions it at the current pointer, attaches it, then subscribes to
 * pointer events that re-position it. Disposing the returned object disposes those subscriptions
 * and runs detach.
 */
using JetBrains.Annotations;
using pelvario.ui.extensions;
using pelvario.utils;
using System;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace pelvario.ui.controls.adorners
{
    internal class MouseTraceAdorner : Adorner
    {
        public static IDisposable trace([NotNull] FrameworkElement target, [NotNull] Visual trace_visual, Size trace_visual_size)
        {
            var mta = new MouseTraceAdorner(target, trace_visual, trace_visual_size);

            void update([NotNull] Point pt)
            {
                // Offsets are in target coordinates because the adorner is pinned top-left, so a
                // pointer at (40,12) puts the visual's top-left at (40,12) on the target.
                mta.RenderTransform = new TranslateTransform(pt.X, pt.Y);
            }

            // Positioning before attaching keeps the visual from first showing at the target's
            // origin.
            update(Mouse.GetPosition(target));

            AdornerHelper.attach(mta);

            return new CompositeDisposable
            {
                target.SubscribePreviewMouseMove((s, e) => update(e.GetPosition(target))),

                target.SubscribeMouseEnter((s, e) => update(e.GetPosition(target))),
                target.SubscribeMouseLeave((s, e) => update(e.GetPosition(target))),

                mta.detach,
            };
        }

        public static IDisposable trace_drag([NotNull] FrameworkElement target, [NotNull] Visual trace_visual, Size trace_visual_size)
        {
            var mta = new MouseTraceAdorner(target, trace_visual, trace_visual_size);

            void update([NotNull] Point pt)
            {
                mta.RenderTransform = new TranslateTransform(pt.X, pt.Y);
            }

            update(Mouse.GetPosition(target));

            AdornerHelper.attach(mta);

            // The drag events carry the pointer position while drag-and-drop is in progress.
            return new CompositeDisposable
            {
                target.SubscribePreviewDragOver((s, e) => update(e.GetPosition(target))),

                target.SubscribePreviewDragLeave((s, e) => update(e.GetPosition(target))),
                target.SubscribePreviewDragEnter((s, e) => update(e.GetPosition(target))),

                mta.detach,
            };
        }

        private readonly Visual _trace_visual;
        private readonly Size   _trace_visual_size;

        private MouseTraceAdorner([NotNull] UIElement adorned_element, [NotNull] Visual trace_visual, Size trace_visual_size) : base(adorned_element)
        {
            _trace_visual = trace_visual;
            _trace_visual_size = trace_visual_size;

            // The adorner becomes the visual's parent, so WPF throws if the visual already has
            // one.
            AddVisualChild(trace_visual);
            // Otherwise the traced visual would sit under the pointer and take the events it
            // follows.
            IsHitTestVisible = false;

            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment   = VerticalAlignment.Top;
        }

        protected override int VisualChildrenCount => 1;

        protected override Visual GetVisualChild(int index)
        {
            if (index != 0)
                throw new ArgumentOutOfRangeException(nameof(index));

            return _trace_visual;
        }
        
        /// <summary>
        /// Returns the given size without measuring the visual, so the size must match what it
        /// draws.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            return _trace_visual_size;
        }
    }
}
