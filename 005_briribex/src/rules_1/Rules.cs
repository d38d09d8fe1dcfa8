/*
 * Declares protobuf-net message contracts for a rules service. A RuleRequest envelope holds
 * optional sub-messages, one per operation. A RuleResult envelope pairs a numeric result code and
 * optional text details with matching result sub-messages. A RuleDefinition is built from an
 * order-event rule or a condition rule plus a list of actions. Optional scalar fields keep a
 * nullable backing field, so protobuf-net can tell an unset value from an explicit default through
 * the ShouldSerialize and Reset method pairs, and each class keeps unknown wire fields in its
 * extension object.
 */
namespace rules_1 {
  #region Messages
  [global::ProtoBuf.ProtoContract()]
  public partial class RuleRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds fields protobuf-net read from the wire but has no member for, so they are written back
    /// out when the message is serialized again; the interface method below creates it only when
    /// asked with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Null means subscribe was never assigned, which is distinct from an explicit false: an
    /// explicit false makes ShouldSerializesubscribe true, so it is still written.
    /// </summary>
    private bool? __pbn__subscribe;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// IsRequired tells protobuf-net to always emit this tag instead of skipping it as a default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public string request_id { get; set; }

    /// <summary>
    /// Tag numbers, not declaration order, define the wire layout: subscribe is tag 10 and
    /// modify_rule_request is tag 12 although they sit among lower tags, so renumbering any member
    /// breaks reading of payloads already written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10)]
    public bool subscribe
    {
      get { return __pbn__subscribe ?? default(bool); }
      set { __pbn__subscribe = value; }
    }
    /// <summary>
    /// protobuf-net consults ShouldSerialize plus the member name to decide whether to write the
    /// field; here it is true once any value, including false, has been assigned.
    /// </summary>
    public bool ShouldSerializesubscribe() => __pbn__subscribe != null;
    /// <summary>
    /// Returns subscribe to the unset state, so the getter yields false again and tag 10 is left
    /// out on output.
    /// </summary>
    public void Resetsubscribe() => __pbn__subscribe = null;

    /// <summary>
    /// Each sub-request is an independent nullable reference; nothing in this class stops several
    /// from being set at once, or none, so the receiving code has to choose which one to act on.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    public global::rules_1.SetRuleRequest set_rule_request { get; set; }

    [global::ProtoBuf.ProtoMember(12)]
    public global::rules_1.ModifyRuleRequest modify_rule_request { get; set; }

    [global::ProtoBuf.ProtoMember(3)]
    public global::rules_1.DeleteRuleRequest delete_rule_request { get; set; }

    [global::ProtoBuf.ProtoMember(4)]
    public global::rules_1.RuleListRequest rule_list_request { get; set; }

    [global::ProtoBuf.ProtoMember(5)]
    public global::rules_1.RuleEventHistoryRequest rule_event_history_request { get; set; }

    [global::ProtoBuf.ProtoMember(9)]
    public global::rules_1.RuleEventSubscription rule_event_subscription { get; set; }

    [global::ProtoBuf.ProtoMember(6)]
    public global::rules_1.CreateOrModifyDestinationGroupRequest create_or_modify_destination_group_request { get; set; }

    [global::ProtoBuf.ProtoMember(8)]
    public global::rules_1.DestinationGroupListRequest destination_group_list_request { get; set; }

