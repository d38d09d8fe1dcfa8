/*
 * Defines a protobuf-net message describing an order's state: identifiers, quantities, prices,
 * timestamps, an attached order, compliance fields and nested collections. Optional scalars and
 * strings are held in nullable backing fields. Each public property returns a default when its
 * field is unset, while paired ShouldSerialize and Reset methods let the serializer omit unset
 * members and let callers clear them. Members marked IsRequired are plain auto-properties, written
 * even when they hold their type's default. Several Obsolete integer time and quantity members sit
 * beside newer timestamp and Decimal members under different tags. The class keeps no link between
 * the two forms, so setting one does not change the other.
 */
using quarevia;
using metadata_2;
using ProtoBuf;
using System;
using System.Collections.Generic;
using strategy_2;
using shared_1;
using System.ComponentModel;

namespace order_2
{
	[ProtoContract]
	public class OrderStatus : IExtensible
	{
		/// <summary>
		/// Holds fields read from the wire that match no ProtoMember tag here. It is created on
		/// demand through GetExtensionObject, so those fields can be written back out.
		/// </summary>
		private IExtension __pbn__extensionData;
		private bool? __pbn__is_snapshot;
		private string __pbn__exec_order_id;
		private string __pbn__detailed_dom_order_id;
		private long? __pbn__status_utc_time;
		private long? __pbn__submission_utc_time;
		private uint? __pbn__uint32_fill_qty;
		private long? __pbn__active_at_utc_time;
		private uint? __pbn__uint32_remaining_qty;
		private string __pbn__reject_message;
		private bool? __pbn__has_fill_with_modified_qty;
		private bool? __pbn__has_fill_with_modified_price;
		private long? __pbn__last_statement_date;
		private uint? __pbn__hang_count;
		private string __pbn__cross_transaction_id;
		private string __pbn__route_cl_order_id;
		private string __pbn__mifid_execution_decision;
		private bool? __pbn__mifid_execution_decision_is_algo;
		private string __pbn__mifid_investment_decision;
		private bool? __pbn__mifid_investment_decision_is_algo;
		private string __pbn__sender_location_id;
		private string __pbn__sender_operator_id;
		private string __pbn__operator_id;
		private string __pbn__fill_care_order_request_id;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

		/// <summary>
		/// Unlike the lists at the end, this array starts as null and is not created by the class
		/// itself.
		/// </summary>
		[ProtoMember(1)]
		public uint[] subscription_ids { get; set; }

		[ProtoMember(2)]
		public bool is_snapshot
		{
			// Example: a fresh instance reads false and ShouldSerialize returns false, so tag 2 is
			// omitted. Assigning false sets the backing field and ShouldSerialize turns true, so
			// an explicit false is written. Reset returns to the first state.
			get => __pbn__is_snapshot ?? false;
			set => __pbn__is_snapshot = value;
		}
		public bool ShouldSerializeis_snapshot() => __pbn__is_snapshot != null;
		public void Resetis_snapshot() => __pbn__is_snapshot = null;

		/// <summary>
		/// IsRequired makes the serializer write this even when it is 0. Its numeric codes are not
		/// interpreted in this class.
		/// </summary>
		[ProtoMember(3, IsRequired = true)]
		public uint status { get; set; }

		/// <summary>
		/// Required string, so an empty string is still written, unlike the optional string
		/// members, which are skipped when unset.
		/// </summary>
		[ProtoMember(4, IsRequired = true)]
		public string order_id { get; set; }

		[ProtoMember(5, IsRequired = true)]
		public string chain_order_id { get; set; }

		[ProtoMember(6), DefaultValue("")]
		public string exec_order_id
		{
			// The getter coalesces to "" so readers need no null checks. ShouldSerialize looks at
			// the raw field, so assigning "" counts as set, while assigning null is the same as
			// calling Reset.
			get => __pbn__exec_order_id ?? "";
			set => __pbn__exec_order_id = value;
		}
		public bool ShouldSerializeexec_order_id() => __pbn__exec_order_id != null;
		public void Resetexec_order_id() => __pbn__exec_order_id = null;

