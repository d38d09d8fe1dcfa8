/*
 * Declares protobuf-net message contracts for strategy order parameters: limit-order, stop-order
 * and aggregation settings, price shifting, and per-leg descriptions with their primary and
 * secondary order options. The messages nest: StrategyLimitOrderParameters holds a PriceShifting
 * and a list of LimitOrderLegDescription, whose properties in turn hold PrimaryOrdersLimit,
 * PrimaryOrdersSniper and secondary-order messages, while StrategyAggregationParameters holds a
 * PriceShifting and a list of AggregationLegDescription. Optional scalars live in nullable backing
 * fields, so the serializer can tell "unset" from zero through each ShouldSerialize/Reset pair.
 * Enum-like settings travel as raw uint values, and nested enums list their meanings. Every class
 * implements IExtensible, so unknown fields read from the wire are kept and written back out.
 */
namespace strategy_2
{
  /// <summary>
  /// Top-level parameters for a limit-order strategy. Scalar settings sit at tags 1 to 5 and 8, the
  /// price-shifting sub-message at tag 6, and the repeated leg list at tag 7.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class StrategyLimitOrderParameters : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Starts null. Extensible.GetExtensionObject allocates it only when asked with createIfMissing
    /// true, so a message that never meets an unknown field carries no extension object.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Implemented explicitly, so it is reachable only through an IExtensible reference and stays
    /// off the class's public surface; protobuf-net calls it to stash and replay unrecognised
    /// fields.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Required and backed by a plain auto-property, so there is no unset state: the value is
    /// always written, even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint node_index { get; set; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool replenish_on_primary_fill
    {
      // When the field was never set or was reset, the getter returns false. The caller cannot
      // tell that apart from an explicit false without ShouldSerializereplenish_on_primary_fill.
      get { return __pbn__replenish_on_primary_fill.GetValueOrDefault(); }
      set { __pbn__replenish_on_primary_fill = value; }
    }
    /// <summary>
    /// protobuf-net looks up a ShouldSerialize&lt;Name&gt; method by convention and writes the
    /// field only when it returns true. Any explicit assignment, including false, makes it true.
    /// </summary>
    public bool ShouldSerializereplenish_on_primary_fill() { return __pbn__replenish_on_primary_fill != null; }
    /// <summary>
    /// Returns the field to the absent state, so it is skipped on the next serialize and its getter
    /// falls back to false.
    /// </summary>
    public void Resetreplenish_on_primary_fill() { __pbn__replenish_on_primary_fill = null; }
    private bool? __pbn__replenish_on_primary_fill;

    /// <summary>
    /// Stored as a raw uint rather than as OverfillMode, so any number is accepted and written
    /// unchanged. When unset, the getter returns 0, which matches no OverfillMode member because
    /// that enum starts at 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint overfill_mode
    {
      get { return __pbn__overfill_mode.GetValueOrDefault(); }
      set { __pbn__overfill_mode = value; }
    }
    public bool ShouldSerializeoverfill_mode() { return __pbn__overfill_mode != null; }
    public void Resetoverfill_mode() { __pbn__overfill_mode = null; }
    private uint? __pbn__overfill_mode;

    /// <summary>
    /// Same nullable pattern as overfill_mode, with the meanings listed in AlignToStrategyLots. For
    /// example, setting 2 writes 2, which that enum names ALIGN_TO_STRATEGY_LOTS_SECONDARY_ONLY,
    /// and nothing checks the number against the enum.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint align_to_strategy_lots
    {
      get { return __pbn__align_to_strategy_lots.GetValueOrDefault(); }
      set { __pbn__align_to_strategy_lots = value; }
    }
    public bool ShouldSerializealign_to_strategy_lots() { return __pbn__align_to_strategy_lots != null; }
    public void Resetalign_to_strategy_lots() { __pbn__align_to_strategy_lots = null; }
    private uint? __pbn__align_to_strategy_lots;

    /// <summary>
    /// Raw uint whose named values are in PricingMethod (1 or 2). When absent it reads as 0, and
    /// nothing in this class maps that to a default method.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint pricing_method
    {
      get { return __pbn__pricing_method.GetValueOrDefault(); }
      set { __pbn__pricing_method = value; }
    }
    public bool ShouldSerializepricing_method() { return __pbn__pricing_method != null; }
    public void Resetpricing_method() { __pbn__pricing_method = null; }
    private uint? __pbn__pricing_method;

