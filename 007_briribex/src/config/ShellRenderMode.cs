/*
 * Protobuf-net message with one optional flag, software_only, that reads as false when unset. The
 * nullable backing field lets ShouldSerializesoftware_only write an explicit false while omitting
 * an unset value, and Resetsoftware_only returns it to unset.
 */
using System.ComponentModel;
using ProtoBuf;

namespace briribex.config
{
    [ProtoContract()]
    public class ShellRenderMode : IExtensible
    {
        private IExtension __pbn__extensionData;
        private bool? __pbn__software_only;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1)]
        [DefaultValue(typeof(bool), "false")]
        public bool software_only
        {
            get => __pbn__software_only ?? default(bool);
            set => __pbn__software_only = value;
        }
        public bool ShouldSerializesoftware_only() => __pbn__software_only != null;
        public void Resetsoftware_only() => __pbn__software_only = null;
    }
}
