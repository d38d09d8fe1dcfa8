using System.Windows.Threading;

namespace pelvario.ui
{
    // Any program on the app can interact with this, not owned by any particular module
    // Useful for common things like logs, common status, etc
    public interface ISharedWindow: ISlowWindow
    {
        /// <summary>
        /// A string, matching the string ids that IShellThreadFactory.get_dispatcher takes.
        /// </summary>
        string thread_id { get; }
    }
}
