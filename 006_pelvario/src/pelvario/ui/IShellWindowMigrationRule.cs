using shell = pelvario.ui.shell;

namespace pelvario.ui
{
    /// <summary>
    /// state is passed by ref, so a rule rewrites the caller's copy in place.
    /// </summary>
    public interface IShellWindowMigrationRule
    {
        // returns true if the rule applied and affected the state
        bool apply(ref shell.WindowState state);
    }
}
