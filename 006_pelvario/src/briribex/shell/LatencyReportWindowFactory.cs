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
    }
}
