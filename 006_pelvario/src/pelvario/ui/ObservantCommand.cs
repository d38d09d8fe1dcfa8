using System;
using System.Windows.Input;
using System.Reactive;

namespace pelvario.ui {
  /// <summary>
  /// Factory methods for constructing ICommands whose CanExecute states
  /// follow values pushed into an observer or emitted by IObservables.
  /// </summary>
  class ObservantCommand : ObservantCommand<object> {
    public ObservantCommand(Action execute) : base(_ => execute()) { }
    public ObservantCommand(Action<object> execute) : base(execute) { }

    /// <summary>
    /// Creates a command whose CanExecute state follows the bools pushed
    /// into the returned observer.
    /// </summary>
    public static ICommand create(
        Action execute, out IObserver<bool> observer) {
      var cmd = new ObservantCommand(execute);
      // The command itself is the observer, so each pushed bool sets CanExecute directly.
      observer = cmd;
      return cmd;
    }

    public static ICommand create<T>(
        Action<T> execute, Func<T, bool> get_can_execute, out IObserver<T> observer) {
      // Until the first value is pushed, execute receives default(T) and the command is disabled.
      T param = default(T);
      var can_execute = false;
      var cmd = new DelegateCommand(() => execute(param), () => can_execute);

      observer = new AnonymousObserver<T>(p => {
        param = p;
        // Raises CanExecuteChanged only on a flip, not on every pushed value.
        if (can_execute != get_can_execute(param)) {
          can_execute = !can_execute;
          cmd.RaiseCanExecuteChanged();
        }
      });

      return cmd;
    }

    public static ICommand create<T>(
        Action<T> execute,
        Func<T, IObservable<bool>> get_can_execute_source,
        out IObserver<T> observer) {
      T param = default(T);
      var can_execute = false;
      var cmd = new DelegateCommand(() => execute(param), () => can_execute);
      IDisposable can_execute_sub = null;
      // Completing the observer disposes the current can-execute subscription.
      observer = new AnonymousObserver<T>(p => {
        param = p;
        // Only the latest parameter's stream drives CanExecute. The previous value holds until the
        // new stream emits.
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
  /// A DelegateCommand whose CanExecute is the last bool pushed into it (false until then).
  /// </summary>
  class ObservantCommand<T> : DelegateCommand<T>, IObserver<bool> {
    public ObservantCommand(Action<T> execute) : base(execute) {
      _can_execute = _ => _can;
    }

    public void OnNext(bool value) {
      if (_can == value) return;
      _can = value;
      RaiseCanExecuteChanged();
    }

    public void OnError(Exception error) { }
    public void OnCompleted() { }

    bool _can;
  }
}
