/*
 * A settable is_selected flag plus an event that carries a bool when selection changes.
 */
using System;

namespace pelvario.ui
{
    public interface ISelectable
    {
        event Action<bool> is_selected_changed;

        bool is_selected { get; set; }
    }
}
