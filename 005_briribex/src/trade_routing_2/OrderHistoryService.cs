/*
 * Defines protobuf-net contracts for historical order reports, trading-feature entitlements per
 * account, care auto-activation parameters and account risk parameters. Request types hold the
 * query inputs, and report types carry get-only lists of entry records. Optional scalars use
 * nullable backing fields with ShouldSerialize and Reset methods, so unset fields are left off the
 * wire. Each type keeps unknown fields in its extension storage.
 */
#pragma warning disable CS0169, CS0649, CS1591, CS8981, IDE0079, IDE1006

using ProtoBuf;
using System.Collections.Generic;
namespace trade_routing_2
{
  /// <summary>
  /// Carries order statuses from the order_2 namespace, plus two optional flags. When unset, each
  /// flag reads false and is not written.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class HistoricalOrdersReport : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1)]
    public List<order_2.OrderStatus> order_statuses { get; } = new List<order_2.OrderStatus>();

    /// <summary>
    /// The nullable backing field keeps "flag never sent" distinct from an explicit false, which
    /// ShouldSerializeorder_status_limit_reached reports.
    /// </summary>
    private bool? __pbn__order_status_limit_reached;
    [global::ProtoBuf.ProtoMember(2)]
    public bool order_status_limit_reached
    {
      get => __pbn__order_status_limit_reached ?? default;
      set => __pbn__order_status_limit_reached = value;
    }
    public bool ShouldSerializeorder_status_limit_reached() => __pbn__order_status_limit_reached != null;
    public void Resetorder_status_limit_reached() => __pbn__order_status_limit_reached = null;

    private bool? __pbn__transaction_status_limit_reached;
    [global::ProtoBuf.ProtoMember(3)]
    public bool transaction_status_limit_reached
    {
      get => __pbn__transaction_status_limit_reached ?? default;
      set => __pbn__transaction_status_limit_reached = value;
    }
    public bool ShouldSerializetransaction_status_limit_reached() => __pbn__transaction_status_limit_reached != null;
    public void Resettransaction_status_limit_reached() => __pbn__transaction_status_limit_reached = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// The only member here is a settable array rather than a get-only list. Unlike the report lists
  /// in this namespace, it starts out null and has to be assigned by the caller.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class BrokerageTradingFeatureEntitlementRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// ZigZag encoding keeps negative account ids compact. For example, an id of -3 is written as
    /// the varint 5.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int[] account_ids { get; set; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Holds one TradingFeatureEntitlementEntry for each account reported.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class BrokerageTradingFeatureEntitlementReport : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1)]
    public List<TradingFeatureEntitlementEntry> trading_feature_entitlements { get; } = new List<TradingFeatureEntitlementEntry>();

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Pairs a ZigZag-encoded account_id with an unsigned entitlement value. Both fields are optional
  /// and read as 0 when unset.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class TradingFeatureEntitlementEntry : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private int? __pbn__account_id;
    [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int account_id
    {
      get => __pbn__account_id ?? default;
      set => __pbn__account_id = value;
    }
    public bool ShouldSerializeaccount_id() => __pbn__account_id != null;
    public void Resetaccount_id() => __pbn__account_id = null;

    /// <summary>
    /// Written as a plain unsigned varint under tag 2. An unset entitlement reads as 0 and is not
    /// sent.
    /// </summary>
    private uint? __pbn__entitlement;
    [global::ProtoBuf.ProtoMember(2)]
    public uint entitlement
    {
      get => __pbn__entitlement ?? default;
      set => __pbn__entitlement = value;
    }
    public bool ShouldSerializeentitlement() => __pbn__entitlement != null;
    public void Resetentitlement() => __pbn__entitlement = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Declares no fields of its own. Without extension data it serializes to an empty message.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class CareAutoActivationParametersRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Returns a list of CareAutoActivationParameters. The list is never null and starts empty.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class CareAutoActivationParametersReport : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1)]
    public List<CareAutoActivationParameters> parameters { get; } = new List<CareAutoActivationParameters>();

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract()]
  public class CareAutoActivationParameters : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// A tri-state backing field: null means not sent, and the getter reports that as false.
    /// </summary>
    private bool? __pbn__is_current_user_responsible_for_auto_activation;
    [global::ProtoBuf.ProtoMember(1)]
    public bool is_current_user_responsible_for_auto_activation
    {
      get => __pbn__is_current_user_responsible_for_auto_activation ?? default;
      set => __pbn__is_current_user_responsible_for_auto_activation = value;
    }
    public bool ShouldSerializeis_current_user_responsible_for_auto_activation() => __pbn__is_current_user_responsible_for_auto_activation != null;
    public void Resetis_current_user_responsible_for_auto_activation() => __pbn__is_current_user_responsible_for_auto_activation = null;

    private uint? __pbn__brokerage_id;
    [global::ProtoBuf.ProtoMember(2)]
    public uint brokerage_id
    {
      get => __pbn__brokerage_id ?? default;
      set => __pbn__brokerage_id = value;
    }
    public bool ShouldSerializebrokerage_id() => __pbn__brokerage_id != null;
    public void Resetbrokerage_id() => __pbn__brokerage_id = null;

    /// <summary>
    /// An unset max_order_qty reads as 0. Use ShouldSerializemax_order_qty to tell it apart from an
    /// explicit 0.
    /// </summary>
    private uint? __pbn__max_order_qty;
    [global::ProtoBuf.ProtoMember(3)]
    public uint max_order_qty
    {
      get => __pbn__max_order_qty ?? default;
      set => __pbn__max_order_qty = value;
    }
    public bool ShouldSerializemax_order_qty() => __pbn__max_order_qty != null;
    public void Resetmax_order_qty() => __pbn__max_order_qty = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Another request with no fields of its own, so it serializes to nothing unless extension data
  /// is present.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class AccountRiskParametersRequest : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Holds one AccountRiskParameters record for each account returned.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class AccountRiskParametersReport : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    [global::ProtoBuf.ProtoMember(1)]
    public List<AccountRiskParameters> account_risk_parameters { get; } = new List<AccountRiskParameters>();

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Same layout as TradingFeatureEntitlementEntry: a ZigZag account_id under tag 1, then one
  /// optional value under tag 2.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class AccountRiskParameters : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private int? __pbn__account_id;
    [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int account_id
    {
      get => __pbn__account_id ?? default;
      set => __pbn__account_id = value;
    }
    public bool ShouldSerializeaccount_id() => __pbn__account_id != null;
    public void Resetaccount_id() => __pbn__account_id = null;

    /// <summary>
    /// An unset value reads as false and is not written. Only an explicit assignment causes tag 2
    /// to be serialized.
    /// </summary>
    private bool? __pbn__use_realtime_currency_rates;
    [global::ProtoBuf.ProtoMember(2)]
    public bool use_realtime_currency_rates
    {
      get => __pbn__use_realtime_currency_rates ?? default;
      set => __pbn__use_realtime_currency_rates = value;
    }
    public bool ShouldSerializeuse_realtime_currency_rates() => __pbn__use_realtime_currency_rates != null;
    public void Resetuse_realtime_currency_rates() => __pbn__use_realtime_currency_rates = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }
}
