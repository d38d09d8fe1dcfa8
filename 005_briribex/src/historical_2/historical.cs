/*
 * Defines protobuf-net message contracts for historical market data: a time-bar request built from
 * TimeBarParameters (optionally with ContinuationParameters), the TimeBar records and
 * TimeBarReport that answer it, a TimeAndSalesReport carrying lists of quotes, and a BarRange made
 * of a count plus an optional time, index and direction. Optional scalars keep a nullable backing
 * field so that an unset field and a field explicitly set to its default can be told apart. For
 * such a field, the getter falls back to a default, a ShouldSerialize method reports whether it
 * was set, and a Reset method clears it. Required members are plain auto-properties, repeated
 * members are lists or arrays, and enum-like members are carried as uint, with nested enums
 * listing the known numbers. Every class also keeps wire fields it does not declare in an
 * extension object.
 */
using System;
using ProtoBuf;

namespace historical_2{
	/// <summary>
	/// Reports on status of a time and sales request for sets of quote records.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class TimeAndSalesReport : global::ProtoBuf.IExtensible{
		/// <summary>
		/// Holds wire fields that this contract does not declare, so protobuf-net can carry them
		/// through a read and a later write instead of dropping them. It stays null until something
		/// needs to store such a field.
		/// </summary>
		private global::ProtoBuf.IExtension __pbn__extensionData;
		/// <summary>
		/// Explicit IExtensible member. The helper works through a ref to the field above, so it
		/// can create the store on demand and assign it back; it creates the store only when
		/// createIfMissing is true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
		/// <summary>
		/// Parameterless constructor. The quotes and corrections lists come from their property
		/// initializers, so a fresh report already has two empty lists.
		/// </summary>
		public TimeAndSalesReport(){}

		/// <summary>
		/// Lists the known numbers for result_code. The values are sparse (0, 2 and 4, then 101
		/// upward), so compare against members rather than treating the number as a range.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public enum ResultCode{
			RESULT_CODE_SUCCESS = 0,
			RESULT_CODE_DROPPED = 2,
			RESULT_CODE_DISCONNECTED = 4,
			RESULT_CODE_FAILURE = 101,
			RESULT_CODE_ACCESS_DENIED = 103,
			RESULT_CODE_NOT_FOUND = 104,
			RESULT_CODE_OUTSIDE_ALLOWED_RANGE = 105,

