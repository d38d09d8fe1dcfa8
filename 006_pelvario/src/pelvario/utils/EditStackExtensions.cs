/*
 * Restarts the history with the origin state as its only entry, at pos 1.
 */
namespace pelvario.utils
{
    internal static class EditStackExtensions {
        public static void reset<T>(this EditStack<T> edit_stack, T origin_state) {
            edit_stack.clear();
            edit_stack.push(origin_state);
        }
    }
}
