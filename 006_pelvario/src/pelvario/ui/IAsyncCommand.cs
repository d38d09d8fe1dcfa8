using System.Threading.Tasks;
using System.Windows.Input;

namespace pelvario.ui
{
    /// <summary>
    /// Execute differs from ICommand.Execute only in its return type, so one of them must be
    /// implemented explicitly.
    /// </summary>
    internal interface IAsyncCommand: ICommand
    {
        Task Execute(object parameter);
        bool is_executing { get; }
        bool allow_concurrent_executions { get; }
    }

    internal static class CommandExtensions
    {
        /// <summary>Runs the command and completes when it has: an IAsyncCommand's task, else at once.</summary>
        public static Task ExecuteAsync(this ICommand command, object parameter)
        {
            if (command is IAsyncCommand async_command) return async_command.Execute(parameter);
            command.Execute(parameter);
            return Task.CompletedTask;
        }
    }
}