		/// <summary>
		/// Tag numbers need not follow declaration order. This member uses tag 36 while its
		/// neighbours use 6 and 7, and the tag, not the position, identifies it on the wire.
		/// </summary>
		[ProtoMember(36), DefaultValue("")]
		public string detailed_dom_order_id
		{
			get => __pbn__detailed_dom_order_id ?? "";
			set => __pbn__detailed_dom_order_id = value;
		}
		public bool ShouldSerializedetailed_dom_order_id() => __pbn__detailed_dom_order_id != null;
		public void Resetdetailed_dom_order_id() => __pbn__detailed_dom_order_id = null;

		/// <summary>
		/// ZigZag encoding keeps small negative longs short on the wire. This Obsolete member is
		/// stored separately from status_utc_timestamp at tag 24.
		/// </summary>
		[ProtoMember(7, DataFormat = DataFormat.ZigZag), Obsolete]
		public long status_utc_time
		{
			get => __pbn__status_utc_time ?? default;
			set => __pbn__status_utc_time = value;
		}
		public bool ShouldSerializestatus_utc_time() => __pbn__status_utc_time != null;
		public void Resetstatus_utc_time() => __pbn__status_utc_time = null;

		/// <summary>
		/// Level300 makes protobuf-net encode this nullable DateTime as a well-known Timestamp
		/// message rather than the legacy layout.
		/// </summary>
		[ProtoMember(24, IsRequired = true), CompatibilityLevel(CompatibilityLevel.Level300)]
		public DateTime? status_utc_timestamp { get; set; }

		[ProtoMember(8, DataFormat = DataFormat.ZigZag), Obsolete]
		public long submission_utc_time
		{
			get => __pbn__submission_utc_time ?? default;
			set => __pbn__submission_utc_time = value;
		}
		public bool ShouldSerializesubmission_utc_time() => __pbn__submission_utc_time != null;
		public void Resetsubmission_utc_time() => __pbn__submission_utc_time = null;
		
		[ProtoMember(25, IsRequired = true), CompatibilityLevel(CompatibilityLevel.Level300)]
		public DateTime? submission_utc_timestamp { get; set; }
		/// <summary>
		/// This Obsolete uint quantity at tag 9 is kept apart from the Decimal fill_qty at tag 28.
		/// A value set on one is not reflected in the other.
		/// </summary>
		[ProtoMember(9), Obsolete]
		public uint uint32_fill_qty
		{
			get => __pbn__uint32_fill_qty ?? default;
			set => __pbn__uint32_fill_qty = value;
		}
		public bool ShouldSerializeuint32_fill_qty() => __pbn__uint32_fill_qty != null;
		public void Resetuint32_fill_qty() => __pbn__uint32_fill_qty = null;
		[ProtoMember(28)]
		public quarevia.Decimal fill_qty { get; set; }

		/// <summary>
		/// The required counters and prices below are auto-properties with no backing field. They
		/// have no unset state, so there is always a value to write.
		/// </summary>
		[ProtoMember(10, IsRequired = true)]
		public uint fill_cnt { get; set; }

		/// <summary>
		/// Signed and ZigZag-encoded. Its scaling is not fixed by this class, and it is independent
		/// of avg_fill_price_correct at tag 27.
		/// </summary>
		[ProtoMember(11, DataFormat = DataFormat.ZigZag, IsRequired = true)]
		public long scaled_avg_fill_price { get; set; }
		[ProtoMember(27, IsRequired = true)]
		public Double avg_fill_price_correct { get; set; }
		[ProtoMember(12, DataFormat = DataFormat.ZigZag), Obsolete]
		public long active_at_utc_time
		{
			get => __pbn__active_at_utc_time ?? default;
			set => __pbn__active_at_utc_time = value;
		}
		public bool ShouldSerializeactive_at_utc_time() => __pbn__active_at_utc_time != null;
		public void Resetactive_at_utc_time() => __pbn__active_at_utc_time = null;
		[ProtoMember(26), CompatibilityLevel(CompatibilityLevel.Level300)]
		public DateTime? active_at_utc_timestamp { get; set; }

		[ProtoMember(13), Obsolete]
		public uint uint32_remaining_qty
		{
			get => __pbn__uint32_remaining_qty ?? default;
			set => __pbn__uint32_remaining_qty = value;
		}
		public bool ShouldSerializeuint32_remaining_qty() => __pbn__uint32_remaining_qty != null;
		public void Resetuint32_remaining_qty() => __pbn__uint32_remaining_qty = null;
		[ProtoMember(29)]
		public quarevia.Decimal remaining_qty { get; set; }

