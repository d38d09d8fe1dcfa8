using System;

namespace pelvario.ui
{
    // Indicates that a control can clear the focus (when it's passed show input_focus = false)
    // So that we can remove the carret (text editing typing thing) and avoid potential damage to text editors when they lose focus
    internal interface IRequestClearFocus
    {
        /// <summary>
        /// The tuple selects what to clear: keyboard focus, mouse, or both.
        /// </summary>
        event Action<(bool keyboard, bool mouse)> request_clear_focus;
    }
}
