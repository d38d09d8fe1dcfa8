using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Reactive;
using System.Reactive.Subjects;
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;
using briribex.api;


namespace briribex.config
{
    /// <summary>
    /// Message definition for AlgoAnalytics
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"AlgoAnalytics")]
    public class AlgoAnalytics : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Null means "never set or read". The getter turns this into false, and
      /// ShouldSerializeenable_report uses it to leave the field off the wire.
      /// </summary>
      private bool? __pbn__enable_report;

      /// <summary>
      /// Holds any fields read from the wire that this contract does not declare, so a message read
      /// and written again by this code keeps them instead of silently dropping them.
      /// </summary>
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Field ordinal = 1
      /// </summary>
      [global::ProtoBuf.ProtoMember(1)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool enable_report
      {
        get => __pbn__enable_report ?? default(bool);
        set => __pbn__enable_report = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializeenable_report() =>  __pbn__enable_report != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetenable_report() => __pbn__enable_report = default(bool?);
    }


    /// <summary>
    /// Message definition for AlgoConfig
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"AlgoConfig")]
    public class AlgoConfig : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Every scalar here is nullable for the same reason. Null marks a field as unset, so the
      /// getter supplies the declared default and the matching ShouldSerialize method returns
      /// false. A field explicitly assigned its default value (for example standard_deviations =
      /// 0.5) is non-null and is still written. Reset returns it to the unset state.
      /// </summary>
      private double? __pbn__standard_deviations;
      private double? __pbn__min_pov;
      private uint? __pbn__get_done_allowance_seconds;
      private uint? __pbn__algo_end_time_reduction_ms;
      private bool? __pbn__get_done_with_immediate_order;
      private uint? __pbn__arrival_interval_in_seconds;
      private double? __pbn__mean_variance_decay;
      private int? __pbn__moving_average_window;
      private uint? __pbn__max_working_children;
      private double? __pbn__payup_turn_t_seconds;
      private uint? __pbn__matrix_levels_number;
      private bool? __pbn__use_arrival_default_i_would;
      private bool? __pbn__arrival_can_split_orders;
      private double? __pbn__payup_throttle_seconds;
      private uint? __pbn__expiration_signal_interval_ms;
      private uint? __pbn__robot_quantity;
      private uint? __pbn__pending_order_timeout_seconds;
      private uint? __pbn__profit_algo_precision;
      private double? __pbn__skip_slices_threshold_pct;
      /// <summary>
      /// The string fields follow the same rule. Null means unset and yields the default text,
      /// while an empty string is a real value and is returned as is.
      /// </summary>
      private string __pbn__bid_payup_ml_model_name;
      private string __pbn__ask_payup_ml_model_name;
      private bool? __pbn__enable_live_metrics;
      private bool? __pbn__use_fine_tuned_models;
      private string __pbn__price_bands_reject_text;
      private string __pbn__cross_trade_designation_text;
      private double? __pbn__slice_interval_threshold_seconds;
      private uint? __pbn__last_trade_info_usage_delay_threshold_ms;
      private uint? __pbn__md_wait_period_ms;
      private uint? __pbn__pending_security_timeout_ms;
      private uint? __pbn__security_expiration_threshold_ms;

      /// <summary>
      /// Keeps fields this contract does not declare, so a message read and written again keeps
      /// them.
      /// </summary>
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Field ordinal = 10
      /// </summary>
      [global::ProtoBuf.ProtoMember(10)]
      [global::System.ComponentModel.DefaultValue(0.5)]
      public double standard_deviations
      {
        // The fallback must stay equal to the DefaultValue attribute above. protobuf-net uses the
        // attribute to decide what counts as a default, while readers of this property get this
        // literal.
        get => __pbn__standard_deviations ?? 0.5;
        set => __pbn__standard_deviations = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializestandard_deviations() =>  __pbn__standard_deviations != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetstandard_deviations() => __pbn__standard_deviations = default(double?);

      /// <summary>
      /// Field ordinal = 30
      /// </summary>
      [global::ProtoBuf.ProtoMember(30)]
      [global::System.ComponentModel.DefaultValue(0.05)]
      public double min_pov
      {
        // The default of 0.05 applies only while the field is unset. An explicit 0 is kept as 0
        // and is serialized.
        get => __pbn__min_pov ?? 0.05;
        set => __pbn__min_pov = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializemin_pov() =>  __pbn__min_pov != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetmin_pov() => __pbn__min_pov = default(double?);

      /// <summary>
      /// Field ordinal = 35
      /// </summary>
      [global::ProtoBuf.ProtoMember(35)]
      [global::System.ComponentModel.DefaultValue(60u)]
      public uint get_done_allowance_seconds
      {
        // The value is in whole seconds and is unsigned, so it cannot go below zero. The default
        // of 60 is one minute.
        get => __pbn__get_done_allowance_seconds ?? 60;
        set => __pbn__get_done_allowance_seconds = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializeget_done_allowance_seconds() =>  __pbn__get_done_allowance_seconds != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetget_done_allowance_seconds() => __pbn__get_done_allowance_seconds = default(uint?);

      /// <summary>
      /// Field ordinal = 36
      /// </summary>
      [global::ProtoBuf.ProtoMember(36)]
      [global::System.ComponentModel.DefaultValue(500u)]
      public uint algo_end_time_reduction_ms
      {
        // The value is in milliseconds. The default of 500 is half a second.
        get => __pbn__algo_end_time_reduction_ms ?? 500;
        set => __pbn__algo_end_time_reduction_ms = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializealgo_end_time_reduction_ms() =>  __pbn__algo_end_time_reduction_ms != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetalgo_end_time_reduction_ms() => __pbn__algo_end_time_reduction_ms = default(uint?);

      /// <summary>
      /// Field ordinal = 37
      /// </summary>
      [global::ProtoBuf.ProtoMember(37)]
      [global::System.ComponentModel.DefaultValue(true)]
      public bool get_done_with_immediate_order
      {
        // This flag defaults to true, so an unset field is read as true. Only an explicit false
        // turns it off.
        get => __pbn__get_done_with_immediate_order ?? true;
        set => __pbn__get_done_with_immediate_order = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializeget_done_with_immediate_order() =>  __pbn__get_done_with_immediate_order != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetget_done_with_immediate_order() => __pbn__get_done_with_immediate_order = default(bool?);

      /// <summary>
      /// Field ordinal = 45
      /// </summary>
      [global::ProtoBuf.ProtoMember(45)]
      [global::System.ComponentModel.DefaultValue(1u)]
      public uint arrival_interval_in_seconds
      {
        get => __pbn__arrival_interval_in_seconds ?? 1;
        set => __pbn__arrival_interval_in_seconds = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializearrival_interval_in_seconds() =>  __pbn__arrival_interval_in_seconds != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetarrival_interval_in_seconds() => __pbn__arrival_interval_in_seconds = default(uint?);

      /// <summary>
      /// Field ordinal = 80
      /// </summary>
      [global::ProtoBuf.ProtoMember(80)]
      [global::System.ComponentModel.DefaultValue(0.01)]
      public double mean_variance_decay
      {
        get => __pbn__mean_variance_decay ?? 0.01;
        set => __pbn__mean_variance_decay = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializemean_variance_decay() =>  __pbn__mean_variance_decay != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetmean_variance_decay() => __pbn__mean_variance_decay = default(double?);

      /// <summary>
      /// Field ordinal = 90
      /// </summary>
      [global::ProtoBuf.ProtoMember(90)]
      [global::System.ComponentModel.DefaultValue(500)]
      public int moving_average_window
      {
        // This is the only signed count in this message, so a negative window can be stored and
        // read back. Consumers get whatever was set.
        get => __pbn__moving_average_window ?? 500;
        set => __pbn__moving_average_window = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializemoving_average_window() =>  __pbn__moving_average_window != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetmoving_average_window() => __pbn__moving_average_window = default(int?);

      /// <summary>
      /// Field ordinal = 110
      /// </summary>
      [global::ProtoBuf.ProtoMember(110)]
      [global::System.ComponentModel.DefaultValue(5u)]
      public uint max_working_children
      {
        get => __pbn__max_working_children ?? 5;
        set => __pbn__max_working_children = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializemax_working_children() =>  __pbn__max_working_children != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetmax_working_children() => __pbn__max_working_children = default(uint?);

      /// <summary>
      /// Field ordinal = 120
      /// </summary>
      [global::ProtoBuf.ProtoMember(120)]
      [global::System.ComponentModel.DefaultValue(2d)]
      public double payup_turn_t_seconds
      {
        get => __pbn__payup_turn_t_seconds ?? 2d;
        set => __pbn__payup_turn_t_seconds = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializepayup_turn_t_seconds() =>  __pbn__payup_turn_t_seconds != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetpayup_turn_t_seconds() => __pbn__payup_turn_t_seconds = default(double?);

      /// <summary>
      /// Field ordinal = 125
      /// </summary>
      [global::ProtoBuf.ProtoMember(125)]
      [global::System.ComponentModel.DefaultValue(3u)]
      public uint matrix_levels_number
      {
        get => __pbn__matrix_levels_number ?? 3;
        set => __pbn__matrix_levels_number = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializematrix_levels_number() =>  __pbn__matrix_levels_number != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetmatrix_levels_number() => __pbn__matrix_levels_number = default(uint?);

      /// <summary>
      /// Field ordinal = 130
      /// </summary>
      [global::ProtoBuf.ProtoMember(130)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool use_arrival_default_i_would
      {
        get => __pbn__use_arrival_default_i_would ?? default(bool);
        set => __pbn__use_arrival_default_i_would = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializeuse_arrival_default_i_would() =>  __pbn__use_arrival_default_i_would != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetuse_arrival_default_i_would() => __pbn__use_arrival_default_i_would = default(bool?);

      /// <summary>
      /// Field ordinal = 131
      /// </summary>
      [global::ProtoBuf.ProtoMember(131)]
      [global::System.ComponentModel.DefaultValue(true)]
      public bool arrival_can_split_orders
      {
        // This flag defaults to true, so an unset field means "allowed". To turn it off it must be
        // set explicitly to false, and that false value is then written.
        get => __pbn__arrival_can_split_orders ?? true;
        set => __pbn__arrival_can_split_orders = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializearrival_can_split_orders() =>  __pbn__arrival_can_split_orders != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetarrival_can_split_orders() => __pbn__arrival_can_split_orders = default(bool?);

      /// <summary>
      /// Field ordinal = 140
      /// </summary>
      [global::ProtoBuf.ProtoMember(140)]
      [global::System.ComponentModel.DefaultValue(10d)]
      public double payup_throttle_seconds
      {
        get => __pbn__payup_throttle_seconds ?? 10d;
        set => __pbn__payup_throttle_seconds = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializepayup_throttle_seconds() =>  __pbn__payup_throttle_seconds != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetpayup_throttle_seconds() => __pbn__payup_throttle_seconds = default(double?);

      /// <summary>
      /// Field ordinal = 141
      /// </summary>
      [global::ProtoBuf.ProtoMember(141)]
      [global::System.ComponentModel.DefaultValue(10u)]
      public uint expiration_signal_interval_ms
      {
        // The value is in milliseconds. The default of 10 is one hundredth of a second.
        get => __pbn__expiration_signal_interval_ms ?? 10u;
        set => __pbn__expiration_signal_interval_ms = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializeexpiration_signal_interval_ms() =>  __pbn__expiration_signal_interval_ms != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetexpiration_signal_interval_ms() => __pbn__expiration_signal_interval_ms = default(uint?);

      /// <summary>
      /// Field ordinal = 220
      /// </summary>
      [global::ProtoBuf.ProtoMember(220)]
      [global::System.ComponentModel.DefaultValue(50u)]
      public uint robot_quantity
      {
        // Robot quantities per symbol can also come from security_cfg_map. This is only the
        // message-wide value, 50 when unset.
        get => __pbn__robot_quantity ?? 50;
        set => __pbn__robot_quantity = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializerobot_quantity() =>  __pbn__robot_quantity != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetrobot_quantity() => __pbn__robot_quantity = default(uint?);

      /// <summary>
      /// Field ordinal = 240
      /// </summary>
      [global::ProtoBuf.ProtoMember(240)]
      [global::System.ComponentModel.DefaultValue(5u)]
      public uint pending_order_timeout_seconds
      {
        get => __pbn__pending_order_timeout_seconds ?? 5;
        set => __pbn__pending_order_timeout_seconds = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializepending_order_timeout_seconds() =>  __pbn__pending_order_timeout_seconds != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetpending_order_timeout_seconds() => __pbn__pending_order_timeout_seconds = default(uint?);

      /// <summary>
      /// Field ordinal = 250
      /// </summary>
      [global::ProtoBuf.ProtoMember(250)]
      [global::System.ComponentModel.DefaultValue(3u)]
      public uint profit_algo_precision
      {
        get => __pbn__profit_algo_precision ?? 3;
        set => __pbn__profit_algo_precision = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializeprofit_algo_precision() =>  __pbn__profit_algo_precision != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetprofit_algo_precision() => __pbn__profit_algo_precision = default(uint?);

      /// <summary>
      /// Field ordinal = 260
      /// </summary>
      [global::ProtoBuf.ProtoMember(260)]
      [global::System.ComponentModel.DefaultValue(0.3)]
      public double skip_slices_threshold_pct
      {
        // The default of 0.3 applies only while the field is unset. An explicit 0 is kept and
        // serialized.
        get => __pbn__skip_slices_threshold_pct ?? 0.3;
        set => __pbn__skip_slices_threshold_pct = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializeskip_slices_threshold_pct() =>  __pbn__skip_slices_threshold_pct != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetskip_slices_threshold_pct() => __pbn__skip_slices_threshold_pct = default(double?);

      /// <summary>
      /// Field ordinal = 312
      /// </summary>
      [global::ProtoBuf.ProtoMember(312)]
      [global::System.ComponentModel.DefaultValue("future_tick_cat_bid")]
      public string bid_payup_ml_model_name
      {
        // The bid and ask model names have separate defaults that differ only in their suffix.
        // Changing one leaves the other as it was.
        get => __pbn__bid_payup_ml_model_name ?? "future_tick_cat_bid";
        set => __pbn__bid_payup_ml_model_name = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializebid_payup_ml_model_name() =>  __pbn__bid_payup_ml_model_name != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetbid_payup_ml_model_name() => __pbn__bid_payup_ml_model_name = default(string);

      /// <summary>
      /// Field ordinal = 313
      /// </summary>
      [global::ProtoBuf.ProtoMember(313)]
      [global::System.ComponentModel.DefaultValue("future_tick_cat_ask")]
      public string ask_payup_ml_model_name
      {
        get => __pbn__ask_payup_ml_model_name ?? "future_tick_cat_ask";
        set => __pbn__ask_payup_ml_model_name = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializeask_payup_ml_model_name() =>  __pbn__ask_payup_ml_model_name != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetask_payup_ml_model_name() => __pbn__ask_payup_ml_model_name = default(string);

      /// <summary>
      /// Field ordinal = 330
      /// </summary>
      [global::ProtoBuf.ProtoMember(330)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool enable_live_metrics
      {
        get => __pbn__enable_live_metrics ?? default(bool);
        set => __pbn__enable_live_metrics = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializeenable_live_metrics() =>  __pbn__enable_live_metrics != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetenable_live_metrics() => __pbn__enable_live_metrics = default(bool?);

      /// <summary>
      /// Field ordinal = 340
      /// </summary>
      [global::ProtoBuf.ProtoMember(340)]
      [global::System.ComponentModel.DefaultValue(true)]
      public bool use_fine_tuned_models
      {
        // This flag defaults to true, so an unset field is read as true. Only an explicit false
        // turns it off.
        get => __pbn__use_fine_tuned_models ?? true;
        set => __pbn__use_fine_tuned_models = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializeuse_fine_tuned_models() =>  __pbn__use_fine_tuned_models != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetuse_fine_tuned_models() => __pbn__use_fine_tuned_models = default(bool?);

      /// <summary>
      /// Field ordinal = 270
      /// Text used when a Price-Bands reject even though based on symbology.SymbolInfind_venue_for_symbol().price_bands
      /// </summary>
      [global::ProtoBuf.ProtoMember(270)]
      [global::System.ComponentModel.DefaultValue("(?#CMEILink2And3).*Order price is outside the limits.*|(?#CMEILink2And3).*Order price is outside bands.*|(?#CFE).*Price doesn't fit tick size or is too large or small.*|(?#CFE2).*A: Limit order too aggressive*")]
      public string price_bands_reject_text
      {
        // The default is one regular expression with alternatives joined by "|". Each "(?#...)"
        // group is an inline comment that .NET regex ignores, so the alternatives match on the
        // text after it. Replacing this value replaces all alternatives at once, so a custom value
        // must repeat any default alternatives it still needs.
        get => __pbn__price_bands_reject_text ?? "(?#CMEILink2And3).*Order price is outside the limits.*|(?#CMEILink2And3).*Order price is outside bands.*|(?#CFE).*Price doesn't fit tick size or is too large or small.*|(?#CFE2).*A: Limit order too aggressive*";
        // Assigning null here does not store an empty pattern. It clears the field, so the getter
        // falls back to the full default pattern and the field is no longer serialized.
        set => __pbn__price_bands_reject_text = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializeprice_bands_reject_text() =>  __pbn__price_bands_reject_text != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetprice_bands_reject_text() => __pbn__price_bands_reject_text = default(string);

      /// <summary>
      /// Field ordinal = 280
      /// Text used when a Cross Orders reject (for any venue)
      /// </summary>
      [global::ProtoBuf.ProtoMember(280)]
      [global::System.ComponentModel.DefaultValue("cross-trade")]
      public string cross_trade_designation_text
      {
        // A plain text value rather than a pattern. Unlike price_bands_reject_text, it has no "|"
        // alternatives.
        get => __pbn__cross_trade_designation_text ?? "cross-trade";
        set => __pbn__cross_trade_designation_text = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializecross_trade_designation_text() =>  __pbn__cross_trade_designation_text != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetcross_trade_designation_text() => __pbn__cross_trade_designation_text = default(string);

      /// <summary>
      /// Field ordinal = 290
      /// </summary>
      [global::ProtoBuf.ProtoMember(290)]
      [global::System.ComponentModel.DefaultValue(60d)]
      public double slice_interval_threshold_seconds
      {
        get => __pbn__slice_interval_threshold_seconds ?? 60d;
        set => __pbn__slice_interval_threshold_seconds = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializeslice_interval_threshold_seconds() =>  __pbn__slice_interval_threshold_seconds != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetslice_interval_threshold_seconds() => __pbn__slice_interval_threshold_seconds = default(double?);

      /// <summary>
      /// Field ordinal = 400
      /// </summary>
      [global::ProtoBuf.ProtoMember(400)]
      [global::System.ComponentModel.DefaultValue(10u)]
      public uint last_trade_info_usage_delay_threshold_ms
      {
        // The value is in milliseconds. The default of 10 is one hundredth of a second.
        get => __pbn__last_trade_info_usage_delay_threshold_ms ?? 10;
        set => __pbn__last_trade_info_usage_delay_threshold_ms = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializelast_trade_info_usage_delay_threshold_ms() =>  __pbn__last_trade_info_usage_delay_threshold_ms != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetlast_trade_info_usage_delay_threshold_ms() => __pbn__last_trade_info_usage_delay_threshold_ms = default(uint?);

      /// <summary>
      /// Field ordinal = 410
      /// </summary>
      [global::ProtoBuf.ProtoMember(410)]
      [global::System.ComponentModel.DefaultValue(5000u)]
      public uint md_wait_period_ms
      {
        // The value is in milliseconds. The default of 5000 is 5 seconds.
        get => __pbn__md_wait_period_ms ?? 5000u;
        set => __pbn__md_wait_period_ms = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializemd_wait_period_ms() =>  __pbn__md_wait_period_ms != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetmd_wait_period_ms() => __pbn__md_wait_period_ms = default(uint?);

      /// <summary>
      /// Field ordinal = 420
      /// </summary>
      [global::ProtoBuf.ProtoMember(420)]
      [global::System.ComponentModel.DefaultValue(15000u)]
      public uint pending_security_timeout_ms
      {
        // The value is in milliseconds. The default of 15000 is 15 seconds, three times the
        // default md_wait_period_ms and security_expiration_threshold_ms.
        get => __pbn__pending_security_timeout_ms ?? 15000;
        set => __pbn__pending_security_timeout_ms = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializepending_security_timeout_ms() =>  __pbn__pending_security_timeout_ms != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetpending_security_timeout_ms() => __pbn__pending_security_timeout_ms = default(uint?);

      /// <summary>
      /// Field ordinal = 430
      /// </summary>
      [global::ProtoBuf.ProtoMember(430)]
      [global::System.ComponentModel.DefaultValue(5000u)]
      public uint security_expiration_threshold_ms
      {
        // The value is in milliseconds. The default of 5000 is 5 seconds.
        get => __pbn__security_expiration_threshold_ms ?? 5000;
        set => __pbn__security_expiration_threshold_ms = value;
      }

      /// <summary>
      /// Gets whether due to value semantics this field has not been deserialized or explicitly initialised
      /// </summary>
      public bool ShouldSerializesecurity_expiration_threshold_ms() =>  __pbn__security_expiration_threshold_ms != null;

      /// <summary>
      /// Resets the field to its default value as implemented in OnDeserializing()
      /// </summary>
      public void Resetsecurity_expiration_threshold_ms() => __pbn__security_expiration_threshold_ms = default(uint?);

      /// <summary>
      /// Field ordinal = 230
      /// </summary>
      [global::ProtoBuf.ProtoMember(230)]
      public global::System.Collections.Generic.List<SecurityConfigMap> security_cfg_map { get; } = new global::System.Collections.Generic.List<SecurityConfigMap>();


      /// <summary>
      /// A nested contract. Its two maps are keyed by symbol, and a symbol may appear in one map
      /// and not in the other, so each map must be looked up on its own.
      /// </summary>
      [global::ProtoBuf.ProtoContract(Name = @"SecurityConfigMap")]
      public class SecurityConfigMap : global::ProtoBuf.IExtensible
      {

        /// <summary>
        /// Keeps fields this nested contract does not declare, so they survive being read and
        /// written again.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// key is symbol, value is robot name
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        [global::ProtoBuf.ProtoMap]
        public global::System.Collections.Generic.Dictionary<string, string> names_cfg { get; } = new global::System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// key is symbol, value is quantity
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        [global::ProtoBuf.ProtoMap]
        public global::System.Collections.Generic.Dictionary<string, uint> quantity_cfg { get; } = new global::System.Collections.Generic.Dictionary<string, uint>();

      }

    }


    /// <summary>
    /// Message definition for CppConfig
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CppConfig")]
    public class CppConfig : global::ProtoBuf.IExtensible
    {

      /// <summary>
      /// The map property below is get-only and created with the object, so it is never null. An
      /// absent field leaves it empty rather than null.
      /// </summary>
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Field ordinal = 1
      /// </summary>
      [global::ProtoBuf.ProtoMember(1)]
      [global::ProtoBuf.ProtoMap]
      public global::System.Collections.Generic.Dictionary<string, double> cpp_entry { get; } = new global::System.Collections.Generic.Dictionary<string, double>();

    }

    /// <summary>
    /// Message definition for CmeSymbolMics
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CmeSymbolMics")]
    public class CmeSymbolMics : global::ProtoBuf.IExtensible
    {

      /// <summary>
      /// The map property below is get-only and created with the object, so it is never null. When
      /// the field is absent it is simply empty. Its values use the CMEMics type from the api
      /// namespace.
      /// </summary>
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Field ordinal = 1
      /// </summary>
      [global::ProtoBuf.ProtoMember(1)]
      [global::ProtoBuf.ProtoMap]
      public global::System.Collections.Generic.Dictionary<string, api.CMEMics> cme_mic { get; } = new global::System.Collections.Generic.Dictionary<string, api.CMEMics>();

    }

    /// <summary>
    /// Message definition for QUAREVIACustomers
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"QUAREVIACustomers")]
    public class QUAREVIACustomers : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// No default and no ShouldSerialize method: this array stays null until a value is set or
      /// read, so callers must handle null, not just an empty array.
      /// </summary>
      private int[] __pbn__customer_id;

      /// <summary>
      /// Keeps fields this contract does not declare, so they survive being read and written again.
      /// </summary>
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Field ordinal = 1
      /// </summary>
      [global::ProtoBuf.ProtoMember(1)]
      public int[] customer_id
      {
        get => __pbn__customer_id;
        set => __pbn__customer_id = value;
      }

    }
}
