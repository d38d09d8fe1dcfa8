/*
 * Protobuf-net message holding repeated field 1 of Process entries; the get-only, pre-created list
 * receives the decoded items when deserializing.
 */
using System.Collections.Generic;

namespace briribex.subprocess
{
    [ProtoBuf.ProtoContract]
    public class SubProcessList : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoBuf.ProtoMember(1)]
        public List<Process> process { get; } = new List<Process>();
    }
}