    /// <summary>
    /// A reference-typed sub-message with no ShouldSerialize pair: leaving it null omits tag 6, and
    /// assigning an instance writes it as a nested length-delimited field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PriceShifting price_shifting { get; set; }

    /// <summary>
    /// Uses tag 8 while the list below uses tag 7. Wire identity comes from the tag number, not
    /// from the order of declaration. Setting 0.0 still marks the field present and writes it,
    /// while Reseticeberg_hung_lots_limit removes it, even though the getter returns 0.0 in both
    /// cases.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public double iceberg_hung_lots_limit
    {
      get { return __pbn__iceberg_hung_lots_limit.GetValueOrDefault(); }
      set { __pbn__iceberg_hung_lots_limit = value; }
    }
    public bool ShouldSerializeiceberg_hung_lots_limit() { return __pbn__iceberg_hung_lots_limit != null; }
    public void Reseticeberg_hung_lots_limit() { __pbn__iceberg_hung_lots_limit = null; }
    private double? __pbn__iceberg_hung_lots_limit;

    /// <summary>
    /// Get-only and created non-null, so callers add legs to it instead of replacing it, and
    /// deserialization appends each repeated tag-7 entry in wire order. An empty list writes
    /// nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7)]
    public global::System.Collections.Generic.List<LimitOrderLegDescription> leg_descriptions { get; } = new global::System.Collections.Generic.List<LimitOrderLegDescription>();


    /// <summary>
    /// Values start at 1, so the 0 that an unset uint field yields has no name here. Only the
    /// numbers go on the wire; the Name strings label the members for schema or text output.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"OverfillMode")]
    public enum OverfillMode
    {

      [global::ProtoBuf.ProtoEnum(Name = @"OVERFILL_MODE_MANUAL")]
      OVERFILL_MODE_MANUAL = 1,
            
      [global::ProtoBuf.ProtoEnum(Name = @"OVERFILL_MODE_AUTOMATIC_HEDGING")]
      OVERFILL_MODE_AUTOMATIC_HEDGING = 2,
            
      [global::ProtoBuf.ProtoEnum(Name = @"OVERFILL_MODE_AVOID_OVERFILLS")]
      OVERFILL_MODE_AVOID_OVERFILLS = 3
    }
      
    /// <summary>
    /// Named values for align_to_strategy_lots, numbered 1 to 3.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"AlignToStrategyLots")]
    public enum AlignToStrategyLots
    {

      [global::ProtoBuf.ProtoEnum(Name = @"ALIGN_TO_STRATEGY_LOTS_NONE")]
      ALIGN_TO_STRATEGY_LOTS_NONE = 1,
            
      [global::ProtoBuf.ProtoEnum(Name = @"ALIGN_TO_STRATEGY_LOTS_SECONDARY_ONLY")]
      ALIGN_TO_STRATEGY_LOTS_SECONDARY_ONLY = 2,
            
      [global::ProtoBuf.ProtoEnum(Name = @"ALIGN_TO_STRATEGY_LOTS_ALL")]
      ALIGN_TO_STRATEGY_LOTS_ALL = 3
    }
      
    /// <summary>
    /// Named values for pricing_method. Only 1 and 2 are defined.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"PricingMethod")]
    public enum PricingMethod
    {

      [global::ProtoBuf.ProtoEnum(Name = @"PRICING_METHOD_INDEPENDENT_LOT_PRICE")]
      PRICING_METHOD_INDEPENDENT_LOT_PRICE = 1,
            
