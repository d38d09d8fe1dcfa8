/*
 * Attached New and Delete properties that route the built-in ApplicationCommands.New and
 * ApplicationCommands.Delete on an element to an arbitrary ICommand. Setting either property
 * creates a BoundCommand, which adds a CommandBinding to the element. That BoundCommand is stored
 * in a private read-only attached property whose change callback receives the replaced value.
 * BoundCommand.Dispose removes its binding from the element. Clearing the public property stores
 * null in the same slot.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace pelvario.ui
{
    public static class BoundCommands
    {
        #region New

        public static readonly DependencyProperty NewProperty = DependencyProperty.RegisterAttached(
            "New",
            typeof(ICommand),
            typeof(BoundCommands),
            new PropertyMetadata(
                null,
                new PropertyChangedCallback(OnNewChanged)));

        /// <summary>
        /// Write access stays private through the key, and only OnNewChanged sets it. The change
        /// callback is passed both the previous and the new BoundCommand.
        /// </summary>
        private static readonly DependencyPropertyKey NewBoundCommandPropertyKey = DependencyProperty.RegisterAttachedReadOnly(
            "NewBoundCommand",
            typeof(IDisposable),
            typeof(BoundCommands),
            new PropertyMetadata(
                null,
                new PropertyChangedCallback(FrameworkElementLifeDependencyHelper.DisposeOld)));

        /// <summary>
        /// This read-only handle is exposed internally so other code can read the current binding
        /// without being able to write it.
        /// </summary>
        internal static readonly DependencyProperty NewBoundCommandProperty = NewBoundCommandPropertyKey.DependencyProperty;

        /// <summary>
        /// A value that is not an ICommand is treated like null, and the cast requires d to be a
        /// UIElement.
        /// </summary>
        private static void OnNewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var command = e.NewValue as ICommand;
            // Each change builds a fresh BoundCommand. The earlier binding remains in the
            // element's CommandBindings until that BoundCommand's Dispose removes it.
            SetNewBoundCommand(d, command == null ? null : new BoundCommand((UIElement)d, ApplicationCommands.New, command));
        }

        public static ICommand GetNew(UIElement el)
        {
            return el.GetValue(NewProperty) as ICommand;
        }

        public static void SetNew(UIElement el, ICommand value)
        {
            el.SetValue(NewProperty, value);
        }

        internal static IDisposable GetNewBoundCommand(DependencyObject d)
        {
            return d.GetValue(NewBoundCommandProperty) as IDisposable;
        }

        private static void SetNewBoundCommand(DependencyObject d, BoundCommand value)
        {
            d.SetValue(NewBoundCommandPropertyKey, value);
        }

        #endregion

        #region Delete

        public static readonly DependencyProperty DeleteProperty = DependencyProperty.RegisterAttached(
            "Delete",
            typeof(ICommand),
            typeof(BoundCommands),
            new PropertyMetadata(
                null,
                new PropertyChangedCallback(OnDeleteChanged)));

        private static readonly DependencyPropertyKey DeleteBoundCommandPropertyKey = DependencyProperty.RegisterAttachedReadOnly(
            "DeleteBoundCommand",
            typeof(IDisposable),
            typeof(BoundCommands),
            new PropertyMetadata(
                null,
                new PropertyChangedCallback(FrameworkElementLifeDependencyHelper.DisposeOld)));

        internal static readonly DependencyProperty DeleteBoundCommandProperty = DeleteBoundCommandPropertyKey.DependencyProperty;

        /// <summary>
        /// Mirrors OnNewChanged, but for ApplicationCommands.Delete.
        /// </summary>
        private static void OnDeleteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var command = e.NewValue as ICommand;
            SetDeleteBoundCommand(d, command == null ? null : new BoundCommand((UIElement)d, ApplicationCommands.Delete, command));
        }

        public static ICommand GetDelete(UIElement el)
        {
            return el.GetValue(DeleteProperty) as ICommand;
        }

        public static void SetDelete(UIElement el, ICommand value)
        {
            el.SetValue(DeleteProperty, value);
        }

        internal static IDisposable GetDeleteBoundCommand(DependencyObject d)
        {
            return d.GetValue(DeleteBoundCommandProperty) as IDisposable;
        }

        private static void SetDeleteBoundCommand(DependencyObject d, BoundCommand value)
        {
            d.SetValue(DeleteBoundCommandPropertyKey, value);
        }

        #endregion

        #region BoundCommand

        /// <summary>
        /// Holds one CommandBinding from a routed UI command to an ICommand on one element, and its
        /// handlers forward the routed parameter unchanged.
        /// </summary>
        private class BoundCommand : IDisposable
        {
            readonly ICommand _command;
            readonly UIElement _el;
            readonly CommandBinding _command_binding;

            public BoundCommand(UIElement el, RoutedUICommand ruic, ICommand command)
            {
                _command = command;
                _el = el;
                // Assigning the field inside the Add call keeps the exact instance that Remove
                // needs in Dispose.
                _el.CommandBindings.Add(_command_binding = new CommandBinding(ruic, _executed, _can_execute));
            }

            void _can_execute(object sender, CanExecuteRoutedEventArgs e)
            {
                // The routed command's enabled state comes straight from the wrapped command,
                // evaluated for the same parameter.
                e.CanExecute = _command.CanExecute(e.Parameter);
            }

            void _executed(object sender, ExecutedRoutedEventArgs e)
            {
                _command.Execute(e.Parameter);
            }

            public void Dispose()
            {
                _el.CommandBindings.Remove(_command_binding);
            }
        }
    }

    #endregion
}
