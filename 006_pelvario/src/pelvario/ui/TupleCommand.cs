/*
 * Implements commands that take two or three typed values as one Tuple. The parameter can already
 * be a matching tuple or a comma-separated string, such as a XAML CommandParameter. ParseParams
 * turns it into a tuple before both CanExecute and Execute, and TupleCommandUtility.convert
 * converts each text piece to its type.
 */
using System;
using System.Windows.Input;
using System.Reactive.Linq;

namespace pelvario.ui {
  static class TupleCommandUtility {
    internal static T convert<T>(string input) {
      if (typeof(T) == typeof(bool)) {
        // For bool, text is trimmed and lowercased. Only "0" and "false" give false, so " False "
        // gives false, while "yes" or an empty piece gives true.
        var i = input.Trim().ToLower();
        return (T)(object)(i != "0" && i != "false");
      }

      // Other types use Convert.ChangeType with the current culture, and a piece that cannot be
      // converted throws.
      return (T)Convert.ChangeType(input, typeof(T));
    }
  }

  /// <summary>Commands which pass 2 parameters via their 2 element tuple.</summary>
  public class TupleCommand<T1, T2> : IRaiseCanExecuteChangedCommand, ICommand {
    public event EventHandler CanExecuteChanged;
    private Func<Tuple<T1, T2>, bool> _can_execute;
    private Action<Tuple<T1, T2>> _execute;

    public TupleCommand(Action<Tuple<T1, T2>> exec, Func<Tuple<T1, T2>, bool> can_exec) {
      this._execute = exec;
      this._can_execute = can_exec;
    }

    public TupleCommand(Action<Tuple<T1, T2>> exec) : this(exec, null) { }

    public bool CanExecute(object parameter) {
      // Parsing happens here too, so a malformed string throws from CanExecute, not only from
      // Execute.
      return _can_execute == null || _can_execute(ParseParams(parameter));
    }

    static Tuple<T1, T2> ParseParams(object parameter) {
      // A null parameter reaches both delegates as a null tuple, so they must handle null.
      if (parameter == null) { return null; }

      if (parameter is Tuple<T1, T2>) {
        return (Tuple<T1, T2>)parameter;
      } else {
        // Splits on every comma, so "3,true" for TupleCommand<int,bool> gives Tuple(3, true). A
        // text piece containing a comma changes the count and throws.
        var parts = parameter.ToString().Split(',');
        if (parts.Length != 2) {
          throw new ArgumentException("Insufficient arguments in TupleCommand parameter.  " +
              $"Expected {typeof(T1)},{typeof(T2)}");
        }
        return Tuple.Create(TupleCommandUtility.convert<T1>(parts[0]),
            TupleCommandUtility.convert<T2>(parts[1]));
      }
    }

    public void Execute(object parameter) {
      _execute(ParseParams(parameter));
    }

    public void RaiseCanExecuteChanged() {
      // Sends null as the EventArgs to every handler.
      if (CanExecuteChanged != null) { CanExecuteChanged(this, null); }
    }
  }

  /// <summary>Commands which pass 3 parameters via their 3 element tuple.</summary>
  public class TupleCommand<T1, T2, T3> : IRaiseCanExecuteChangedCommand, ICommand {
    public event EventHandler CanExecuteChanged;
    private Func<Tuple<T1, T2, T3>, bool> _can_execute;
    private Action<Tuple<T1, T2, T3>> _execute;

    public TupleCommand(Action<Tuple<T1, T2, T3>> exec, Func<Tuple<T1, T2, T3>, bool> can_exec) {
      this._execute = exec;
      this._can_execute = can_exec;
    }

    public TupleCommand(Action<Tuple<T1, T2, T3>> exec) : this(exec, null) { }

    public bool CanExecute(object parameter) {
      return _can_execute == null || _can_execute(ParseParams(parameter));
    }

    static Tuple<T1, T2, T3> ParseParams(object parameter) {
      // Same rules as the two-value form, except the string must split into exactly three pieces.
      if (parameter == null) { return null; }

      if (parameter is Tuple<T1, T2, T3>) {
        return (Tuple<T1, T2, T3>)parameter;
      } else {
        var parts = parameter.ToString().Split(',');
        if (parts.Length != 3) {
          throw new ArgumentException("Insufficient arguments in TupleCommand parameter.  " +
              $"Expected {typeof(T1)},{typeof(T2)},{typeof(T3)}");
        }
        return Tuple.Create(TupleCommandUtility.convert<T1>(parts[0]),
            TupleCommandUtility.convert<T2>(parts[1]),
            TupleCommandUtility.convert<T3>(parts[2]));
      }
    }

    public void Execute(object parameter) {
      _execute(ParseParams(parameter));
    }

    public void RaiseCanExecuteChanged() {
      // Sends null as the EventArgs, as the two-value form does.
      if (CanExecuteChanged != null) { CanExecuteChanged(this, null); }
    }
  }
}
