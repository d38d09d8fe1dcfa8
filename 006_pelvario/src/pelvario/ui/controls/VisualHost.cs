/*
 * Hosts any Visual objects as visual children of a FrameworkElement by making AddVisualChild and
 * RemoveVisualChild public. It tracks the children in insertion order through
 * OnVisualChildrenChanged, which the base add and remove calls raise. VisualChildrenCount and
 * GetVisualChild answer from that list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace pelvario.ui.controls
{
    public class VisualHost : FrameworkElement
    {
        /// <summary>
        /// Filled and emptied only by OnVisualChildrenChanged, never by the add and remove methods
        /// directly.
        /// </summary>
        List<Visual> _visuals = new List<Visual>();
        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            var v = visualAdded as Visual;
            if (null != v)
            {
                _visuals.Add(v);
            }
            v = visualRemoved as Visual;
            if (null != v)
            {
                _visuals.Remove(v);
            }
        }

        public new void AddVisualChild(Visual v)
        {
            base.AddVisualChild(v);
        }

        public new void RemoveVisualChild(Visual v)
        {
            base.RemoveVisualChild(v);
        }

        protected override int VisualChildrenCount { get { return _visuals.Count; } }


        protected override Visual GetVisualChild(int index)
        {
            return _visuals[index];
        }

        public void Clear()
        {
            // Iterates over a copy because each RemoveVisualChild removes the visual from _visuals
            // through OnVisualChildrenChanged.
            foreach (var v in _visuals.ToList())
            {
                RemoveVisualChild(v);
            }
        }
    }
}
