/*
 * Protobuf-net message of three optional shell limits: whether to kill on close, and two memory
 * sizes in megabytes. Each uses a nullable backing field with ShouldSerialize and Reset methods,
 * so only explicitly set values are written.
 */
using System.ComponentModel;
using ProtoBuf;

namespace briribex.config
{
    [ProtoContract()]
    public class ShellLimits : IExtensible
    {
        private IExtension __pbn__extensionData;
        private bool? __pbn__kill_on_close;
        private ulong? __pbn__limit_memory_mb;
        private ulong? __pbn__limit_group_memory_mb;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);


        [ProtoMember(1)]
        [DefaultValue(typeof(bool), "true")]
        public bool kill_on_close
        {
            // Unset reads as true. Turning it off needs an explicit false, which is then written.
            get => __pbn__kill_on_close ?? true;
            set => __pbn__kill_on_close = value;
        }

        public bool ShouldSerializekill_on_close() => __pbn__kill_on_close != null;
        public void Resetkill_on_close() => __pbn__kill_on_close = null;

        [ProtoMember(2)]
        public ulong limit_memory_mb
        {
            // There is no DefaultValue attribute here. An unset limit reads as 0, the same as an
            // explicit 0, and only ShouldSerializelimit_memory_mb tells them apart.
            get => __pbn__limit_memory_mb ?? 0u;
            set => __pbn__limit_memory_mb = value;
        }
        public bool ShouldSerializelimit_memory_mb() => __pbn__limit_memory_mb != null;
        public void Resetlimit_memory_mb() => __pbn__limit_memory_mb = null;

        [ProtoMember(3)]
        public ulong limit_group_memory_mb
        {
            get => __pbn__limit_group_memory_mb ?? 0u;
            set => __pbn__limit_group_memory_mb = value;
        }
        public bool ShouldSerializelimit_group_memory_mb() => __pbn__limit_group_memory_mb != null;
        public void Resetlimit_group_memory_mb() => __pbn__limit_group_memory_mb = null;
    }
}
