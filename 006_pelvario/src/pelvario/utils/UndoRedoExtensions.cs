/*
 * Guarded undo and redo: each checks the matching can_ flag first, calls the step only when
 * allowed, and reports whether it did.
 */
namespace pelvario.utils
{
    internal static class UndoRedoExtensions {
        public static bool try_undo(this IUndoRedo undo_redo) {
            if (undo_redo.can_undo) {
                undo_redo.undo();
                return true;
            }
            return false;
        }

        public static bool try_redo(this IUndoRedo undo_redo) {
            if (undo_redo.can_redo) {
                undo_redo.redo();
                return true;
            }
            return false;
        }
    }
}
