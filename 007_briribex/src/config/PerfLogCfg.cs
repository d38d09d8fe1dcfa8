/*
 * Holds performance-log settings as a protobuf-net message: an on/off switch, a row limit and a
 * pending-queue size limit. Each member keeps a nullable backing field, so an unset member reads
 * as its default and is left off the wire.
 */
namespace briribex.config {
  [global::ProtoBuf.ProtoContract()]
  public class PerfLogCfg : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private bool? __pbn__active;
    private uint? __pbn__max_rows;
    private uint? __pbn__max_pending_queue_size;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool active
    {
      // Logging stays off unless active is set to true.
      get => __pbn__active ?? false;
      set => __pbn__active = value;
    }
    public bool ShouldSerializeactive() => __pbn__active != null;
    public void Resetactive() => __pbn__active = null;

    [global::ProtoBuf.ProtoMember(3)]
    [global::System.ComponentModel.DefaultValue(10000123L)]
    public uint max_rows
    {
      // These numeric defaults are returned but not stored. Assigning the same number explicitly
      // makes ShouldSerialize true, so it is then written.
      get => __pbn__max_rows ?? 10000123u;
      set => __pbn__max_rows = value;
    }
    public bool ShouldSerializemax_rows() => __pbn__max_rows != null;
    public void Resetmax_rows() => __pbn__max_rows = null;

    [global::ProtoBuf.ProtoMember(5)]
    [global::System.ComponentModel.DefaultValue(1048576L)]
    public uint max_pending_queue_size
    {
      get => __pbn__max_pending_queue_size ?? 1048576u;
      set => __pbn__max_pending_queue_size = value;
    }
    public bool ShouldSerializemax_pending_queue_size() => __pbn__max_pending_queue_size != null;
    public void Resetmax_pending_queue_size() => __pbn__max_pending_queue_size = null;
  }
}
