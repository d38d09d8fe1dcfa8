/*
 * Drag and drop in three steps: Drag gives the allowed effects for a source, ProposeDrop gives the
 * effect for a source over a target, and Drop performs the drop.
 */
using System.Windows;

namespace pelvario.ui
{
    public interface IDragDropManager
    {
        DragDropEffects Drag(
            object source
        );

        DragDropEffects ProposeDrop(
            object source,
            object target
        );

        void Drop(
            object source,
            object target
        );
    }
}
