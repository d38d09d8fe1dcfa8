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
}
