using System;
using System.Threading.Tasks;

namespace pelvario.ui {
  /// <summary>
  /// The parameterless overloads ignore the command parameter. Overloads without a can-execute
  /// delegate always pass false for allow_concurrent_executions.
  /// </summary>
  class AsyncCommand : AsyncCommand<object> {
    /// <summary>Creates an AsyncCommand which takes no arguments.</summary>
    public AsyncCommand(Func<Task> execute)
      : base(_ => execute(), false) { }

    /// <summary>Creates an AsyncCommand which takes no arguments.</summary>
    public AsyncCommand(Func<Task> execute, Func<bool> can_execute,
        bool allow_concurrent_executions = false)
      : base(_ => execute(), _ => can_execute(), allow_concurrent_executions) { }

    /// <summary>Creates an AsyncCommand which takes in an object parameter.</summary>
    public AsyncCommand(Func<object, Task> execute)
      : base(execute, false) { }

    /// <summary>Creates an AsyncCommand which takes in an object parameter.</summary>
    public AsyncCommand(Func<object, Task> execute, Func<object, bool> can_execute,
        bool allow_concurrent_executions = false)
      : base(execute, can_execute, allow_concurrent_executions) { }
  }
}

namespace pelvario.ui {
  /// <summary>
  /// A command that runs an async delegate. While a run is pending the command cannot execute
  /// again unless allow_concurrent_executions; a failed run is logged.
  /// </summary>
  class AsyncCommand<T> : IAsyncCommand, IRaiseCanExecuteChangedCommand {
    public AsyncCommand(Func<T, Task> execute, bool allow_concurrent_executions)
      : this(execute, null, allow_concurrent_executions) { }

    public AsyncCommand(Func<T, Task> execute, Func<T, bool> can_execute,
        bool allow_concurrent_executions = false) {
      _execute = execute;
      _can_execute = can_execute;
      this.allow_concurrent_executions = allow_concurrent_executions;
    }

    public bool is_executing => _executing > 0;
    public bool allow_concurrent_executions { get; }

    public event EventHandler CanExecuteChanged;

    public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

    public bool CanExecute(object parameter) =>
      (allow_concurrent_executions || !is_executing) &&
      (_can_execute == null || _can_execute(pelvario.utils.ConvertUtils.try_convert<T>(parameter)));

    public async Task Execute(object parameter) {
      ++_executing;
      RaiseCanExecuteChanged();
      try {
        await _execute(pelvario.utils.ConvertUtils.try_convert<T>(parameter));
      }
      finally {
        --_executing;
        RaiseCanExecuteChanged();
      }
    }

    async void System.Windows.Input.ICommand.Execute(object parameter) {
      try {
        await Execute(parameter);
      }
      catch (Exception ex) {
        briribex.Log.Ui.Error($"{GetType().Name} failed: {ex}");
      }
    }

    protected Func<T, bool> _can_execute;
    readonly Func<T, Task> _execute;
    int _executing;
  }
}
