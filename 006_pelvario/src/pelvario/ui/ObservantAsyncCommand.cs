/*
 * Builds async commands whose enabled state is driven from outside through an observer. The
 * simplest form is an AsyncCommand that takes pushed bools as its CanExecute value. The create<T>
 * factories instead hold the latest value in captured locals. The returned command runs execute on
 * that value and reports a can-execute flag the observer keeps current. Because each command is an
 * AsyncCommand, CanExecute is also false while a run is pending, unless concurrent runs are
 * allowed.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Reactive;

namespace pelvario.ui {
  /// <summary>
  /// Factory methods for constructing async ICommands whose CanExecute states
  /// follow values pushed into an observer or emitted by IObservables.
  /// </summary>
  class ObservantAsyncCommand : ObservantAsyncCommand<object> {
    public ObservantAsyncCommand(
        Func<Task> execute, bool allow_concurrent_executions = false)
      : base(_ => execute(), allow_concurrent_executions) { }

    public ObservantAsyncCommand(
        Func<object, Task> execute,
        bool allow_concurrent_executions = false)
      : base(execute, allow_concurrent_executions) { }

    /// <summary>
    /// Creates a command whose CanExecute state follows the bools pushed
    /// into the returned observer.
    /// </summary>
    public static ICommand create(
        Func<Task> execute, out IObserver<bool> observer) {
      var cmd = new ObservantAsyncCommand(execute);
      observer = cmd;
      return cmd;
    }

    public static ICommand create<T>(
        Func<T, Task> execute, Func<T, bool> get_can_execute, out IObserver<T> observer,
        bool allow_concurrent_executions = false) {
      // param and can_execute are locals shared by the command's lambdas and the observer. Each
      // push updates what the next Execute and CanExecute see.
      T param = default(T);
      var can_execute = false;
      var cmd = new AsyncCommand(() => execute(param), () => can_execute,
          allow_concurrent_executions);

      observer = new AnonymousObserver<T>(p => {
        param = p;
        // Raises the change event only on a flip. For example, pushes that give true, true, false
        // raise it twice.
        if (can_execute != get_can_execute(param)) {
          can_execute = !can_execute;
          cmd.RaiseCanExecuteChanged();
        }
      });

      return cmd;
    }

    public static ICommand create<T>(
        Func<T, Task> execute,
        Func<T, IObservable<bool>> get_can_execute_source,
        out IObserver<T> observer,
        bool allow_concurrent_executions = false) {
      T param = default(T);
      var can_execute = false;
      var cmd = new AsyncCommand(() => execute(param), () => can_execute,
          allow_concurrent_executions);
      IDisposable can_execute_sub = null;
      observer = new AnonymousObserver<T>(p => {
        param = p;
        // Drops the subscription for the previous value, so only the newest value's observable
        // drives can_execute. Completing the observer drops the last one as well.
        Disposable.dispose(ref can_execute_sub);
        can_execute_sub = get_can_execute_source(p).Subscribe(ce => {
          if (can_execute != ce) {
            can_execute = ce;
            cmd.RaiseCanExecuteChanged();
          }
        });
      }, () => Disposable.dispose(ref can_execute_sub));

      return cmd;
    }
  }
}

namespace pelvario.ui {
  /// <summary>
  /// An AsyncCommand whose CanExecute is the last bool pushed into it (false until then).
  /// </summary>
  class ObservantAsyncCommand<T> : AsyncCommand<T>, IObserver<bool> {
    public ObservantAsyncCommand(Func<T, Task> execute, bool allow_concurrent_executions = false)
      : base(execute, allow_concurrent_executions) {
      // Replaces the base delegate, which is null here, with a read of the latest pushed bool.
      _can_execute = _ => _can;
    }

    public void OnNext(bool value) {
      // A repeated value returns early, so CanExecuteChanged fires only on an actual change.
      if (_can == value) return;
      _can = value;
      RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Errors and completion are ignored, so the last pushed state stays in effect.
    /// </summary>
    public void OnError(Exception error) { }
    public void OnCompleted() { }

    bool _can;
  }
}
