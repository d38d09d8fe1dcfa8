/*
 * Attached properties that bind an ICommand to a left double-click or to the Return key on any
 * UIElement, each with a companion parameter property. Setting a command property rebuilds the
 * element's input binding for that gesture. The binding's CommandParameter follows the companion
 * property through a data binding on the same element, so the parameter can change later without
 * resetting the command.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace pelvario.ui
{
    public static class AttachedCommands
    {
        #region DoubleClick

        public static readonly DependencyProperty DoubleClickProperty = DependencyProperty.RegisterAttached(
            "DoubleClick",
            typeof(ICommand),
            typeof(AttachedCommands),
            new PropertyMetadata(
                new PropertyChangedCallback(OnDoubleClickChanged)
            ));

        public static readonly DependencyProperty DoubleClickParameterProperty =
            DependencyProperty.RegisterAttached("DoubleClickParameter", typeof(object), typeof(AttachedCommands));

        /// <summary>
        /// This runs on every change of DoubleClick, including a change to null. The element must
        /// be a UIElement, because any other DependencyObject fails the cast.
        /// </summary>
        private static void OnDoubleClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var el = (UIElement)d;

            // The clear step always runs before any new binding is added, and when the new value
            // is null or not a command it is the only step.
            el.ClearMouseBindings(MouseAction.LeftDoubleClick);

            if (e.NewValue is ICommand command)
            {
                var mouse_binding = new MouseBinding(
                    command,
                    new MouseGesture(MouseAction.LeftDoubleClick));

                // A binding with Source = d and a path to the attached property keeps
                // CommandParameter in sync with DoubleClickParameter on this element, whether that
                // property is set before or after the command.
                BindingOperations.SetBinding(
                    mouse_binding,
                    InputBinding.CommandParameterProperty,
                    new Binding
                    {
                        Path = new PropertyPath(DoubleClickParameterProperty),
                        Source = d
                    });

                el.InputBindings.Add(mouse_binding);
            }
        }

        /// <summary>
        /// Returns null when the property is unset or when the stored value is not an ICommand.
        /// </summary>
        public static ICommand GetDoubleClick(DependencyObject target)
        {
            return target.GetValue(DoubleClickProperty) as ICommand;
        }

        public static void SetDoubleClick(DependencyObject target, ICommand value)
        {
            target.SetValue(DoubleClickProperty, value);
        }

        public static object GetDoubleClickParameter(DependencyObject target)
        {
            return target.GetValue(DoubleClickParameterProperty);
        }

        public static void SetDoubleClickParameter(DependencyObject target, object value)
        {
            target.SetValue(DoubleClickParameterProperty, value);
        }

        #endregion

        #region Enter

        public static readonly DependencyProperty EnterProperty = DependencyProperty.RegisterAttached(
            "Enter",
            typeof(ICommand),
            typeof(AttachedCommands),
            new PropertyMetadata(
                new PropertyChangedCallback(OnEnterChanged)
            ));

        public static readonly DependencyProperty EnterParameterProperty =
            DependencyProperty.RegisterAttached("EnterParameter", typeof(object), typeof(AttachedCommands));

        /// <summary>
        /// Follows the same pattern as double-click, but binds Return with no modifiers, so
        /// Shift+Return or Ctrl+Return do not match the gesture.
        /// </summary>
        private static void OnEnterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var el = (UIElement)d;

            el.ClearKeyBindings(System.Windows.Input.Key.Return);

            if (e.NewValue is ICommand command)
            {
                var key_binding = new KeyBinding(
                    command,
                    Key.Return,
                    ModifierKeys.None);

                // The command parameter follows EnterParameter on the same element through this
                // binding.
                BindingOperations.SetBinding(
                    key_binding,
                    InputBinding.CommandParameterProperty,
                    new Binding
                    {
                        Path = new PropertyPath(EnterParameterProperty),
                        Source = d
                    });

                el.InputBindings.Add(key_binding);
            }
        }

        public static ICommand GetEnter(DependencyObject d)
        {
            return d.GetValue(EnterProperty) as ICommand;
        }

        public static void SetEnter(DependencyObject d, ICommand value)
        {
            d.SetValue(EnterProperty, value);
        }

        public static object GetEnterParameter(DependencyObject d)
        {
            return d.GetValue(EnterParameterProperty);
        }

        public static void SetEnterParameter(DependencyObject d, object value)
        {
            d.SetValue(EnterParameterProperty, value);
        }
        #endregion
    }
}