    [global::ProtoBuf.ProtoMember(11)]
    public global::rules_1.UpdateDestinationExpirationTimeRequest update_destination_expiration_time_request { get; set; }
  }

  [global::ProtoBuf.ProtoContract()]
  public partial class RuleResult : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public string request_id { get; set; }

    /// <summary>
    /// Carried as a plain uint rather than as the nested ResultCode enum, so values with no named
    /// member still decode; compare by casting, for example (uint)ResultCode.RESULT_CODE_FAILURE is
    /// 101.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    public uint result_code { get; set; }

    /// <summary>
    /// Optional; a null reference is simply not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    public global::shared_1.Text details { get; set; }

    /// <summary>
    /// Result tags do not mirror request tags: set_rule_request is tag 2 but set_rule_result is tag
    /// 4, so each envelope has its own numbering.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    public global::rules_1.SetRuleResult set_rule_result { get; set; }

    [global::ProtoBuf.ProtoMember(13)]
    public global::rules_1.ModifyRuleResult modify_rule_result { get; set; }

    [global::ProtoBuf.ProtoMember(5)]
    public global::rules_1.DeleteRuleResult delete_rule_result { get; set; }

    [global::ProtoBuf.ProtoMember(6)]
    public global::rules_1.RuleListResult rule_list_result { get; set; }

    [global::ProtoBuf.ProtoMember(7)]
    public global::rules_1.RuleEventHistoryResult rule_event_history_result { get; set; }

    [global::ProtoBuf.ProtoMember(11)]
    public global::rules_1.RuleEventSubscriptionStatus rule_event_subscription_status { get; set; }

    [global::ProtoBuf.ProtoMember(8)]
    public global::rules_1.CreateOrModifyDestinationGroupResult create_or_modify_destination_group_result { get; set; }

    [global::ProtoBuf.ProtoMember(10)]
    public global::rules_1.DestinationGroupListResult destination_group_list_result { get; set; }

    [global::ProtoBuf.ProtoMember(12)]
    public global::rules_1.UpdateDestinationExpirationTimeResult update_destination_expiration_time_result { get; set; }

    /// <summary>
    /// Lists the named values for result_code; failure is 101, leaving 5 to 100 with no named
    /// member.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum ResultCode
    {
      RESULT_CODE_SUCCESS = 0,
      RESULT_CODE_SUBSCRIBED = 1,
      RESULT_CODE_DROPPED = 2,
      RESULT_CODE_UPDATE = 3,
      RESULT_CODE_DISCONNECTED = 4,
      RESULT_CODE_FAILURE = 101
    }

  }

  [global::ProtoBuf.ProtoContract()]
  public partial class RuleDefinition : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// enabled falls back to true and deleted to false when their backing fields are null.
    /// </summary>
    private bool? __pbn__enabled;
    private bool? __pbn__deleted;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
    public string rule_id { get; set; }

    /// <summary>
    /// order_event_rule and condition_rule are both optional references; the class holds either,
    /// both or neither without checking.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5)]
    public global::rules_1.OrderEventRule order_event_rule { get; set; }

    [global::ProtoBuf.ProtoMember(7)]
    public global::rules_1.ConditionRule condition_rule { get; set; }

    /// <summary>
    /// The DefaultValue(true) attribute matches the getter's fallback, so a rule decoded without
    /// tag 6 reads as enabled; only an explicit false disables it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6)]
    [global::System.ComponentModel.DefaultValue(true)]
    public bool enabled
    {
      get { return __pbn__enabled ?? true; }
      set { __pbn__enabled = value; }
    }
    public bool ShouldSerializeenabled() => __pbn__enabled != null;
    public void Resetenabled() => __pbn__enabled = null;

    [global::ProtoBuf.ProtoMember(9)]
    public bool deleted
    {
      get { return __pbn__deleted ?? default(bool); }
      set { __pbn__deleted = value; }
    }
    public bool ShouldSerializedeleted() => __pbn__deleted != null;
    public void Resetdeleted() => __pbn__deleted = null;

    /// <summary>
    /// Compatibility level 300 makes protobuf-net encode this DateTime as a
    /// google.protobuf.Timestamp message; null leaves tag 10 out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10)]
    [global::ProtoBuf.CompatibilityLevel(global::ProtoBuf.CompatibilityLevel.Level300)]
    public global::System.DateTime? expiration_time { get; set; }

    /// <summary>
    /// Get-only lists start empty and are never null; protobuf-net appends decoded items to them,
    /// and an empty list writes no entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    public global::System.Collections.Generic.List<string> rule_tags { get; } = new global::System.Collections.Generic.List<string>();

    [global::ProtoBuf.ProtoMember(4)]
    public global::System.Collections.Generic.List<global::rules_1.Action> actions { get; } = new global::System.Collections.Generic.List<global::rules_1.Action>();

    [global::ProtoBuf.ProtoMember(8)]
    public global::System.Collections.Generic.List<global::shared_1.NamedValue> attributes { get; } = new global::System.Collections.Generic.List<global::shared_1.NamedValue>();
  }

  [global::ProtoBuf.ProtoContract()]
  public partial class Action : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// When null, the getter returns an empty string, so only ShouldSerializedestination_group_id
    /// tells a never-set id from an explicit empty one.
    /// </summary>
    private string __pbn__destination_group_id;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(5)]
    [global::System.ComponentModel.DefaultValue("")]
    public string destination_group_id
    {
      get { return __pbn__destination_group_id ?? ""; }
      set { __pbn__destination_group_id = value; }
    }
    public bool ShouldSerializedestination_group_id() => __pbn__destination_group_id != null;
    public void Resetdestination_group_id() => __pbn__destination_group_id = null;

    /// <summary>
    /// destinations, destination_group_id and go_flat sit side by side with no exclusivity check.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    public global::System.Collections.Generic.List<global::shared_1.Destination> destinations { get; } = new global::System.Collections.Generic.List<global::shared_1.Destination>();

    [global::ProtoBuf.ProtoMember(6)]
    public global::rules_1.GoFlatAction go_flat { get; set; }
  }

  [global::ProtoBuf.ProtoContract()]
  public partial class GoFlatAction : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// GoFlatAction declares no members of its own, so a non-null go_flat carries only its presence
    /// plus any unknown fields kept here.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract()]
  public partial class OrderEventRule : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// ZigZag encoding keeps small negative ids short, for example -1 is written as varint 1 and 1
    /// as 2; Obsolete only raises compiler warnings, so tag 1 is still read and written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.Obsolete]
    public int[] account_ids { get; set; }

    /// <summary>
    /// These arrays are settable and may be null, which writes nothing, unlike the get-only filters
    /// list that always exists.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    public uint[] order_statuses { get; set; }

    [global::ProtoBuf.ProtoMember(3)]
    public uint[] transaction_statuses { get; set; }

    [global::ProtoBuf.ProtoMember(4)]
    public global::System.Collections.Generic.List<global::rules_1.OrderEventFilter> filters { get; } = new global::System.Collections.Generic.List<global::rules_1.OrderEventFilter>();
  }

  [global::ProtoBuf.ProtoContract()]
  public partial class ConditionRule : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// An unset triggering_type reads as 0, which is TRIGGERING_TYPE_ONE_TIME, so an omitted tag
    /// and an explicit one-time value give the same getter result and differ only in
    /// ShouldSerializetriggering_type.
    /// </summary>
    private uint? __pbn__triggering_type;
    private uint? __pbn__suppression_period;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public uint triggering_type
    {
      get { return __pbn__triggering_type ?? default(uint); }
      set { __pbn__triggering_type = value; }
    }
    public bool ShouldSerializetriggering_type() => __pbn__triggering_type != null;
    public void Resettriggering_type() => __pbn__triggering_type = null;

    /// <summary>
    /// expression is the only ConditionRule member marked IsRequired.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
    public global::rules_1.Expression expression { get; set; }

    [global::ProtoBuf.ProtoMember(3)]
    public global::rules_1.TemplateText notification_title { get; set; }

    [global::ProtoBuf.ProtoMember(4)]
    public global::rules_1.TemplateText notification_body { get; set; }

    /// <summary>
    /// suppression_period reads as 0 when its backing field is null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5)]
    public uint suppression_period
    {
      get { return __pbn__suppression_period ?? default(uint); }
      set { __pbn__suppression_period = value; }
    }
    public bool ShouldSerializesuppression_period() => __pbn__suppression_period != null;
    public void Resetsuppression_period() => __pbn__suppression_period = null;

    [global::ProtoBuf.ProtoContract()]
    public enum TriggeringType
    {
      TRIGGERING_TYPE_ONE_TIME = 0,
      TRIGGERING_TYPE_AUTO = 1
    }

  }

  [global::ProtoBuf.ProtoContract()]
  public partial class TemplateText : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// As with destination_group_id, the getter maps an unset text to an empty string.
    /// </summary>
    private string __pbn__text;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    [global::System.ComponentModel.DefaultValue("")]
    public string text
    {
      get { return __pbn__text ?? ""; }
      set { __pbn__text = value; }
    }
    public bool ShouldSerializetext() => __pbn__text != null;
    public void Resettext() => __pbn__text = null;
  }

  #endregion
}
