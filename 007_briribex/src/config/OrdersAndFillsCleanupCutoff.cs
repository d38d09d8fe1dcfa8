/*
 * Holds one optional day count as a protobuf-net message under tag 10. When unset it reads as 3
 * and is not written. An explicit 3 is written. Being a uint, it cannot go negative.
 */
namespace briribex.config {
  [global::ProtoBuf.ProtoContract()]
  public class OrdersAndFillsCleanupCutoff : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private uint? __pbn__extra_days;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(10)]
    [global::System.ComponentModel.DefaultValue(3L)]
    public uint extra_days
    {
      get => __pbn__extra_days ?? 3u;
      set => __pbn__extra_days = value;
    }
    public bool ShouldSerializeextra_days() => __pbn__extra_days != null;
    public void Resetextra_days() => __pbn__extra_days = null;
  }
}