      [global::ProtoBuf.ProtoEnum(Name = @"PRICING_METHOD_AVERAGE_ORDER_PRICE")]
      PRICING_METHOD_AVERAGE_ORDER_PRICE = 2
    }
      
  }

  /// <summary>
  /// Parameters for a stop-order strategy: two required scalars and one optional flag.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class StrategyStopOrderParameters : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint node_index { get; set; }

    /// <summary>
    /// Required raw uint. A freshly built instance holds 0 and still writes it, because a required
    /// auto-property has no unset state, and 0 matches neither STOP_SIDE_BID (1) nor STOP_SIDE_ASK
    /// (2). Callers must assign a side explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint stop_side { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool replenish_on_primary_fill
    {
      get { return __pbn__replenish_on_primary_fill.GetValueOrDefault(); }
      set { __pbn__replenish_on_primary_fill = value; }
    }
    public bool ShouldSerializereplenish_on_primary_fill() { return __pbn__replenish_on_primary_fill != null; }
    public void Resetreplenish_on_primary_fill() { __pbn__replenish_on_primary_fill = null; }
    /// <summary>
    /// Same optional-bool pattern as in the limit-order parameters, here at tag 3. Unset reads as
    /// false and is not written.
    /// </summary>
    private bool? __pbn__replenish_on_primary_fill;

      
    /// <summary>
    /// Member numbers for stop_side. Converting the stored uint to this enum with a cast does not
    /// fail on undefined values such as 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"StopSide")]
    public enum StopSide
    {

      [global::ProtoBuf.ProtoEnum(Name = @"STOP_SIDE_BID")]
      STOP_SIDE_BID = 1,
            
      [global::ProtoBuf.ProtoEnum(Name = @"STOP_SIDE_ASK")]
      STOP_SIDE_ASK = 2
    }
      
  }

  /// <summary>
  /// Parameters for an aggregation strategy: a node index, an overfill mode, optional price
  /// shifting, and a repeated list of pattern legs.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class StrategyAggregationParameters : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint node_index { get; set; }

    /// <summary>
    /// Required here, unlike the optional overfill_mode in StrategyLimitOrderParameters, so it is
    /// written even at 0. The nested AggrOverfillMode numbers differ from OverfillMode: avoiding
    /// overfills is 1 here but 3 there, so a number copied from one message into the other changes
    /// its meaning.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint overfill_mode { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PriceShifting price_shifting { get; set; }

    /// <summary>
    /// Same get-only list pattern as leg_descriptions: never null, filled by Add or by
    /// deserialization at tag 4.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    public global::System.Collections.Generic.List<AggregationLegDescription> pattern_legs { get; } = new global::System.Collections.Generic.List<AggregationLegDescription>();


    /// <summary>
    /// Named values 1 to 3 for the aggregation overfill_mode; 0 has no name.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"AggrOverfillMode")]
    public enum AggrOverfillMode
    {

      [global::ProtoBuf.ProtoEnum(Name = @"AGGR_OVERFILL_MODE_AVOID_OVERFILLS")]
      AGGR_OVERFILL_MODE_AVOID_OVERFILLS = 1,
            
      [global::ProtoBuf.ProtoEnum(Name = @"AGGR_OVERFILL_MODE_ACCEPT_OVERFILL")]
      AGGR_OVERFILL_MODE_ACCEPT_OVERFILL = 2,
            
      [global::ProtoBuf.ProtoEnum(Name = @"AGGR_OVERFILL_MODE_PRESERVE_QUEUE_POSITION")]
      AGGR_OVERFILL_MODE_PRESERVE_QUEUE_POSITION = 3
    }
      
  }

  /// <summary>
  /// One leg of an aggregation pattern, identified by node_index, with a working threshold and
  /// required market-taking and market-making sub-messages.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class AggregationLegDescription : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint node_index { get; set; }

    /// <summary>
    /// Marked Obsolete, so compiling any use produces a warning, yet it still reads and writes tag
    /// 2. It is independent of working_threshold at tag 5: setting one leaves the other untouched,
    /// and a message may carry both, either or neither.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ObsoleteAttribute]
    public uint uint32_working_threshold
    {
      get { return __pbn__uint32_working_threshold.GetValueOrDefault(); }
      set { __pbn__uint32_working_threshold = value; }
    }
    public bool ShouldSerializeuint32_working_threshold() { return __pbn__uint32_working_threshold != null; }
    public void Resetuint32_working_threshold() { __pbn__uint32_working_threshold = null; }
    private uint? __pbn__uint32_working_threshold;

    /// <summary>
    /// Decimal-typed threshold at tag 5. As a reference, null means the field is left out of the
    /// output.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public quarevia.Decimal working_threshold { get; set; }

    /// <summary>
    /// Both sub-messages are flagged required, and neither property is initialised here, so a new
    /// instance starts with both null until a caller assigns them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MarketTakingParameters market_taking_parameters { get; set; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MarketMakingParameters market_making_parameters { get; set; }
  }

  /// <summary>
  /// Price-shifting settings shared by the limit-order and aggregation parameters: a required step
  /// and a filled-quantity delta held in two encodings.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class PriceShifting : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Signed and required, so negative steps are allowed. Under the default int32 varint encoding,
    /// a negative value such as -1 takes ten bytes on the wire instead of one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public int price_step { get; set; }

    /// <summary>
    /// Obsolete uint form of the delta at tag 2. It keeps its own nullable state apart from
    /// filled_qty_delta at tag 3, and no code here converts between them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ObsoleteAttribute]
    public uint uint32_filled_qty_delta
    {
      get { return __pbn__uint32_filled_qty_delta.GetValueOrDefault(); }
      set { __pbn__uint32_filled_qty_delta = value; }
    }
    public bool ShouldSerializeuint32_filled_qty_delta() { return __pbn__uint32_filled_qty_delta != null; }
    public void Resetuint32_filled_qty_delta() { __pbn__uint32_filled_qty_delta = null; }
    private uint? __pbn__uint32_filled_qty_delta;

    /// <summary>
    /// Decimal form of the delta at tag 3. When null it is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public quarevia.Decimal filled_qty_delta { get; set; }
  }

  /// <summary>
  /// Describes one leg of a limit-order strategy. It carries one optional sub-message for each
  /// primary or secondary order style, plus ratios and a work threshold.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class LimitOrderLegDescription : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint node_index { get; set; }

    /// <summary>
    /// Each order-style property is an independent nullable reference, and the class does nothing
    /// to stop several being set at once. Every non-null one is written under its own tag, 2 to 7.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PrimaryOrdersLimit primary_order_limit { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PrimaryOrdersSniper primary_order_sniper { get; set; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SecondaryOrdersLimit secondary_orders_limit { get; set; }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SecondaryOrdersMarket secondary_orders_market { get; set; }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SecondaryOrdersPayUp secondary_orders_payup { get; set; }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SecondaryOrdersTrailing secondary_orders_trailing { get; set; }

    /// <summary>
    /// Optional double. Assigning 0.0 makes it present and written, while the getter also returns
    /// 0.0 when it is absent, so ShouldSerializeproportional_execution_ratio is the only way to
    /// tell the two apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public double proportional_execution_ratio
    {
      get { return __pbn__proportional_execution_ratio.GetValueOrDefault(); }
      set { __pbn__proportional_execution_ratio = value; }
    }
    public bool ShouldSerializeproportional_execution_ratio() { return __pbn__proportional_execution_ratio != null; }
    public void Resetproportional_execution_ratio() { __pbn__proportional_execution_ratio = null; }
    private double? __pbn__proportional_execution_ratio;

    /// <summary>
    /// Same optional-double pattern at tag 9. A reset value reads as 0.0, which any caller that
    /// multiplies by it would see as zero rather than as "no multiplier".
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public double volume_multiplier
    {
      get { return __pbn__volume_multiplier.GetValueOrDefault(); }
      set { __pbn__volume_multiplier = value; }
    }
    public bool ShouldSerializevolume_multiplier() { return __pbn__volume_multiplier != null; }
    public void Resetvolume_multiplier() { __pbn__volume_multiplier = null; }
    private double? __pbn__volume_multiplier;

    /// <summary>
    /// Obsolete uint threshold at tag 10, kept apart from the decimal work_threshold at tag 11.
    /// Both may be present in one message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ObsoleteAttribute]
    public uint uint32_work_threshold
    {
      get { return __pbn__uint32_work_threshold.GetValueOrDefault(); }
      set { __pbn__uint32_work_threshold = value; }
    }
    public bool ShouldSerializeuint32_work_threshold() { return __pbn__uint32_work_threshold != null; }
    public void Resetuint32_work_threshold() { __pbn__uint32_work_threshold = null; }
    private uint? __pbn__uint32_work_threshold;

    [global::ProtoBuf.ProtoMember(11, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public quarevia.Decimal work_threshold { get; set; }
  }

  /// <summary>
  /// Settings for primary limit orders. Most scalars are optional nullable uints, and three
  /// quantities exist in both an obsolete uint form and a decimal form at a higher tag.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class PrimaryOrdersLimit : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Obsolete uint at tag 1. Its decimal counterpart is min_qty_increment at tag 18, and the two
    /// are stored and serialized independently.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ObsoleteAttribute]
    public uint uint32_min_qty_increment
    {
      get { return __pbn__uint32_min_qty_increment.GetValueOrDefault(); }
      set { __pbn__uint32_min_qty_increment = value; }
    }
    public bool ShouldSerializeuint32_min_qty_increment() { return __pbn__uint32_min_qty_increment != null; }
    public void Resetuint32_min_qty_increment() { __pbn__uint32_min_qty_increment = null; }
    private uint? __pbn__uint32_min_qty_increment;

    [global::ProtoBuf.ProtoMember(18, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public quarevia.Decimal min_qty_increment { get; set; }

    /// <summary>
    /// queue_holders_min_size and queue_holders_max_size are separate optional fields. Setting one
    /// does not set the other, and each reads as 0 when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint queue_holders_min_size
    {
      get { return __pbn__queue_holders_min_size.GetValueOrDefault(); }
      set { __pbn__queue_holders_min_size = value; }
    }
    public bool ShouldSerializequeue_holders_min_size() { return __pbn__queue_holders_min_size != null; }
    public void Resetqueue_holders_min_size() { __pbn__queue_holders_min_size = null; }
    private uint? __pbn__queue_holders_min_size;

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint queue_holders_max_size
    {
      get { return __pbn__queue_holders_max_size.GetValueOrDefault(); }
      set { __pbn__queue_holders_max_size = value; }
    }
    public bool ShouldSerializequeue_holders_max_size() { return __pbn__queue_holders_max_size != null; }
    public void Resetqueue_holders_max_size() { __pbn__queue_holders_max_size = null; }
    private uint? __pbn__queue_holders_max_size;

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint queue_holders_distance
    {
      get { return __pbn__queue_holders_distance.GetValueOrDefault(); }
      set { __pbn__queue_holders_distance = value; }
    }
    public bool ShouldSerializequeue_holders_distance() { return __pbn__queue_holders_distance != null; }
    public void Resetqueue_holders_distance() { __pbn__queue_holders_distance = null; }
    private uint? __pbn__queue_holders_distance;

    /// <summary>
    /// Optional uint at tag 5. Unset reads as 0 and is not written, while an explicit 0 is written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint order_size_restore_threshold
    {
      get { return __pbn__order_size_restore_threshold.GetValueOrDefault(); }
      set { __pbn__order_size_restore_threshold = value; }
    }
    public bool ShouldSerializeorder_size_restore_threshold() { return __pbn__order_size_restore_threshold != null; }
    public void Resetorder_size_restore_threshold() { __pbn__order_size_restore_threshold = null; }
    private uint? __pbn__order_size_restore_threshold;

    /// <summary>
    /// Obsolete uint at tag 6, paired with the decimal visible_qty at tag 19. Neither property
    /// updates the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ObsoleteAttribute]
    public uint uint32_visible_qty
    {
      get { return __pbn__uint32_visible_qty.GetValueOrDefault(); }
      set { __pbn__uint32_visible_qty = value; }
    }
    public bool ShouldSerializeuint32_visible_qty() { return __pbn__uint32_visible_qty != null; }
    public void Resetuint32_visible_qty() { __pbn__uint32_visible_qty = null; }
    private uint? __pbn__uint32_visible_qty;

    [global::ProtoBuf.ProtoMember(19, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public quarevia.Decimal visible_qty { get; set; }

    /// <summary>
    /// Obsolete uint at tag 7, paired with the decimal min_visible_qty at tag 20, with the same
    /// independence.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ObsoleteAttribute]
    public uint uint32_min_visible_qty
    {
      get { return __pbn__uint32_min_visible_qty.GetValueOrDefault(); }
      set { __pbn__uint32_min_visible_qty = value; }
    }
    public bool ShouldSerializeuint32_min_visible_qty() { return __pbn__uint32_min_visible_qty != null; }
    public void Resetuint32_min_visible_qty() { __pbn__uint32_min_visible_qty = null; }
    private uint? __pbn__uint32_min_visible_qty;

    [global::ProtoBuf.ProtoMember(20, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public quarevia.Decimal min_visible_qty { get; set; }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint working_orders_price_range
    {
      get { return __pbn__working_orders_price_range.GetValueOrDefault(); }
      set { __pbn__working_orders_price_range = value; }
    }
    public bool ShouldSerializeworking_orders_price_range() { return __pbn__working_orders_price_range != null; }
    public void Resetworking_orders_price_range() { __pbn__working_orders_price_range = null; }
    private uint? __pbn__working_orders_price_range;

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint min_price_change
    {
      get { return __pbn__min_price_change.GetValueOrDefault(); }
      set { __pbn__min_price_change = value; }
    }
    public bool ShouldSerializemin_price_change() { return __pbn__min_price_change != null; }
    public void Resetmin_price_change() { __pbn__min_price_change = null; }
    private uint? __pbn__min_price_change;

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint primary_orders_fifo_queue_size
    {
      get { return __pbn__primary_orders_fifo_queue_size.GetValueOrDefault(); }
      set { __pbn__primary_orders_fifo_queue_size = value; }
    }
    public bool ShouldSerializeprimary_orders_fifo_queue_size() { return __pbn__primary_orders_fifo_queue_size != null; }
    public void Resetprimary_orders_fifo_queue_size() { __pbn__primary_orders_fifo_queue_size = null; }
    private uint? __pbn__primary_orders_fifo_queue_size;

    /// <summary>
    /// Optional uint like its neighbours at tags 8 to 11. Only its ShouldSerialize result shows
    /// whether a 0 was set on purpose.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint force_update_period
    {
      get { return __pbn__force_update_period.GetValueOrDefault(); }
      set { __pbn__force_update_period = value; }
    }
    public bool ShouldSerializeforce_update_period() { return __pbn__force_update_period != null; }
    public void Resetforce_update_period() { __pbn__force_update_period = null; }
    private uint? __pbn__force_update_period;

    /// <summary>
    /// Optional bool. Unset and explicit false both read as false, but only the explicit false is
    /// written at tag 12.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool ignore_observed_markets
    {
      get { return __pbn__ignore_observed_markets.GetValueOrDefault(); }
      set { __pbn__ignore_observed_markets = value; }
    }
    public bool ShouldSerializeignore_observed_markets() { return __pbn__ignore_observed_markets != null; }
    public void Resetignore_observed_markets() { __pbn__ignore_observed_markets = null; }
    private bool? __pbn__ignore_observed_markets;

    [global::ProtoBuf.ProtoMember(13, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint max_dimming
    {
      get { return __pbn__max_dimming.GetValueOrDefault(); }
      set { __pbn__max_dimming = value; }
    }
    public bool ShouldSerializemax_dimming() { return __pbn__max_dimming != null; }
    public void Resetmax_dimming() { __pbn__max_dimming = null; }
    private uint? __pbn__max_dimming;

    /// <summary>
    /// Raw uint whose named values are in FarFromMarketMode (1 to 3). Absent reads as 0, which that
    /// enum does not name.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint far_from_market_mode
    {
      get { return __pbn__far_from_market_mode.GetValueOrDefault(); }
      set { __pbn__far_from_market_mode = value; }
    }
    public bool ShouldSerializefar_from_market_mode() { return __pbn__far_from_market_mode != null; }
    public void Resetfar_from_market_mode() { __pbn__far_from_market_mode = null; }
    private uint? __pbn__far_from_market_mode;

    /// <summary>
    /// The only signed optional scalar in this class, so it can hold negative tick counts. Like
    /// price_step, a negative value costs ten bytes under the default varint encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public int ticks_away_to_work
    {
      get { return __pbn__ticks_away_to_work.GetValueOrDefault(); }
      set { __pbn__ticks_away_to_work = value; }
    }
    public bool ShouldSerializeticks_away_to_work() { return __pbn__ticks_away_to_work != null; }
    public void Resetticks_away_to_work() { __pbn__ticks_away_to_work = null; }
    private int? __pbn__ticks_away_to_work;

    /// <summary>
    /// Raw uint whose named values are in DOMUsageMode (1 to 4). dom_multilevel_qty at tag 17 is a
    /// separate optional field and is stored whatever dom_usage holds.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint dom_usage
    {
      get { return __pbn__dom_usage.GetValueOrDefault(); }
      set { __pbn__dom_usage = value; }
    }
    public bool ShouldSerializedom_usage() { return __pbn__dom_usage != null; }
    public void Resetdom_usage() { __pbn__dom_usage = null; }
    private uint? __pbn__dom_usage;

    [global::ProtoBuf.ProtoMember(17, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint dom_multilevel_qty
    {
      get { return __pbn__dom_multilevel_qty.GetValueOrDefault(); }
      set { __pbn__dom_multilevel_qty = value; }
    }
    public bool ShouldSerializedom_multilevel_qty() { return __pbn__dom_multilevel_qty != null; }
    public void Resetdom_multilevel_qty() { __pbn__dom_multilevel_qty = null; }
    private uint? __pbn__dom_multilevel_qty;

    /// <summary>
    /// Named values for far_from_market_mode, numbered 1 to 3.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"FarFromMarketMode")]
    public enum FarFromMarketMode
    {

      [global::ProtoBuf.ProtoEnum(Name = @"FAR_FROM_MARKET_MODE_NO_ORDERS")]
      FAR_FROM_MARKET_MODE_NO_ORDERS = 1,
            
      [global::ProtoBuf.ProtoEnum(Name = @"FAR_FROM_MARKET_MODE_MOVE_AWAY_ONLY")]
      FAR_FROM_MARKET_MODE_MOVE_AWAY_ONLY = 2,
            
      [global::ProtoBuf.ProtoEnum(Name = @"FAR_FROM_MARKET_MODE_DONT_MOVE")]
      FAR_FROM_MARKET_MODE_DONT_MOVE = 3
    }
      
    /// <summary>
    /// Named values for dom_usage, numbered 1 to 4. The uint field stores any number, so values
    /// outside this range pass through unchecked.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"DOMUsageMode")]
    public enum DOMUsageMode
    {

      [global::ProtoBuf.ProtoEnum(Name = @"DOM_USAGE_MODE_TOP_ONLY")]
      DOM_USAGE_MODE_TOP_ONLY = 1,
            
      [global::ProtoBuf.ProtoEnum(Name = @"DOM_USAGE_MODE_MULTILEVELS")]
      DOM_USAGE_MODE_MULTILEVELS = 2,
            
      [global::ProtoBuf.ProtoEnum(Name = @"DOM_USAGE_MODE_FULL_SIZE_WORST_PRICE")]
      DOM_USAGE_MODE_FULL_SIZE_WORST_PRICE = 3,
            
      [global::ProtoBuf.ProtoEnum(Name = @"DOM_USAGE_MODE_FULL_SIZE_AVERAGE_PRICE")]
      DOM_USAGE_MODE_FULL_SIZE_AVERAGE_PRICE = 4
    }
      
  }

  /// <summary>
  /// Sniper-style primary order settings, holding a single required duration.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class PrimaryOrdersSniper : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Required raw uint, so a new instance writes 0, which none of the three LegDuration members
    /// (1 to 3) names. Assign a duration before serializing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public uint leg_duration { get; set; }

      
    [global::ProtoBuf.ProtoContract(Name = @"LegDuration")]
    public enum LegDuration
    {

      [global::ProtoBuf.ProtoEnum(Name = @"LEG_DURATION_DAY")]
      LEG_DURATION_DAY = 1,
            
      [global::ProtoBuf.ProtoEnum(Name = @"LEG_DURATION_FAK")]
      LEG_DURATION_FAK = 2,
            
      [global::ProtoBuf.ProtoEnum(Name = @"LEG_DURATION_FOK")]
      LEG_DURATION_FOK = 3
    }
      
  }

  /// <summary>
  /// Secondary limit-order settings, holding only an optional initial offset.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SecondaryOrdersLimit : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Optional double at tag 1. Unset reads as 0.0 and is skipped, while an explicit 0.0 is
    /// written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default)]
    public double initial_offset
    {
      get { return __pbn__initial_offset.GetValueOrDefault(); }
      set { __pbn__initial_offset = value; }
    }
    public bool ShouldSerializeinitial_offset() { return __pbn__initial_offset != null; }
    public void Resetinitial_offset() { __pbn__initial_offset = null; }
    private double? __pbn__initial_offset;
  }

  /// <summary>
  /// Declares no fields of its own. Setting a non-null instance on secondary_orders_market still
  /// writes tag 5 with an empty body, so its presence is the whole message, and any unknown fields
  /// received are kept through the extension data.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class SecondaryOrdersMarket : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }
}