			RESULT_CODE_ACTIVE_REQUESTS_LIMIT_VIOLATION = 106,
			RESULT_CODE_REQUEST_RATE_LIMIT_VIOLATION = 107,
			RESULT_CODE_NOT_SUPPORTED = 110,
			RESULT_CODE_INVALID_PARAMS = 111
		}

		/// <summary>
		/// Required, so protobuf-net always writes it, even when it is 0. TwosComplement here is a
		/// plain varint, which suits an unsigned id.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"request_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint request_id { get; set; }

		/// <summary>
		/// Carries a ResultCode number as a plain uint. Casting with
		/// (TimeAndSalesReport.ResultCode)result_code gives the member, and any number that no
		/// member matches is still kept rather than rejected.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint result_code { get; set; }
		/// <summary>
		/// Null means up_to_utc_time was never set. The getter then reports 0, so use
		/// ShouldSerializeup_to_utc_time to tell absence apart from an explicit 0.
		/// </summary>
		private long? __pbn__up_to_utc_time;
		/// <summary>
		/// DataFormat.Default on a long is a two's-complement varint, so a negative value would
		/// take ten bytes, unlike the ZigZag times in TimeBarParameters and TimeBar. The tag number
		/// and the format together fix the wire layout; changing either breaks reading by peers
		/// that use the current layout.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"up_to_utc_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public long up_to_utc_time
		{
			get { return __pbn__up_to_utc_time ?? default(long); }
			set { __pbn__up_to_utc_time = value; }
		}
		/// <summary>
		/// protobuf-net finds this method by the ShouldSerialize-plus-property-name pattern. When
		/// it returns false, field 4 is left off the wire entirely.
		/// </summary>
		public bool ShouldSerializeup_to_utc_time() => __pbn__up_to_utc_time != null;
		/// <summary>
		/// default(long?) is null, so this returns the field to the unset state rather than storing
		/// 0.
		/// </summary>
		public void Resetup_to_utc_time() => __pbn__up_to_utc_time = default(long?);

		private bool? __pbn__is_report_complete;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"is_report_complete", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(true)]
		public bool is_report_complete
		{
			// An unset field reads as true, matching DefaultValue(true), so a report whose sender
			// never included field 5 counts as complete. Assigning false fills the backing field,
			// which makes ShouldSerializeis_report_complete true, so that false is written
			// explicitly.
			get { return __pbn__is_report_complete ?? true; }
			set { __pbn__is_report_complete = value; }
		}
		public bool ShouldSerializeis_report_complete() => __pbn__is_report_complete != null;
		public void Resetis_report_complete() => __pbn__is_report_complete = null;

		private string __pbn__text_message;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"text_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		[global::System.Obsolete]
		public string text_message
		{
			// Never returns null: an unset field reads as an empty string. Assigning null through
			// the setter puts the field back into the unset state.
			get { return __pbn__text_message ?? ""; }
			set { __pbn__text_message = value; }
		}
		public bool ShouldSerializetext_message() => __pbn__text_message != null;
		public void Resettext_message() => __pbn__text_message = null;

		/// <summary>
		/// Declared out of tag order. Members are matched on the wire by tag, not by their place in
		/// the class, so tag 11 sitting between 6 and 7 changes nothing. A null details is simply
		/// not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"details", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::shared_1.Text details { get; set; }

		private bool? __pbn__truncated;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"truncated", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool truncated
		{
			// Both the unset state and an explicit false read as false. Only
			// ShouldSerializetruncated shows whether the sender included the field.
			get { return __pbn__truncated ?? default(bool); }
			set { __pbn__truncated = value; }
		}
		public bool ShouldSerializetruncated() => __pbn__truncated != null;
		public void Resettruncated() => __pbn__truncated = default(bool?);

		private bool? __pbn__off_market_trades_included;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"off_market_trades_included", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool off_market_trades_included
		{
			// Follows the same optional-bool pattern as truncated. An unset field and false cannot
			// be told apart through the getter.
			get { return __pbn__off_market_trades_included ?? default(bool); }
			set { __pbn__off_market_trades_included = value; }
		}
		public bool ShouldSerializeoff_market_trades_included() => __pbn__off_market_trades_included != null;
		public void Resetoff_market_trades_included() => __pbn__off_market_trades_included = default(bool?);

		private bool? __pbn__trade_attributes_included;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"trade_attributes_included", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool trade_attributes_included
		{
			get { return __pbn__trade_attributes_included ?? default(bool); }
			set { __pbn__trade_attributes_included = value; }
		}
		public bool ShouldSerializetrade_attributes_included() => __pbn__trade_attributes_included != null;
		public void Resettrade_attributes_included() => __pbn__trade_attributes_included = default(bool?);

		/// <summary>
		/// Repeated field 3 has no setter. The list exists from construction, so deserializing adds
		/// each incoming Quote to it, and callers add or clear items instead of replacing the list.
		/// It is never null, and an empty list writes nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name=@"quotes", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::market_data_2.Quote> quotes { get; } = new global::System.Collections.Generic.List<global::market_data_2.Quote>();

		/// <summary>
		/// Uses the same Quote type as quotes but its own tag, 10, so the two lists stay separate
		/// on the wire and in memory.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, Name=@"corrections", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::market_data_2.Quote> corrections { get; } = new global::System.Collections.Generic.List<global::market_data_2.Quote>();
  
	}
  
	/// <summary>
	/// Bar continuation parameters.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class ContinuationParameters : global::ProtoBuf.IExtensible{
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
		public ContinuationParameters(){}

		/// <summary>
		/// Members start at 1, so the 0 that a new instance holds in continuation_type matches none
		/// of them until it is assigned.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public enum ContinuationType{
			CONTINUATION_TYPE_ACTIVE = 1,
			CONTINUATION_TYPE_STANDARD = 2
		}

		/// <summary>
		/// Required, so it is written even while it still holds the constructor's 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"continuation_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint continuation_type { get; set; }

		private bool? __pbn__equalize;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"equalize", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool equalize
		{
			// An unset field reads as false, the same as DefaultValue(false). Setting false still
			// marks the field as present, so it is written.
			get { return __pbn__equalize ?? false; }
			set { __pbn__equalize = value; }
		}
		public bool ShouldSerializeequalize() => __pbn__equalize != null;
		public void Resetequalize() => __pbn__equalize = null;
	}
  
	/// <summary>
	/// Time bar request parameters.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class TimeBarParameters : global::ProtoBuf.IExtensible{
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
		public TimeBarParameters(){}

		/// <summary>
		/// Numbered from 1 (year) to 8 (minute). The bar_unit property below carries one of these
		/// numbers as a uint.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public enum BarUnit{
			BAR_UNIT_YEAR = 1,
			BAR_UNIT_SEMI_ANNUAL = 2,
			BAR_UNIT_QUARTER = 3,
			BAR_UNIT_MONTH = 4,
			BAR_UNIT_WEEK = 5,
			BAR_UNIT_DAY = 6,
			BAR_UNIT_HOUR = 7,
			BAR_UNIT_MIN = 8
		}

		/// <summary>
		/// Required, so it is always written, including a 0 that was never assigned.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"contract_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint contract_id { get; set; }

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bar_unit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint bar_unit { get; set; }
		/// <summary>
		/// Unset reads as 0. ShouldSerializeunit_number separates that from an explicit 0 sent by
		/// the caller.
		/// </summary>
		private uint? __pbn__unit_number;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"unit_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint unit_number
		{
			get { return __pbn__unit_number ?? default(uint); }
			set { __pbn__unit_number = value; }
		}
		public bool ShouldSerializeunit_number() => __pbn__unit_number != null;
		public void Resetunit_number() => __pbn__unit_number = null;

		/// <summary>
		/// Required and ZigZag-encoded. ZigZag maps 0, -1, 1, -2 to 0, 1, 2, 3, so small magnitudes
		/// of either sign stay short: -1 takes one byte, where a plain varint would take ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"from_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long from_utc_time { get; set; }
		private long? __pbn__to_utc_time;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"to_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long to_utc_time
		{
			get { return __pbn__to_utc_time ?? default(long); }
			set { __pbn__to_utc_time = value; }
		}
		public bool ShouldSerializeto_utc_time() => __pbn__to_utc_time != null;
		public void Resetto_utc_time() => __pbn__to_utc_time = null;
		private uint? __pbn__deprecated_close_price_preference;

		/// <summary>
		/// Marked Obsolete, but it still serializes on tag 10 and round-trips like any other
		/// optional field.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"deprecated_close_price_preference", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ObsoleteAttribute]
		public uint deprecated_close_price_preference
		{
			get { return __pbn__deprecated_close_price_preference ?? default(uint); }
			set { __pbn__deprecated_close_price_preference = value; }
		}
		public bool ShouldSerializedeprecated_close_price_preference() => __pbn__deprecated_close_price_preference != null;
		public void Resetdeprecated_close_price_preference() => __pbn__deprecated_close_price_preference = null;

		/// <summary>
		/// Repeated uint with a setter, unlike the report lists. It stays null until an array is
		/// assigned.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, Name=@"close_sources", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint[] close_sources { get; set; }

		/// <summary>
		/// Optional nested message. A null value is simply not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"continuation_parameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public historical_2.ContinuationParameters continuation_parameters { get; set; }

		/// <summary>
		/// Like close_sources, it is a settable array of uint numbers and stays null until
		/// assigned.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, Name=@"tick_types", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint[] tick_types { get; set; }
		private uint? __pbn__update_interval;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"update_interval", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint update_interval
		{
			get { return __pbn__update_interval ?? default(uint); }
			set { __pbn__update_interval = value; }
		}
		public bool ShouldSerializeupdate_interval() => __pbn__update_interval != null;
		public void Resetupdate_interval() => __pbn__update_interval = null;
	}
  
	/// <summary>
	/// Time bar request.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class TimeBarRequest : global::ProtoBuf.IExtensible{
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
		public TimeBarRequest(){}

		/// <summary>
		/// Numbered 1 to 3. Because request_type is optional, an unset request reads 0, which
		/// matches none of these members; ShouldSerializerequest_type shows whether a type was
		/// given.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public enum RequestType{
			REQUEST_TYPE_GET = 1,
			REQUEST_TYPE_SUBSCRIBE = 2,
			REQUEST_TYPE_DROP = 3
		}

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"request_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint request_id { get; set; }

		/// <summary>
		/// Optional nested message. It is null when absent, and it is this request's only holder of
		/// bar parameters.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"time_bar_parameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public historical_2.TimeBarParameters time_bar_parameters { get; set; }
		private uint? __pbn__request_type;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"request_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint request_type
		{
			get { return __pbn__request_type ?? default(uint); }
			set { __pbn__request_type = value; }
		}
		public bool ShouldSerializerequest_type() => __pbn__request_type != null;
		public void Resetrequest_type() => __pbn__request_type = null;
	}
  
	/// <summary>
	/// Bar continuation segment information.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class ContinuationSegment : global::ProtoBuf.IExtensible{
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
		public ContinuationSegment(){}
		private string __pbn__quarevia_short_contract_symbol;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"quarevia_short_contract_symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string quarevia_short_contract_symbol
		{
			get { return __pbn__quarevia_short_contract_symbol ?? ""; }
			set { __pbn__quarevia_short_contract_symbol = value; }
		}
		public bool ShouldSerializecqg_short_contract_symbol() => __pbn__quarevia_short_contract_symbol != null;
		public void Resetcqg_short_contract_symbol() => __pbn__quarevia_short_contract_symbol = null;
		private uint? __pbn__contract_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"contract_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint contract_id
		{
			get { return __pbn__contract_id ?? default(uint); }
			set { __pbn__contract_id = value; }
		}
		public bool ShouldSerializecontract_id() => __pbn__contract_id != null;
		public void Resetcontract_id() => __pbn__contract_id = null;

		private string __pbn__contract_symbol;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"contract_symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string contract_symbol
		{
			get { return __pbn__contract_symbol ?? ""; }
			set { __pbn__contract_symbol = value; }
		}
		public bool ShouldSerializecontract_symbol() => __pbn__contract_symbol != null;
		public void Resetcontract_symbol() => __pbn__contract_symbol = null;
	}
  
	/// <summary>
	/// Time bar message.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class TimeBar : global::ProtoBuf.IExtensible{
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
		public TimeBar(){}

		/// <summary>
		/// Required and ZigZag-encoded, like the time fields of TimeBarParameters.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bar_utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long bar_utc_time { get; set; }
		private long? __pbn__scaled_open_price;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"scaled_open_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long scaled_open_price
		{
			get { return __pbn__scaled_open_price ?? default(long); }
			set { __pbn__scaled_open_price = value; }
		}
		public bool ShouldSerializescaled_open_price() => __pbn__scaled_open_price != null;
		public void Resetscaled_open_price() => __pbn__scaled_open_price = null;
		private long? __pbn__scaled_high_price;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"scaled_high_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long scaled_high_price
		{
			get { return __pbn__scaled_high_price ?? default(long); }
			set { __pbn__scaled_high_price = value; }
		}
		public bool ShouldSerializescaled_high_price() => __pbn__scaled_high_price != null;
		public void Resetscaled_high_price() => __pbn__scaled_high_price = null;
		private long? __pbn__scaled_low_price;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"scaled_low_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long scaled_low_price
		{
			get { return __pbn__scaled_low_price ?? default(long); }
			set { __pbn__scaled_low_price = value; }
		}
		public bool ShouldSerializescaled_low_price() => __pbn__scaled_low_price != null;
		public void Resetscaled_low_price() => __pbn__scaled_low_price = null;
		private long? __pbn__scaled_close_price;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"scaled_close_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long scaled_close_price
		{
			get { return __pbn__scaled_close_price ?? default(long); }
			set { __pbn__scaled_close_price = value; }
		}
		public bool ShouldSerializescaled_close_price() => __pbn__scaled_close_price != null;
		public void Resetscaled_close_price() => __pbn__scaled_close_price = null;
		private ulong? __pbn__scaled_volume;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"scaled_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.Obsolete]
		public ulong scaled_volume
		{
			get { return __pbn__scaled_volume ?? default(ulong); }
			set { __pbn__scaled_volume = value; }
		}
		public bool ShouldSerializescaled_volume() => __pbn__scaled_volume != null;
		public void Resetscaled_volume() => __pbn__scaled_volume = null;

		/// <summary>
		/// The Decimal volume is a separate member on tag 15, and nothing in this class copies
		/// scaled_volume into it or back. The same pairing repeats for commodity_volume (tags 8 and
		/// 16), open_interest (9 and 17) and commodity_open_interest (10 and 18). A null Decimal is
		/// not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"volume", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public quarevia.Decimal volume { get; set; }
		private long? __pbn__trade_date;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"trade_date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long trade_date
		{
			get { return __pbn__trade_date ?? default(long); }
			set { __pbn__trade_date = value; }
		}
		public bool ShouldSerializetrade_date() => __pbn__trade_date != null;
		public void Resettrade_date() => __pbn__trade_date = null;
		private ulong? __pbn__scaled_commodity_volume;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"scaled_commodity_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.Obsolete]
		public ulong scaled_commodity_volume
		{
			get { return __pbn__scaled_commodity_volume ?? default(ulong); }
			set { __pbn__scaled_commodity_volume = value; }
		}
		public bool ShouldSerializescaled_commodity_volume() => __pbn__scaled_commodity_volume != null;
		public void Resetscaled_commodity_volume() => __pbn__scaled_commodity_volume = null;

		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"commodity_volume", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public quarevia.Decimal commodity_volume { get; set; }
		private ulong? __pbn__scaled_open_interest;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"scaled_open_interest", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.Obsolete]
		public ulong scaled_open_interest
		{
			get { return __pbn__scaled_open_interest ?? default(ulong); }
			set { __pbn__scaled_open_interest = value; }
		}
		public bool ShouldSerializescaled_open_interest() => __pbn__scaled_open_interest != null;
		public void Resetscaled_open_interest() => __pbn__scaled_open_interest = null;

		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"open_interest", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public quarevia.Decimal open_interest { get; set; }
		private ulong? __pbn__scaled_commodity_open_interest;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"scaled_commodity_open_interest", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.Obsolete]
		public ulong scaled_commodity_open_interest
		{
			get { return __pbn__scaled_commodity_open_interest ?? default(ulong); }
			set { __pbn__scaled_commodity_open_interest = value; }
		}
		public bool ShouldSerializescaled_commodity_open_interest() => __pbn__scaled_commodity_open_interest != null;
		public void Resetscaled_commodity_open_interest() => __pbn__scaled_commodity_open_interest = null;

		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"commodity_open_interest", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public quarevia.Decimal commodity_open_interest { get; set; }
		private long? __pbn__scaled_settlement_price;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"scaled_settlement_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long scaled_settlement_price
		{
			get { return __pbn__scaled_settlement_price ?? default(long); }
			set { __pbn__scaled_settlement_price = value; }
		}
		public bool ShouldSerializescaled_settlement_price() => __pbn__scaled_settlement_price != null;
		public void Resetscaled_settlement_price() => __pbn__scaled_settlement_price = null;
		private long? __pbn__scaled_exchange_close_price;
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"scaled_exchange_close_price", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long scaled_exchange_close_price
		{
			get { return __pbn__scaled_exchange_close_price ?? default(long); }
			set { __pbn__scaled_exchange_close_price = value; }
		}
		public bool ShouldSerializescaled_exchange_close_price() => __pbn__scaled_exchange_close_price != null;
		public void Resetscaled_exchange_close_price() => __pbn__scaled_exchange_close_price = null;
		private ulong? __pbn__tick_volume;
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"tick_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong tick_volume
		{
			get { return __pbn__tick_volume ?? default(ulong); }
			set { __pbn__tick_volume = value; }
		}
		public bool ShouldSerializetick_volume() => __pbn__tick_volume != null;
		public void Resettick_volume() => __pbn__tick_volume = null;
		private ulong? __pbn__commodity_tick_volume;
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"commodity_tick_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong commodity_tick_volume
		{
			get { return __pbn__commodity_tick_volume ?? default(ulong); }
			set { __pbn__commodity_tick_volume = value; }
		}
		public bool ShouldSerializecommodity_tick_volume() => __pbn__commodity_tick_volume != null;
		public void Resetcommodity_tick_volume() => __pbn__commodity_tick_volume = null;

		/// <summary>
		/// Optional nested ContinuationSegment, null when absent.
		/// </summary>
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"continuation_segment", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public historical_2.ContinuationSegment continuation_segment { get; set; }
	}
  
	/// <summary>
	/// Reports on status of TimeBarRequest for sets of time bar records.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class TimeBarReport : global::ProtoBuf.IExtensible{
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
		public TimeBarReport(){}

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"request_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint request_id { get; set; }

		/// <summary>
		/// Carries the status as a uint on tag 2, the same tag that TimeAndSalesReport uses for
		/// result_code.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"status_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint status_code { get; set; }
		private long? __pbn__up_to_utc_time;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"up_to_utc_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public long up_to_utc_time
		{
			get { return __pbn__up_to_utc_time ?? default(long); }
			set { __pbn__up_to_utc_time = value; }
		}
		public bool ShouldSerializeup_to_utc_time() => __pbn__up_to_utc_time != null;
		public void Resetup_to_utc_time() => __pbn__up_to_utc_time = default(long?);

		private bool? __pbn__is_report_complete;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"is_report_complete", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(true)]
		public bool is_report_complete
		{
			get { return __pbn__is_report_complete ?? true; }
			set { __pbn__is_report_complete = value; }
		}
		public bool ShouldSerializeis_report_complete() => __pbn__is_report_complete != null;
		public void Resetis_report_complete() => __pbn__is_report_complete = null;

		private string __pbn__text_message;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"text_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		[global::System.Obsolete]
		public string text_message
		{
			get { return __pbn__text_message ?? ""; }
			set { __pbn__text_message = value; }
		}
		public bool ShouldSerializetext_message() => __pbn__text_message != null;
		public void Resettext_message() => __pbn__text_message = null;
		private bool? __pbn__truncated;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"truncated", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool truncated
		{
			get { return __pbn__truncated ?? default(bool); }
			set { __pbn__truncated = value; }
		}
		public bool ShouldSerializetruncated() => __pbn__truncated != null;
		public void Resettruncated() => __pbn__truncated = default(bool?);

		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"details", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::shared_1.Text details { get; set; }
		private bool? __pbn__reached_start_of_data;

		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"reached_start_of_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool reached_start_of_data
		{
			get { return __pbn__reached_start_of_data ?? default(bool); }
			set { __pbn__reached_start_of_data = value; }
		}
		public bool ShouldSerializereached_start_of_data() => __pbn__reached_start_of_data != null;
		public void Resetreached_start_of_data() => __pbn__reached_start_of_data = default(bool?);

		/// <summary>
		/// The list is created with the object and has no setter, so incoming TimeBar records are
		/// added to it. It is never null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name=@"time_bars", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::historical_2.TimeBar> time_bars { get; } = new global::System.Collections.Generic.List<global::historical_2.TimeBar>();
	}

	/// <summary>
	/// Describes a range of bars. Only count is required, so it is written even when it is 0; time,
	/// index and direction are each optional and carry their own presence checks.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class BarRange : global::ProtoBuf.IExtensible{
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		  => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
		public BarRange(){}

		[global::ProtoBuf.ProtoContract()]
		public enum TimeDirection{
			TIME_DIRECTION_BACKWARD = 1
		}
		private long? __pbn__utc_time;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"utc_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long utc_time
		{
			get { return __pbn__utc_time ?? default(long); }
			set { __pbn__utc_time = value; }
		}
		public bool ShouldSerializeutc_time() => __pbn__utc_time != null;
		public void Resetutc_time() => __pbn__utc_time = default(long?);

		/// <summary>
		/// Required, so it is always written, even as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint count { get; set; }
		private int? __pbn__index;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int index
		{
			get { return __pbn__index ?? default(int); }
			set { __pbn__index = value; }
		}
		public bool ShouldSerializeindex() => __pbn__index != null;
		public void Resetindex() => __pbn__index = null;
		private uint? __pbn__time_direction;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"time_direction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint time_direction
		{
			get { return __pbn__time_direction ?? default(uint); }
			set { __pbn__time_direction = value; }
		}
		public bool ShouldSerializetime_direction() => __pbn__time_direction != null;
		public void Resettime_direction() => __pbn__time_direction = null;
	}
}
