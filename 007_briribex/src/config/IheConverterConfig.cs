/*
 * Top-level protobuf-net message holding one repeated field of Symbol entries; the list is created
 * at construction, is never null, and deserialization appends to it.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace briribex.config
{
    [ProtoContract()]
    public class IheConverterConfig : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1)]
        public List<Symbol> symbol { get; } = new List<Symbol>();
    }
}
