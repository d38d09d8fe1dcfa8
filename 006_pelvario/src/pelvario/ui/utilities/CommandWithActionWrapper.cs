namespace pelvario.ui.utilities
{
	using System;
	using System.Windows.Data;
	using System.Windows.Input;


	/// <summary>
	/// A helper class that lets you define a Command Action that wraps an existing command and something you want to always occur after
	/// that command has executed.
	/// </summary>
	internal static class CommandWithActionWrapper
	{
		public static IValueConverter mk_wrap_converter(Action action) 
			=> pelvario.ui.converters.ValueConverter.create((ICommand cmd)=>wrap(cmd,action));

		/// <summary>
		/// The action runs only after Execute returns without throwing. CanExecute and its change
		/// notifications come from the inner command.
		/// </summary>
		public static ICommand wrap(this ICommand command, Action action) {
			var wrapped_cmd = new DelegateCommand(parameter=> {
				command.Execute(parameter);
				action.Invoke();
			}, command.CanExecute);

			command.CanExecuteChanged += (sender, e)=>wrapped_cmd.RaiseCanExecuteChanged();
			return wrapped_cmd;
		}
	}
}
