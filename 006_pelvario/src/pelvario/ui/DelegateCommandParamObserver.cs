/*
 * Builds a command whose parameter and enabled state come from an observable. Each value the
 * source pushes becomes the argument for Execute and is re-checked with can_execute.
 * CanExecuteChanged fires only when that check flips. The argument WPF hands to CanExecute and
 * Execute is ignored.
 */
using System;
using System.Windows.Input;
using System.Reactive;

namespace pelvario.ui {
  static class DelegateCommandParamObserver {
    public static DelegateCommandParamObserver<T> Create<T>(
        IObservable<T> param_source, Action<T> execute, Func<T, bool> can_execute) {
      return new DelegateCommandParamObserver<T>(param_source, execute, can_execute);
    }
  }

  class DelegateCommandParamObserver<T> : ICommand, IDisposable {
    private readonly Action<T> _execute;

    private IDisposable _sub;
    private T _parameter;
    /// <summary>
    /// Starts false, so the command stays disabled until the source pushes a value that can_execute
    /// accepts.
    /// </summary>
    private bool _can_execute;

    public DelegateCommandParamObserver(
        IObservable<T> param_source,
        Action<T> execute,
        Func<T, bool> can_execute) {
      _execute = execute;
      _sub = param_source.Subscribe(p => {
        _parameter = p;
        if (_can_execute != can_execute(_parameter)) {
          _can_execute = !_can_execute;
          CanExecuteChanged?.Invoke(this, new EventArgs());
        }
      });
    }

    public event EventHandler CanExecuteChanged;

    public bool CanExecute(object superfluous) { return _can_execute; }

    public void Execute(object superfluous) { _execute(_parameter); }
    /// <summary>
    /// Ends the subscription, after which pushed values no longer reach the command.
    /// </summary>
    public void Dispose() { Disposable.dispose(ref _sub); }
  }
}
