using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace pelvario.ui.shell
{
    /// <summary>
    /// A Popup that tells the elements around it when it opens and closes, by the bubbling routed
    /// events OpenedEvent and ClosedEvent (a grid, for one, keeps its edit while a popup in a cell
    /// is open).
    /// </summary>
    public class PopupControl : Popup
    {
        public static readonly RoutedEvent OpenedEvent = EventManager.RegisterRoutedEvent("Opened", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PopupControl));
        public static readonly RoutedEvent ClosedEvent = EventManager.RegisterRoutedEvent("Closed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PopupControl));

        /// <summary>
        /// Opens this popup from open_cmd_source (PopupViewController.attach).
        /// </summary>
        public IDisposable attach(ButtonBase open_cmd_source, bool auto_focus_popup_root_on_open = false) =>
            pelvario.ui.controls.PopupViewController.attach(this, open_cmd_source, auto_focus_popup_root_on_open);

        /// <summary>
        /// Raised when IsOpen turns true/false, so a subclass that overrides OnOpened/OnClosed
        /// (ContractPickerPopup) still raises them.
        /// </summary>
        static PopupControl() =>
            IsOpenProperty.OverrideMetadata(typeof(PopupControl), new FrameworkPropertyMetadata((d, e) =>
                ((PopupControl)d).RaiseEvent(new RoutedEventArgs((bool)e.NewValue ? OpenedEvent : ClosedEvent, d))));

        public new event RoutedEventHandler Opened { add => AddHandler(OpenedEvent, value); remove => RemoveHandler(OpenedEvent, value); }
        public new event RoutedEventHandler Closed { add => AddHandler(ClosedEvent, value); remove => RemoveHandler(ClosedEvent, value); }
    }
}
