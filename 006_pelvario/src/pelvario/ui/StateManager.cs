using System;
using System.Windows;

namespace pelvario.ui
{
    public static class StateManager
    {
        /// <summary>
        /// Moves the element to the named state of the visual state groups set on the element
        /// itself; use_transitions tells whether to play the state's transitions.
        /// </summary>
        public static bool GoToState(FrameworkElement element, string state_name, Func<FrameworkElement, bool> use_transitions) =>
            VisualStateManager.GoToElementState(element, state_name, use_transitions(element));
    }
}
