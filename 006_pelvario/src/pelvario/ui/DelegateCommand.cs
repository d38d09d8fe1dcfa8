/*
 * Implements ICommand by forwarding to delegates supplied by the caller. Each incoming parameter
 * passes through ConvertUtils.try_convert to T before it reaches either delegate. The non-generic
 * subclass adapts parameterless actions by discarding the parameter.
 */
using System;
using System.Windows.Input;
using pelvario.utils;

namespace pelvario.ui {
  public class DelegateCommand<T> : ICommand, IRaiseCanExecuteChangedCommand {
    public void RaiseCanExecuteChanged() {
      // Passes null rather than EventArgs.Empty, so handlers must not rely on a non-null argument.
      CanExecuteChanged?.Invoke(this, null);
    }

    protected DelegateCommand() { }

    public DelegateCommand(Action<T> execute, Func<T, bool> can_execute) {
      this._execute = execute;
      this._can_execute = can_execute;
    }

    public DelegateCommand(Action<T> execute) {
      this._execute = execute;
    }

    public bool CanExecute(object parameter) { 
      // When no can_execute delegate was given, the command is always enabled.
      return _can_execute == null || _can_execute(ConvertUtils.try_convert<T>(parameter));
    }
    public event EventHandler CanExecuteChanged;

    public void Execute(object parameter) { 
      _execute(ConvertUtils.try_convert<T>(parameter));
    }

    protected Func<T, bool> _can_execute;
    protected Action<T> _execute;
  }

  public class DelegateCommand : DelegateCommand<object> {
    /// <summary>
    /// Each read builds a new no-op command, so two reads never return the same instance.
    /// </summary>
    public static DelegateCommand empty { get { return new DelegateCommand(() => { }); } }

    public DelegateCommand(Action execute) : this(_ => execute()) { }
    public DelegateCommand(Action execute, Func<bool> can_execute)
      : this(_ => execute(), _ => can_execute()) { }

    public DelegateCommand(Action<object> execute) : base(execute) { }
    public DelegateCommand(Action<object> execute, 
        Func<object, bool> can_execute) : base(execute, can_execute) { }
  }
}
