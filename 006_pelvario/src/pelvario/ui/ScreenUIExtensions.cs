using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace pelvario.ui
{
    /// <summary>
    /// Input bindings, commands, edit views and load-time helpers of the screens.
    /// </summary>
    internal static class ScreenUIExtensions
    {
        public static void ClearMouseBindings(this UIElement element, MouseAction action)
        {
            foreach (var b in element.InputBindings.OfType<MouseBinding>().Where(b => (b.Gesture as MouseGesture)?.MouseAction == action).ToList())
                element.InputBindings.Remove(b);
        }

        /// <summary>
        /// Adds the bindings (copied onto a control's parts, as well as left on the control).
        /// </summary>
        public static void AddRange(this InputBindingCollection bindings, System.Collections.Generic.IEnumerable<InputBinding> items)
        {
            foreach (var b in items.ToList())
                bindings.Add(b);
        }

        /// <summary>
        /// Calls handler on each text change until the result is disposed.
        /// </summary>
        public static IDisposable SubscribeTextChanged(this System.Windows.Controls.TextBox text_box, System.Windows.Controls.TextChangedEventHandler handler)
        {
            text_box.TextChanged += handler;
            return Disposable.Create(() => text_box.TextChanged -= handler);
        }

        public static void ClearKeyBindings(this UIElement element, Key key)
        {
            foreach (var b in element.InputBindings.OfType<KeyBinding>().Where(b => b.Key == key).ToList())
                element.InputBindings.Remove(b);
        }

        /// <summary>
        /// Executes the command when it can; true when it did.
        /// </summary>
        public static bool TryExecuteIfCan(this ICommand command, object parameter)
        {
            if (command == null || !command.CanExecute(parameter)) return false;
            command.Execute(parameter);
            return true;
        }

        /// <summary>
        /// Commits the item being added or edited, if any.
        /// </summary>
        public static void CommitAny(this IEditableCollectionView view)
        {
            if (view.IsAddingNew) view.CommitNew();
            if (view.IsEditingItem) view.CommitEdit();
        }

        public static void CancelAny(this IEditableCollectionView view)
        {
            if (view.IsAddingNew) view.CancelNew();
            if (view.IsEditingItem && view.CanCancelEdit) view.CancelEdit();
        }

        /// <summary>
        /// Calls connect on each load of the element (and now, when it is loaded and if_loaded),
        /// disposing what it returned (may be null) when the element unloads; disposing the result
        /// disconnects and stops.
        /// </summary>
        public static IDisposable ConnectOnLoaded(this FrameworkElement element, Func<IDisposable> connect, bool if_loaded)
        {
            IDisposable connection = null;
            RoutedEventHandler loaded = (s, e) => { Disposable.dispose(ref connection); connection = connect(); };
            RoutedEventHandler unloaded = (s, e) => Disposable.dispose(ref connection);
            element.Loaded += loaded;
            element.Unloaded += unloaded;
            if (if_loaded && element.IsLoaded) loaded(element, null);
            return Disposable.Create(() =>
            {
                element.Loaded -= loaded;
                element.Unloaded -= unloaded;
                Disposable.dispose(ref connection);
            });
        }

        /// <summary>
        /// Runs action now when the element is loaded, else once when it loads and still_wanted
        /// says it is still wanted.
        /// </summary>
        public static void InvokeOnLoaded(this FrameworkElement element, Action action, Func<bool> still_wanted)
        {
            if (element.IsLoaded)
            {
                action();
                return;
            }
            RoutedEventHandler loaded = null;
            loaded = (s, e) =>
            {
                element.Loaded -= loaded;
                if (still_wanted()) action();
            };
            element.Loaded += loaded;
        }
    }

    /// <summary>
    /// Puts an adorner on (and takes it off) the adorner layer of the element it adorns.
    /// </summary>
    internal static partial class AdornerHelper
    {
        /// <summary>
        /// A new adorner from factory on each load of element, taken off when it unloads; disposing
        /// the result takes the current one off and stops.
        /// </summary>
        public static IDisposable attach_continuously_on_loaded(Func<Adorner> factory, FrameworkElement element) =>
            element.ConnectOnLoaded(() =>
            {
                var adorner = factory();
                adorner.attach();
                return Disposable.Create(() => adorner.detach());
            }, true);

        public static void attach(this Adorner adorner) => AdornerLayer.GetAdornerLayer(adorner.AdornedElement)?.Add(adorner);

        public static void detach(this Adorner adorner) => AdornerLayer.GetAdornerLayer(adorner.AdornedElement)?.Remove(adorner);
    }

    internal static class ClipboardHelper
    {
        /// <summary>
        /// The clipboard may be held by another program for a moment: the copy is tried a few
        /// times before the failure is logged.
        /// </summary>
        public static void CopyTextToClipboard(string text)
        {
            for (var attempt = 0; ; ++attempt)
            {
                try
                {
                    Clipboard.SetText(text);
                    return;
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    if (attempt >= 3)
                    {
                        briribex.Log.Ui.Warn($"Copy to clipboard failed: {ex.Message}");
                        return;
                    }
                    System.Threading.Thread.Sleep(10);
                }
            }
        }
    }
}
