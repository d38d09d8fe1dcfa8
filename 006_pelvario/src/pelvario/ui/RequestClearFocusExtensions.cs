/*
 * Attaches a callback to the source's request_clear_focus event and returns a handle whose
 * disposal detaches that same callback; hidden from editor browsing.
 */
using System.ComponentModel;
using System;

namespace pelvario.ui
{
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    static class RequestClearFocusExtensions
    {
        public static IDisposable subscribe(this IRequestClearFocus source, Action<(bool should_defeat_accessibility, bool set_focus_to_parent_if_possible)> callback)
        {
            source.request_clear_focus += callback;

            return Disposable.Create(() => source.request_clear_focus -= callback);
        }
    }
}
