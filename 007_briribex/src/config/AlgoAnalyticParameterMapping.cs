/*
 * Holds a protobuf-net message with one map field of string keys to string values, and a store for
 * undeclared fields so that reading and rewriting the message keeps them.
 */
using System.Collections.Generic;
namespace briribex.config
{
  [global::ProtoBuf.ProtoContract()]
  public partial class AlgoAnalyticParameterMapping : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [global::ProtoBuf.ProtoMember(1)]
    [global::ProtoBuf.ProtoMap]
    public Dictionary<string, string> mapping_entry { get; } = new Dictionary<string, string>();
  }
}
