/*
 * Closes the popup in three ways. StaysOpen is off, so WPF closes it when focus moves away. Escape
 * runs the Close command, which sets IsOpen to false. OnMouseDown closes it on presses over the
 * popup or its child. A child implementing IRequestViewClose can also close it.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace pelvario.ui.controls
{
    /// <summary>
    /// Popup that closes itself on an unhandled mouse press, on Escape, or when focus is lost.
    /// 
    /// I.e.: cuztom pelvario dropdown thingee
    /// </summary>
    class AutoClosePopup : Popup
    {
        /// <summary>
        /// Cast content to FrameworkElement
        /// </summary>
        public new FrameworkElement Child
        {
            // Returns null when the content is not a FrameworkElement.
            get => base.Child as FrameworkElement;

            set
            {
                var old_child = Child;

                base.Child = value;

                hook_child_events(value);
            }
        }

        private void hook_child_events(FrameworkElement fe)
        {
            MouseDown += OnMouseDown;

            if (fe == null)
                return;

            fe.MouseDown += OnMouseDown;

            if (fe is IRequestViewClose rvc)
            {
                rvc.RequestClose += (o, _) =>
                {
                    IsOpen = false;
                };
            }
        }

        public AutoClosePopup()
        {
            StaysOpen = false;

            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, (o, _) =>
            {
                IsOpen = false;
            }));

            InputBindings.Add(new KeyBinding(ApplicationCommands.Close, Key.Escape, ModifierKeys.None));
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A middle-button press on the popup itself closes it even if a handler took it; any
            // other press closes it only when left unhandled.
            if (sender == this && e.MiddleButton == MouseButtonState.Pressed)
            {
                IsOpen = false;
            }
            else if(!e.Handled)
            {
                IsOpen = false;
            }
        }
    }
}
