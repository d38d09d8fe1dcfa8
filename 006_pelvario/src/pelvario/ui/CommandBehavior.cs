/*
 * An attached boolean that makes a Button or MenuItem re-query its command whenever its
 * CommandParameter changes. The change callback registers a property observer on the element. Each
 * observed parameter change then calls TryRaiseCanExecuteChanged on whatever command the element
 * holds at that moment.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace pelvario.ui
{
    public static class CommandBehavior
    {
        /// <summary>
        /// The default is false, and WPF invokes the callback only when the value actually changes,
        /// so assigning false on a fresh element registers nothing.
        /// </summary>
        public static readonly DependencyProperty RaiseCanExecuteWhenParameterChangedProperty =
            DependencyProperty.RegisterAttached("RaiseCanExecuteWhenParameterChanged",
                                                typeof(bool),
                                                typeof(CommandBehavior),
                                                new FrameworkPropertyMetadata(
                                                    false,
                                                    (d, dpc_args) =>
                                                    {
                                                        // The Button case matches Button and its subclasses.
                                                        // Other ButtonBase types such as ToggleButton, and
                                                        // any other element, fall through without an
                                                        // observer.
                                                        switch (d)
                                                        {
                                                            case Button button:
                                                            {
                                                                button.ObserveProperty(
                                                                    ButtonBase.CommandParameterProperty,
                                                                    (s, e) => { button.Command.TryRaiseCanExecuteChanged(); });

                                                                break;
                                                            }

                                                            case MenuItem menu_item:
                                                            {
                                                                // Observation goes through d, which is the same
                                                                // object as menu_item.
                                                                d.ObserveProperty(
                                                                    MenuItem.CommandParameterProperty,
                                                                    (s, e) => { menu_item.Command.TryRaiseCanExecuteChanged(); });

                                                                break;
                                                            }
                                                        }
                                                    }));

        public static bool GetRaiseCanExecuteWhenParameterChanged(DependencyObject target)
        {
            return (bool)target.GetValue(RaiseCanExecuteWhenParameterChangedProperty);
        }

        public static void SetRaiseCanExecuteWhenParameterChanged(DependencyObject target, bool value)
        {
            target.SetValue(RaiseCanExecuteWhenParameterChangedProperty, value);
        }
    }
}
