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
