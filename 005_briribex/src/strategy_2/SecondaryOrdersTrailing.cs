/*
 * Declares the SecondaryOrdersTrailing protobuf-net message: a required trailing offset and peg
 * plus an optional initial offset, maximum trail and volume conditions. Its condition fields
 * mirror SecondaryOrdersPayUp but sit one tag higher: the obsolete uint absolute volume is on 5,
 * its quarevia.Decimal form on 8 and the ratios on 6 and 7. As a result, the two messages do not
 * decode each other's payloads field for field.
 */
namespace strategy_2 {
  #region Messages
  [global::ProtoBuf.ProtoContract()]
  public partial class SecondaryOrdersTrailing : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private double? __pbn__initial_offset;
    private double? __pbn__max_trail;
    private uint? __pbn__uint32_condition_absolute_volume;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public double trailing_offset { get; set; }

    /// <summary>
    /// trailing_peg is a required uint with no enum declared here; 0 is written when it is never
    /// set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    public uint trailing_peg { get; set; }

    [global::ProtoBuf.ProtoMember(3)]
    public double initial_offset
    {
      get { return __pbn__initial_offset ?? default(double); }
      set { __pbn__initial_offset = value; }
    }
    public bool ShouldSerializeinitial_offset() => __pbn__initial_offset != null;
    public void Resetinitial_offset() => __pbn__initial_offset = null;

    /// <summary>
    /// max_trail falls back to 0.0 when unset; ShouldSerializemax_trail tells a never-set value
    /// from an explicit zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    public double max_trail
    {
      get { return __pbn__max_trail ?? default(double); }
      set { __pbn__max_trail = value; }
    }
    public bool ShouldSerializemax_trail() => __pbn__max_trail != null;
    public void Resetmax_trail() => __pbn__max_trail = null;

    /// <summary>
    /// Obsolete only raises compiler warnings; tag 5 is still read and written, independently of
    /// tag 8.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5)]
    [global::System.Obsolete]
    public uint uint32_condition_absolute_volume
    {
      get { return __pbn__uint32_condition_absolute_volume ?? default(uint); }
      set { __pbn__uint32_condition_absolute_volume = value; }
    }
    public bool ShouldSerializeuint32_condition_absolute_volume() => __pbn__uint32_condition_absolute_volume != null;
    public void Resetuint32_condition_absolute_volume() => __pbn__uint32_condition_absolute_volume = null;

    [global::ProtoBuf.ProtoMember(8)]
    public quarevia.Decimal condition_absolute_volume { get; set; }

    [global::ProtoBuf.ProtoMember(6)]
    public double condition_opposite_volume_ratio
    {
      get { return __pbn__condition_opposite_volume_ratio ?? default(double); }
      set { __pbn__condition_opposite_volume_ratio = value; }
    }
    public bool ShouldSerializecondition_opposite_volume_ratio() => __pbn__condition_opposite_volume_ratio != null;
    public void Resetcondition_opposite_volume_ratio() => __pbn__condition_opposite_volume_ratio = null;
    /// <summary>
    /// This backing field follows its property, which has no effect on behavior; it starts null, so
    /// the ratio is omitted until assigned.
    /// </summary>
    private double? __pbn__condition_opposite_volume_ratio;

    [global::ProtoBuf.ProtoMember(7)]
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
