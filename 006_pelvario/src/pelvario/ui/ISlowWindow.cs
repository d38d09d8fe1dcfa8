using System.Windows.Threading;

namespace pelvario.ui
{
    // Starts running on its own thread, a fresh UI thread dedicated to a slow window
    public interface ISlowWindow : IShellWindow
    {
        /// <summary>
        /// The hook for setup that must run on the window's own thread.
        /// </summary>
        void thread_init();
    }
}
