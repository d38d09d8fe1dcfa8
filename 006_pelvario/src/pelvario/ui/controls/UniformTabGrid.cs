/*
 * Lays out tab items in one row as their items host. When the sum of their MaxWidth values is
 * finite and fits in the available width, each tab is fixed at its MaxWidth and the row aligns
 * left. Otherwise the tabs auto-size and stretch to share the width evenly.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace pelvario.ui.controls
{
    /// <summary>
    /// UniformGrid for tab items that is width-self-aware of MaxWidth
    /// </summary>
    public class UniformTabGrid : UniformGrid
    {
        public UniformTabGrid()
        {
            IsItemsHost = true;
            Rows = 1;
        }

        protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
        {
            var tab_items = Children.OfType<TabItem>();
            // One tab with unbounded MaxWidth makes the sum infinite and skips the adjustment.
            var max_width = tab_items.Sum(t => t.MaxWidth);
            if (false == double.IsInfinity(max_width))
            {
                // For three tabs of MaxWidth 120 the sum is 360; with 500 available they align
                // left at 120 each, and with 300 they stretch.
                HorizontalAlignment = (constraint.Width > max_width)
                    ? System.Windows.HorizontalAlignment.Left
                    : System.Windows.HorizontalAlignment.Stretch;
                foreach (var ti in tab_items)
                {
                    ti.Width = HorizontalAlignment == System.Windows.HorizontalAlignment.Left
                        ? ti.MaxWidth
                        : double.NaN;
                }
            }
            return base.MeasureOverride(constraint);
        }
    }
}
