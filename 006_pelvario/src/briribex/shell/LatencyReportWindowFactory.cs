using briribex.api;
using pelvario.ui;
using ProtoBuf;
using Disposable = pelvario.Disposable;

namespace briribex.shell
{
    /// <summary>
    /// Has no members, so a saved latency report window carries no settings of its own.
    /// </summary>
    [ProtoContract]
    public class LatencyReportSaveState
    {
    }

    internal class LatencyReportWindowFactory
        : ShellWindowFactory<LatencyReportSaveState>
    {
        private IBus _bus;

        public LatencyReportWindowFactory(IShellModule owner, IBus bus)
            : base(owner, "LatencyReport", 1)
        {
            _bus = bus;
        }

        /// <summary>
        /// The shell has no latency report window (its command is not implemented), so a saved one
        /// loads nothing: null, as for a state of an unknown version.
        /// </summary>
        public override System.Threading.Tasks.Task<IShellWindow> load(LatencyReportSaveState state) => null;
    }
}
