/*
 * Holds a repeated list of mapping entries as a protobuf-net message. Each entry pairs a gmi
 * string with a spark string, a venue and a double price multiplier. No lookup happens here; the
 * entries stay in wire order, and duplicates are kept as they are.
 */
namespace briribex.config {
  [global::ProtoBuf.ProtoContract()]
  public class GMI_SymbolMap : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(4)]
    public global::System.Collections.Generic.List<SymbolMap> sym { get; } = new global::System.Collections.Generic.List<SymbolMap>();

    [global::ProtoBuf.ProtoContract()]
    public class SymbolMap : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
      public string gmi {get;set;}
      [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
      public string spark {get;set;}
      [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
      public briribex.api.Venue venue {get;set;}
      /// <summary>
      /// All four entry members are marked required. The multiplier has no declared default, so it
      /// is written even when it is 0.
      /// </summary>
      [global::ProtoBuf.ProtoMember(4, IsRequired = true)]
      public double price_multiplier {get;set;}
    }

  }
}
