/*
 * Helpers for WPF commands: a menu-style label built from a title and its key gesture, a wrapper
 * whose command parameter comes from an observable stream, and checking or running the command of
 * an ICommandSource with routed-command targeting.
 */
namespace pelvario.ui.utilities
{
	using briribex;
	using System;
	using System.Windows;
	using System.Windows.Input;


	internal static class CommandHelper
	{
		/// <summary>
		/// With a gesture the result reads like "Save (Ctrl+S)", the gesture text taken in the
		/// current culture; a null gesture leaves just the title.
		/// </summary>
		public static string fmt(string title, KeyGesture key_gesture) => null!=key_gesture ? string.Format("{0} ({1})", title,key_gesture.GetDisplayStringForCulture(System.Globalization.CultureInfo.CurrentCulture)) : title;

		public static readonly System.Windows.Data.IMultiValueConverter DescriptionConverter = pelvario.ui.converters.ValueConverter.create<string,KeyGesture,string>(fmt);

		/// <summary>
		/// The returned command runs command with the latest value pushed by param_source, and its
		/// CanExecute is false until the first value arrives. CanExecute is re-evaluated only when
		/// a value is pushed, and CanExecuteChanged fires on the first value or when the answer
		/// flips. Disposing the result ends the subscription and, when dispose_command_on_dispose
		/// is set, also disposes command.
		/// </summary>
		public static IDisposable bind_param_source<T>(ICommand command, System.IObservable<T> param_source, out ICommand bound_cmd, bool dispose_command_on_dispose=false) {
			var initialized = false;
			var can_execute = false;
			var param       = default(T);

			var bcmd = new DelegateCommand(()=> {
				command.Execute(param);
			}, ()=>can_execute);

			bound_cmd = bcmd;

			var sub = param_source.Subscribe(p=> {
				param = p;

				if( !initialized ) {
					initialized = true;
					can_execute = command.CanExecute(p);
					bcmd.RaiseCanExecuteChanged();
				}
				else {
					if( can_execute!=command.CanExecute(p) ) {
						can_execute = !can_execute;
						bcmd.RaiseCanExecuteChanged();
					}
				}
			});

			if( !dispose_command_on_dispose )
				return sub;

			return Disposable.Create(()=> {
				Disposable.dispose(ref sub);
				(command as IDisposable)?.Dispose();
				command = null!;
			});
		}

		/// <summary>
		/// A routed command with no CommandTarget is checked against the source itself when the
		/// source is an IInputElement; a null Command gives false.
		/// </summary>
		public static bool CanExecuteCommandSource(ICommandSource commandSource) {
			ICommand command = commandSource.Command;
			if( null!=command ) {
				object? parameter       = commandSource.CommandParameter;
				IInputElement commandTarget = commandSource.CommandTarget;

				RoutedCommand? routedCommand = command as RoutedCommand;
				if( null!=routedCommand ) {
					if( null==commandTarget ) {
						commandTarget = commandSource as IInputElement;
					}

					return routedCommand.CanExecute(parameter, commandTarget);
				}

				return command.CanExecute(parameter);
			}

			return false;
		}

		public static void ExecuteCommandSource(ICommandSource commandSource) {
			ICommand command = commandSource.Command;
			if( null!=command ) {
				object? parameter       = commandSource.CommandParameter;
				IInputElement commandTarget = commandSource.CommandTarget;

				RoutedCommand? routedCommand = command as RoutedCommand;
				if( null!=routedCommand ) {
					if( null==commandTarget ) {
						commandTarget = commandSource as IInputElement;
					}

					if( routedCommand.CanExecute(parameter, commandTarget) ) {
						routedCommand.Execute(parameter, commandTarget);
					}
				}
				else if( command.CanExecute(parameter) ) {
					command.Execute(parameter);
				}
			}
		}
	}
}