		/// <summary>
		/// Nested message; null when absent, and the serializer skips a null reference.
		/// </summary>
		[ProtoMember(14)]
		public Order order { get; set; }

		[ProtoMember(30), CompatibilityLevel(CompatibilityLevel.Level300)]
		public DateTime? reject_utc_timestamp { get; set; }

		[ProtoMember(31), DefaultValue("")]
		public string reject_message
		{
			get => __pbn__reject_message ?? "";
			set => __pbn__reject_message = value;
		}
		public bool ShouldSerializereject_message() => __pbn__reject_message != null;
		public void Resetreject_message() => __pbn__reject_message = null;
		[ProtoMember(32), CompatibilityLevel(CompatibilityLevel.Level300)]
		public DateTime? cancel_utc_timestamp { get; set; }

		[ProtoMember(33), CompatibilityLevel(CompatibilityLevel.Level300)]
		public DateTime? fill_utc_timestamp { get; set; }

		[ProtoMember(34), Obsolete]
		public bool has_fill_with_modified_qty
		{
			get => __pbn__has_fill_with_modified_qty ?? default;
			set => __pbn__has_fill_with_modified_qty = value;
		}
		public bool ShouldSerializehas_fill_with_modified_qty() => __pbn__has_fill_with_modified_qty != null;
		public void Resethas_fill_with_modified_qty() => __pbn__has_fill_with_modified_qty = null;

		[ProtoMember(35), Obsolete]
		public bool has_fill_with_modified_price
		{
			get => __pbn__has_fill_with_modified_price ?? default;
			set => __pbn__has_fill_with_modified_price = value;
		}
		public bool ShouldSerializehas_fill_with_modified_price() => __pbn__has_fill_with_modified_price != null;
		public void Resethas_fill_with_modified_price() => __pbn__has_fill_with_modified_price = null;

		[ProtoMember(16, IsRequired = true)]
		public string entered_by_user { get; set; }

		/// <summary>
		/// Required long encoded with ZigZag. By contrast, last_statement_date below is optional
		/// and reads 0 when unset, so only ShouldSerializelast_statement_date tells an explicit 0
		/// from unset.
		/// </summary>
		[ProtoMember(17, DataFormat = DataFormat.ZigZag, IsRequired = true)]
		public long first_statement_date { get; set; }

		[ProtoMember(18, DataFormat = DataFormat.ZigZag)]
		public long last_statement_date
		{
			get => __pbn__last_statement_date ?? default;
			set => __pbn__last_statement_date = value;
		}
		public bool ShouldSerializelast_statement_date() => __pbn__last_statement_date != null;
		public void Resetlast_statement_date() => __pbn__last_statement_date = null;

		/// <summary>
		/// ZigZag suits a signed int that may be negative. The field is required, so it is written
		/// even when 0.
		/// </summary>
		[ProtoMember(20, DataFormat = DataFormat.ZigZag, IsRequired = true)]
		public int account_id { get; set; }

		[ProtoMember(21)]
		public CompoundOrderStructure compound_order_structure { get; set; }

		/// <summary>
		/// Reads 0 when unset; use ShouldSerializehang_count to tell an explicit 0 apart.
		/// </summary>
		[ProtoMember(22)]
		public uint hang_count
		{
			get => __pbn__hang_count ?? default;
			set => __pbn__hang_count = value;
		}
		public bool ShouldSerializehang_count() => __pbn__hang_count != null;
		public void Resethang_count() => __pbn__hang_count = null;

		[ProtoMember(23)]
		public SyntheticStrategyProperties strategy_properties { get; set; }

		[ProtoMember(37), DefaultValue("")]
		public string cross_transaction_id
		{
			get => __pbn__cross_transaction_id ?? "";
			set => __pbn__cross_transaction_id = value;
		}
		public bool ShouldSerializecross_transaction_id() => __pbn__cross_transaction_id != null;
		public void Resetcross_transaction_id() => __pbn__cross_transaction_id = null;

		[ProtoMember(39)]
		public Commission fill_commission { get; set; }

