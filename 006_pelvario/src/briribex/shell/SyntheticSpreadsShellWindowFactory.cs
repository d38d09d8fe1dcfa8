using briribex.api;
using pelvario.ui;
using ProtoBuf;
using Disposable = pelvario.Disposable;

namespace briribex.shell
{
    /// <summary>
    /// Has no members, so the saved state for this window type carries no settings.
    /// </summary>
    [ProtoContract]
    public class SyntheticSpreadsSaveState
    {
    }

    internal class SyntheticSpreadsShellWindowFactory
        : ShellWindowFactory<SyntheticSpreadsSaveState>
    {
        private readonly IBus _bus;

        public SyntheticSpreadsShellWindowFactory(IShellModule owner, IBus bus)
            : base(owner, "SyntheticSpreads", 1)
        {
            _bus = bus;
        }

        /// <summary>
        /// The shell has no synthetic spreads window, so a saved one loads nothing: null, as for a
        /// state of an unknown version.
        /// </summary>
        public override System.Threading.Tasks.Task<IShellWindow> load(SyntheticSpreadsSaveState state) => null;
    }
}
