using System.Windows;

namespace pelvario.ui
{
    // If you are attaching this to a WPF element behavior this is the element you want to give mouse/keyboard focus
    public interface IAutoFocusTargetProvider
    {
        /// <summary>
        /// The flags below say what to do with Target: focus, keyboard focus, and mouse capture,
        /// and their releases.
        /// </summary>
        FrameworkElement Target         { get; }
        bool             Focus          { get; }
        bool             FocusKeyboard  { get; }
        bool             ReleaseKeyboard{ get; }
        bool             CaptureMouse  { get; }
        bool             ReleaseMouse  { get; }
    }

    /// <summary>
    /// Target is redeclared as T, hiding the FrameworkElement Target. Both must return the same
    /// element.
    /// </summary>
    public interface IAutoFocusTargetProvider<T> : IAutoFocusTargetProvider where T : FrameworkElement
    {
        new T Target { get; }
    }
}