		[ProtoMember(40), DefaultValue("")]
		public string route_cl_order_id
		{
			get => __pbn__route_cl_order_id ?? "";
			set => __pbn__route_cl_order_id = value;
		}
		public bool ShouldSerializeroute_cl_order_id() => __pbn__route_cl_order_id != null;
		public void Resetroute_cl_order_id() => __pbn__route_cl_order_id = null;

		[ProtoMember(41), DefaultValue("")]
		public string mifid_execution_decision
		{
			get => __pbn__mifid_execution_decision ?? "";
			set => __pbn__mifid_execution_decision = value;
		}
		public bool ShouldSerializemifid_execution_decision() => __pbn__mifid_execution_decision != null;
		public void Resetmifid_execution_decision() => __pbn__mifid_execution_decision = null;

		/// <summary>
		/// The is_algo flags pair with the decision strings above but are tracked separately.
		/// Setting a string leaves its flag unset, and setting a flag leaves its string unset.
		/// </summary>
		[ProtoMember(42)]
		public bool mifid_execution_decision_is_algo
		{
			get => __pbn__mifid_execution_decision_is_algo ?? default;
			set => __pbn__mifid_execution_decision_is_algo = value;
		}
		public bool ShouldSerializemifid_execution_decision_is_algo() => __pbn__mifid_execution_decision_is_algo != null;
		public void Resetmifid_execution_decision_is_algo() => __pbn__mifid_execution_decision_is_algo = null;

		[ProtoMember(43), DefaultValue("")]
		public string mifid_investment_decision
		{
			get => __pbn__mifid_investment_decision ?? "";
			set => __pbn__mifid_investment_decision = value;
		}
		public bool ShouldSerializemifid_investment_decision() => __pbn__mifid_investment_decision != null;
		public void Resetmifid_investment_decision() => __pbn__mifid_investment_decision = null;

		[ProtoMember(44)]
		public bool mifid_investment_decision_is_algo
		{
			get => __pbn__mifid_investment_decision_is_algo ?? default;
			set => __pbn__mifid_investment_decision_is_algo = value;
		}
		public bool ShouldSerializemifid_investment_decision_is_algo() => __pbn__mifid_investment_decision_is_algo != null;
		public void Resetmifid_investment_decision_is_algo() => __pbn__mifid_investment_decision_is_algo = null;

		[ProtoMember(45), DefaultValue("")]
		public string sender_location_id
		{
			get => __pbn__sender_location_id ?? "";
			set => __pbn__sender_location_id = value;
		}
		public bool ShouldSerializesender_location_id() => __pbn__sender_location_id != null;
		public void Resetsender_location_id() => __pbn__sender_location_id = null;

		[ProtoMember(46), DefaultValue("")]
		public string sender_operator_id
		{
			get => __pbn__sender_operator_id ?? "";
			set => __pbn__sender_operator_id = value;
		}
		public bool ShouldSerializesender_operator_id() => __pbn__sender_operator_id != null;
		public void Resetsender_operator_id() => __pbn__sender_operator_id = null;

		[ProtoMember(47), DefaultValue("")]
		public string operator_id
		{
			get => __pbn__operator_id ?? "";
			set => __pbn__operator_id = value;
		}
		public bool ShouldSerializeoperator_id() => __pbn__operator_id != null;
		public void Resetoperator_id() => __pbn__operator_id = null;

		[ProtoMember(48), DefaultValue("")]
		public string fill_care_order_request_id
		{
			get => __pbn__fill_care_order_request_id ?? "";
			set => __pbn__fill_care_order_request_id = value;
		}
		public bool ShouldSerializefill_care_order_request_id() => __pbn__fill_care_order_request_id != null;
		public void Resetfill_care_order_request_id() => __pbn__fill_care_order_request_id = null;

		/// <summary>
		/// Get-only lists created at construction, so they are never null. The deserializer appends
		/// decoded items to them, and callers fill them with Add rather than by assignment.
		/// </summary>
		[ProtoMember(15)]
		public List<TransactionStatus> transaction_statuses { get; } = new List<TransactionStatus>();
		[ProtoMember(19)]
		public List<ContractMetadata> contract_metadata { get; } = new List<ContractMetadata>();
		[ProtoMember(38)]
		public List<NamedValue> exchange_extra_attributes { get; } = new List<NamedValue>();
	}
}
