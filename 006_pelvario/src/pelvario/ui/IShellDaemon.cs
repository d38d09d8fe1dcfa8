namespace pelvario.ui
{
    /// <summary>
    /// A part of the shell that runs in the background, with no module or window of its own. The
    /// shell makes every exported daemon at start and disposes those that are IDisposable at exit.
    /// </summary>
    public interface IShellDaemon
    {
    }

    /// <summary>
    /// A module whose actions change while the shell runs, so the launcher rebuilds its menu each
    /// time the menu opens.
    /// </summary>
    public interface ILazyMenuModule : IShellModule
    {
    }
}
