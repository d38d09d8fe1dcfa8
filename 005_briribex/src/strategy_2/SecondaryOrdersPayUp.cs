/*
 * Declares the SecondaryOrdersPayUp protobuf-net message: a required offset plus an optional
 * initial offset, a timeout and three volume conditions. Optional scalars use nullable backing
 * fields, so the ShouldSerialize methods tell an unset value from an explicit zero. The absolute
 * volume condition exists in both an obsolete uint form and a quarevia.Decimal form, and nothing
 * here copies one into the other.
 */
namespace strategy_2 {
  #region Messages
  [global::ProtoBuf.ProtoContract()]
  public partial class SecondaryOrdersPayUp : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private double? __pbn__initial_offset;
    private uint? __pbn__condition_timeout;
    private uint? __pbn__uint32_condition_absolute_volume;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// offset is required, always written and has no unset state.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public double offset { get; set; }

    /// <summary>
    /// An unset initial_offset reads as 0.0, the same as an explicit zero; only
    /// ShouldSerializeinitial_offset separates the two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    public double initial_offset
    {
      get { return __pbn__initial_offset ?? default(double); }
      set { __pbn__initial_offset = value; }
    }
    public bool ShouldSerializeinitial_offset() => __pbn__initial_offset != null;
    public void Resetinitial_offset() => __pbn__initial_offset = null;

    [global::ProtoBuf.ProtoMember(3)]
    public uint condition_timeout
    {
      get { return __pbn__condition_timeout ?? default(uint); }
      set { __pbn__condition_timeout = value; }
    }
    public bool ShouldSerializecondition_timeout() => __pbn__condition_timeout != null;
    public void Resetcondition_timeout() => __pbn__condition_timeout = null;

    /// <summary>
    /// Obsolete integer form of the absolute volume; field 7 carries the same quantity as a
    /// quarevia.Decimal, and both tags stay reserved so older payloads still read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    [global::System.Obsolete]
    public uint uint32_condition_absolute_volume
    {
      get { return __pbn__uint32_condition_absolute_volume ?? default(uint); }
      set { __pbn__uint32_condition_absolute_volume = value; }
    }
    public bool ShouldSerializeuint32_condition_absolute_volume() => __pbn__uint32_condition_absolute_volume != null;
    public void Resetuint32_condition_absolute_volume() => __pbn__uint32_condition_absolute_volume = null;

    /// <summary>
    /// A null Decimal is not written; it needs no ShouldSerialize pair because null already marks
    /// it absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7)]
    public quarevia.Decimal condition_absolute_volume { get; set; }

    /// <summary>
    /// Tags 5 and 6 sit between the obsolete tag 4 and its replacement tag 7, so field numbers here
    /// do not follow declaration order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5)]
    public double condition_opposite_volume_ratio
    {
      get { return __pbn__condition_opposite_volume_ratio ?? default(double); }
      set { __pbn__condition_opposite_volume_ratio = value; }
    }
    public bool ShouldSerializecondition_opposite_volume_ratio() => __pbn__condition_opposite_volume_ratio != null;
    public void Resetcondition_opposite_volume_ratio() => __pbn__condition_opposite_volume_ratio = null;
    /// <summary>
    /// Declaring the backing field after its property changes nothing in C#; it still starts null,
    /// so the ratio is omitted until assigned.
    /// </summary>
    private double? __pbn__condition_opposite_volume_ratio;

    [global::ProtoBuf.ProtoMember(6)]
    public double condition_bba_volume_ratio
    {
      get { return __pbn__condition_bba_volume_ratio ?? default(double); }
      set { __pbn__condition_bba_volume_ratio = value; }
    }
    public bool ShouldSerializecondition_bba_volume_ratio() => __pbn__condition_bba_volume_ratio != null;
    public void Resetcondition_bba_volume_ratio() => __pbn__condition_bba_volume_ratio = null;
    private double? __pbn__condition_bba_volume_ratio;
  }
  #endregion
}
