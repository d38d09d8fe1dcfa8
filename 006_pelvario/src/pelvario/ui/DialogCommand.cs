/*
 * Opens a non-modal window built by a synchronous factory and keeps at most one window per command
 * instance. Execute closes the previous window and creates the new one. It can dispose the
 * window's DataContext when the window closes, and it stores a disposable that closes the window.
 * It then positions the window near the mouse or centres it, and shows it. The non-generic
 * subclass adapts parameterless factories and predicates. CanExecuteChanged is raised only by an
 * explicit RaiseCanExecuteChanged call.
 */
using System;
using pelvario.utils;
using System.Windows;
using System.Windows.Input;
using briribex;

namespace pelvario.ui
{
    public class DialogCommand<T, TWindow> : IDialogCommand where TWindow : Window
    {
        private readonly Func<T, Window> _factory;
        /// <summary>
        /// When this is true, the view model held in DataContext at close time is disposed if it
        /// implements IDisposable.
        /// </summary>
        private readonly bool _try_dispose_vm_on_close;

        private int? _off_x;
        private int? _off_y;

        private IDisposable? _dialog;

        public DialogCommand(Func<T, TWindow> factory)
            : this(factory, _ => true)
        {
        }

        public DialogCommand(Func<T, TWindow> factory, Predicate<T> can_execute)
            : this(factory, can_execute, true)
        {
        }

        public DialogCommand(Func<T, TWindow> factory, Predicate<T> can_execute, bool try_dispose_vm_on_close)
            : this(factory, can_execute, try_dispose_vm_on_close, null, null)
        {
        }

        public DialogCommand(Func<T, TWindow> factory, Predicate<T> can_execute, bool try_dispose_vm_on_close, int off_x, int off_y)
            : this(factory, can_execute, try_dispose_vm_on_close, (int?)off_x, (int?)off_y)
        {
        }

        /// <summary>
        /// The factory is typed to Window so that the public Func&lt;T, TWindow&gt; arguments pass
        /// through by delegate covariance.
        /// </summary>
        DialogCommand(Func<T, Window> factory, Predicate<T> can_execute, bool try_dispose_vm_on_close, int? off_x, int? off_y)
        {
            _factory = factory;
            this.can_execute = can_execute;
            _try_dispose_vm_on_close = try_dispose_vm_on_close;
            _off_x = off_x;
            _off_y = off_y;
        }

        #region ICommand

        /// <summary>
        /// This can be set at any time, and null means always executable. Changing it does not
        /// raise CanExecuteChanged.
        /// </summary>
        public Predicate<T>? can_execute { get; set; }

        public bool CanExecute(object parameter)
        {
            return can_execute == null ||
                   can_execute.Invoke(parameter.try_convert<T>());
        }

        public event EventHandler? CanExecuteChanged;

        public void Execute(object parameter)
        {
            Disposable.dispose(ref _dialog);

            var w = _factory.Invoke(parameter.try_convert<T>());
            if (w != null)
            {
                if (_try_dispose_vm_on_close)
                {
                    // DataContext is read when Closed fires, so a view model assigned after this
                    // point is still disposed.
                    void handler(object? s, EventArgs e)
                    {
                        if (w.DataContext is IDisposable d)
                        {
                            d.Dispose();
                        }
                    }

                    w.Closed += handler;
                }

                // Errors thrown by Close are swallowed, and w is cleared afterwards in every case.
                _dialog = Disposable.Create(() =>
                {
                    try
                    {
                        w.Close();
                    }
                    catch
                    {
                    }
                    finally
                    {
                        w = null!;
                    }
                });

                // Both offsets are needed to move the window near the mouse; otherwise it is
                // centred on screen.
                if (_off_x.HasValue && _off_y.HasValue)
                {
                    w.move_to_mouse(_off_x.Value, _off_y.Value);
                }
                else
                {
                    w.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }

                // Show returns immediately, so Execute does not wait for the window to close.
                w.Show();
            }
        }

        public void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, new EventArgs());
            }
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Disposable.dispose(ref _dialog);
        }

        #endregion
    }

    /// <summary>
    /// Parameterless variants of the command. The first constructor chains to can-execute true and
    /// try_dispose_vm_on_close true, and DialogCommand(f, 10, 20) likewise keeps disposal on, with
    /// offsets 10 and 20.
    /// </summary>
    public class DialogCommand : DialogCommand<object, Window>
    {
        public DialogCommand(Func<Window> factory)
            : base(_ => factory())
        {
        }

        public DialogCommand(Func<Window> factory, int off_x, int off_y)
                    : base(_ => factory(), _ => true, true, off_x, off_y)
                {
                }

        public DialogCommand(Func<Window> factory, Func<bool> can_execute)
            : base(_ => factory(), _ => can_execute())
        {
        }

        public DialogCommand(Func<Window> factory, Func<bool> can_execute, bool try_dispose_vm_on_close)
            : base(_ => factory(), _ => can_execute(), try_dispose_vm_on_close)
        {
        }

        public DialogCommand(Func<Window> factory, Func<bool> can_execute, bool try_dispose_vm_on_close, int off_x, int off_y)
            : base(_ => factory(), _ => can_execute(), try_dispose_vm_on_close, off_x, off_y)
        {
        }
    }
}
