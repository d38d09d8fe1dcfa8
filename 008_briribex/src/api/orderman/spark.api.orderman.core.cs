/*
 * Lifecycle states a service can report, each tagged with its protobuf enum name.
 */
using Google.Protobuf.Reflection;
namespace briribex.api.orderman
{
    public enum ServiceState
    {
        [OriginalName("Initializing")] Initializing = 0,
        [OriginalName("Ready")] Ready = 1,
        [OriginalName("Stopping")] Stopping = 2,
        [OriginalName("Stopped")] Stopped = 3
    }
}
