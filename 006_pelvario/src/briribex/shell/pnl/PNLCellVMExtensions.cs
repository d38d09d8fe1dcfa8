/*
 * Copies onto a cell only the appearance properties that have values, leaving its foreground,
 * background or font weight unchanged where the appearance leaves them unset.
 */
using pelvario.ui.spark;

namespace briribex.shell.pnl
{
    internal static class PNLCellVMExtensions
    {
        public static void apply_appearance(this IPNLCellVM cell, PNLCellAppearance animation)
        {
            if (animation.foreground.HasValue)
                cell.foreground = animation.foreground.Value;
            if (animation.background.HasValue)
                cell.background = animation.background.Value;
            if (animation.font_weight.HasValue)
                cell.font_weight = animation.font_weight.Value;
        }
    }
}
