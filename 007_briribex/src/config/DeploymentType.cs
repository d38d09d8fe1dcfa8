/*
 * Protobuf-net message with one optional string, type. The nullable backing field records whether
 * a value was set, and the getter falls back to "dev" when it was not. Only an explicitly set
 * value is written, even if that value is "dev".
 */
using System.ComponentModel;
using ProtoBuf;

namespace briribex.config
{
    [ProtoContract()]
    public class DeploymentType : IExtensible
    {
        private IExtension __pbn__extensionData;
        private string __pbn__type;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1)]
        [DefaultValue("dev")]
        public string type
        {
            get => __pbn__type ?? "dev";
            set => __pbn__type = value;
        }
        public bool ShouldSerializetype() => __pbn__type != null;
        public void Resettype() => __pbn__type = null;
    }
}
