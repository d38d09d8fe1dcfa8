/*
 * Protobuf-net message holding a list of named entries, each with its own list of type strings.
 * Both levels keep fields they do not know in their extension data, so a deserialize then
 * serialize round trip does not drop them.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace briribex.config
{
    [ProtoContract()]
    public class ConfigIntrospection : IExtensible
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoContract()]
        public class ConfigProto : IExtensible
        {
            private IExtension __pbn__extensionData;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            /// <summary>
            /// Marked required, so protobuf-net writes name even when it holds the type default.
            /// </summary>
            [ProtoMember(1, IsRequired = true)]
            public string name { get; set; }
            [ProtoMember(2)]
            public List<string> type { get; } = new List<string>();
        }

       [ProtoMember(1)]
       public List<ConfigProto> config { get; } = new List<ConfigProto>();
    }
}
