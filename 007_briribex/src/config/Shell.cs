/*
 * Protobuf-net message holding an ordered list of module name strings, written as a repeated
 * field; an empty list writes nothing.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace briribex.config
{
    [ProtoContract()]
    public class Shell : IExtensible
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1)]
        public List<string> modules { get; } = new List<string>();
    }
}
