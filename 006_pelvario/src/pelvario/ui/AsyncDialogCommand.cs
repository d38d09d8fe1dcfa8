/*
 * Opens a window produced by an asynchronous factory and keeps at most one such window open per
 * command instance. Execute first closes the window from the previous run. It then marks the
 * command busy, so CanExecute reports false while the factory is awaited. Finally it shows the
 * result, optionally near the mouse, and stores a disposable that closes it. Dispose and the next
 * Execute both close the window through that stored disposable. The two-parameter subclass adapts
 * parameterless factories and predicates to the object-typed base.
 */
using System;
using pelvario.utils;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using briribex;

namespace pelvario.ui
{
    public class AsyncDialogCommand<T, TTask, TWindow> : IDialogCommand
        where TWindow : Window
        where TTask : Task
    {
        private readonly Func<T, bool> _can_execute;
        private readonly Func<T, Task<TWindow?>> _factory;

        private int? _off_x;
        private int? _off_y;

        private IDisposable? _window;

        /// <summary>
        /// This flag is true from the start of Execute until its finally block, so the command
        /// stays disabled while the factory task is pending.
        /// </summary>
        bool _is_executing;

        public AsyncDialogCommand(Func<T, Task<TWindow?>> factory, Func<T, bool> can_execute)
            : this(factory, can_execute, null, null)
        {
        }

        public AsyncDialogCommand(
            Func<T, Task<TWindow?>> factory,
            Func<T, bool> can_execute,
            int? off_x,
            int? off_y)
        {
            _factory = factory;
            _can_execute = can_execute;

            _off_x = off_x;
            _off_y = off_y;
        }

        #region ICommand

        public event EventHandler? CanExecuteChanged;

        /// <summary>
        /// A null predicate counts as always true, but the busy flag still takes precedence.
        /// </summary>
        public bool CanExecute(object parameter) => !_is_executing && (_can_execute == null || _can_execute(parameter.try_convert<T>()!));

        public void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, new EventArgs());
            }
        }

        //async so that the command frontend ends instantly without triggering a new command
        public async void Execute(object parameter)
        {
            // Closing the previous window before creating a new one keeps a single window per
            // command, because the same field is reused below.
            Disposable.dispose(ref _window);

            _is_executing = true;
            RaiseCanExecuteChanged();

            try
            {
                var w = await _factory(parameter.try_convert<T>());

                if (w != null)
                {
                    // Both offsets must be set. With off_x = 10 and off_y null, no move happens
                    // and the window opens wherever Show places it.
                    if (_off_x.HasValue && _off_y.HasValue)
                    {
                        w.move_to_mouse(_off_x.Value, _off_y.Value);
                    }

                    w.Show();

                    // After a successful Close, the closure clears w so that a second dispose call
                    // does nothing. If Close fails, the error is logged and w stays set.
                    _window = Disposable.Create(() =>
                    {
                        if (w != null)
                        {
                            try
                            {
                                w.Close();
                                w = null;
                            }
                            catch (Exception ex)
                            {
                                Log.Ui
                                   .Warn($"{GetType()} error while attempting to Close window" +
                                         $" of Type {typeof(TWindow)} on Dispose: {ex.Message}");
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                // Failures from the factory or from Show are logged and swallowed, and the finally
                // block still clears the busy flag.
                Log.Ui.Warn($"{GetType()} error while attempting to launch window of type {typeof(TWindow)}: {ex.Message}");
                return;
            }
            finally
            {
                _is_executing = false;
                RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Disposable.dispose(ref _window);
        }

        #endregion
    }

    public class AsyncDialogCommand<TTask, TWindow> : AsyncDialogCommand<object, TTask, TWindow>
        where TWindow : Window
        where TTask : Task
    {
        public AsyncDialogCommand(Func<Task<TWindow?>> factory)
            : this(factory, () => true)
        {
        }

        /// <summary>
        /// Both parameterless delegates are wrapped, so the command parameter is ignored.
        /// </summary>
        public AsyncDialogCommand(Func<Task<TWindow?>> factory, Func<bool> can_execute)
            : this(_ => factory(), _ => can_execute())
        {
        }

        public AsyncDialogCommand(Func<object, Task<TWindow?>> factory, Func<object, bool> can_execute)
            : base(factory, can_execute)
        {
        }
    }
}
