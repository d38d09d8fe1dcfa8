/*
 * Holds a protobuf-net message with a delay in seconds and two start and end pairs of time
 * strings, one under standard and one under sunday. Each scalar field keeps a nullable backing
 * value. The getter can then return a default while the ShouldSerialize method still tells
 * protobuf-net the field was never set, and Reset puts the field back to that unset state.
 */
namespace briribex.md
{
  [global::ProtoBuf.ProtoContract()]
  public class MDBootDelayWindow : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;

    /// <summary>
    /// Null means unset: the getter yields 120 and ShouldSerializedelay_seconds returns false, so
    /// nothing is written. Assigning 120 explicitly makes the field present, so it is serialized
    /// even though it equals the default.
    /// </summary>
    private uint? __pbn__delay_seconds;
    [global::ProtoBuf.ProtoMember(1)]
    [global::System.ComponentModel.DefaultValue(120L)]
    public uint delay_seconds
    {
      get { return __pbn__delay_seconds ?? 120u; }
      set { __pbn__delay_seconds = value; }
    }
    public bool ShouldSerializedelay_seconds() => __pbn__delay_seconds != null;
    public void Resetdelay_seconds() => __pbn__delay_seconds = null;

    [global::ProtoBuf.ProtoMember(2)]
    public TimeSpan standard { get; set; }

    [global::ProtoBuf.ProtoMember(3)]
    public TimeSpan sunday { get; set; }

    /// <summary>
    /// This nested type named TimeSpan hides System.TimeSpan inside this class, so standard and
    /// sunday are of this type. Its start and end are kept as plain strings and are not parsed
    /// here.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class TimeSpan : global::ProtoBuf.IExtensible
    {
      private global::ProtoBuf.IExtension __pbn__extensionData;

      private string __pbn__start;
      [global::ProtoBuf.ProtoMember(1)]
      [global::System.ComponentModel.DefaultValue("16:30")]
      public string start
      {
        get { return __pbn__start ?? "16:30"; }
        set { __pbn__start = value; }
      }
      public bool ShouldSerializestart() => __pbn__start != null;
      public void Resetstart() => __pbn__start = null;

      private string __pbn__end;
      [global::ProtoBuf.ProtoMember(2)]
      [global::System.ComponentModel.DefaultValue("16:40")]
      public string end
      {
        get { return __pbn__end ?? "16:40"; }
        set { __pbn__end = value; }
      }
      public bool ShouldSerializeend() => __pbn__end != null;
      public void Resetend() => __pbn__end = null;

      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }
}
