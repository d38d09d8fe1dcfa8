using System.IO;

namespace pelvario.ui
{
    // Effectively a singleton allowed one instance within the shell
    public interface IPersistShellModule : IShellModule
    {
        /// <summary>
        /// A null stream means there is no saved state to restore.
        /// </summary>
        void load_state(Stream state = null);
        void get_state(Stream save_here);
    }
}
