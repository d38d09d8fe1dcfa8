/*
 * Base contract for settings tied to one security; ProtoInclude 100 has protobuf-net write
 * SecurityTickSettings as a subtype of it.
 */
using System.Reactive.Linq;
using pelvario.ui;
using ProtoBuf;

namespace pelvario.user.settings
{
    [ProtoContract]
    [ProtoInclude(100, typeof(SecurityTickSettings))]
    internal abstract class SecurityBasedSettings
    {
        [ProtoMember(1)] public SecurityTuple security;

        protected SecurityBasedSettings() { }
        protected SecurityBasedSettings(SecurityTuple security) { this.security = security; }
    }
}
