/*
 * Holds a time of day split into hour and minute fields under tags 20 and 30, as a protobuf-net
 * message. When unset they read as 16 and 18, and there is no range check, so values such as 25 or
 * 70 are accepted.
 */
namespace briribex.config {
  [global::ProtoBuf.ProtoContract()]
  public class SODTime : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private uint? __pbn__sod_hh;
    private uint? __pbn__sod_mm;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(20)]
    [global::System.ComponentModel.DefaultValue(16L)]
    public uint sod_hh
    {
      // Each part falls back on its own. Setting only sod_hh to 9 leaves sod_mm reading 18, which
      // gives 9:18.
      get => __pbn__sod_hh ?? 16u;
      set => __pbn__sod_hh = value;
    }
    public bool ShouldSerializesod_hh() => __pbn__sod_hh != null;
    public void Resetsod_hh() => __pbn__sod_hh = null;

    [global::ProtoBuf.ProtoMember(30)]
    [global::System.ComponentModel.DefaultValue(18L)]
    public uint sod_mm
    {
      get => __pbn__sod_mm ?? 18u;
      set => __pbn__sod_mm = value;
    }
    public bool ShouldSerializesod_mm() => __pbn__sod_mm != null;
    public void Resetsod_mm() => __pbn__sod_mm = null;
  }
}
