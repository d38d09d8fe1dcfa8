/*
 * Returns a WPF Dispatcher for a given string id.
 */
using System.Windows.Threading;

namespace pelvario.ui
{
    public interface IShellThreadFactory
    {
        Dispatcher get_dispatcher(string id);
    }
}
