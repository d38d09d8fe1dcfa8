namespace briribex.api
{
	/// <summary>
	/// Success is zero and so is also the protobuf default, which means a message with no error
	/// field set reads as Success.
	/// </summary>
	public enum ApiError
	{
		[Google.Protobuf.Reflection.OriginalName("SUCCESS")] Success = 0,
		[Google.Protobuf.Reflection.OriginalName("NO_SERVER")] NoServer = 1,
		[Google.Protobuf.Reflection.OriginalName("SERVER_DISCONNECT")] ServerDisconnect = 2,
		[Google.Protobuf.Reflection.OriginalName("MISSING_METHOD")] MissingMethod = 3,
		[Google.Protobuf.Reflection.OriginalName("SERVER_FAULT")] ServerFault = 4,
		[Google.Protobuf.Reflection.OriginalName("UNEXPECTED_RESPONSE")] UnexpectedResponse = 5,
		[Google.Protobuf.Reflection.OriginalName("ACCESS_DENIED")] AccessDenied = 6,
	}
}
namespace briribex.api
{
	/// <summary>
	/// Unset is zero, the protobuf default, so a message that never set this field reads as Unset
	/// and not as Cme.
	/// </summary>
	public enum CMEMics
	{
		[Google.Protobuf.Reflection.OriginalName("UNSET")] Unset = 0,
		[Google.Protobuf.Reflection.OriginalName("CME")] Cme = 1,
		[Google.Protobuf.Reflection.OriginalName("NYMEX")] Nymex = 2,
		[Google.Protobuf.Reflection.OriginalName("CBT")] Cbt = 3,
		[Google.Protobuf.Reflection.OriginalName("COMEX")] Comex = 4,
		[Google.Protobuf.Reflection.OriginalName("MGE")] Mge = 5,
		[Google.Protobuf.Reflection.OriginalName("DME")] Dme = 6,
		[Google.Protobuf.Reflection.OriginalName("NYMSW")] Nymsw = 7,
		[Google.Protobuf.Reflection.OriginalName("FXS")] Fxs = 8,
	}
	/// <summary>
	/// Usd is zero and therefore the protobuf default: a message with no currency set decodes as
	/// Usd, so Usd cannot be told apart from "not given".
	/// </summary>
	public enum Currency
	{
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_USD")] Usd = 0,
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_EUR")] Eur = 1,
		/// <summary>Japanese</summary>
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_JPY")] Jpy = 2,
		/// <summary>GBP and GBX</summary>
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_GBP")] Gbp = 3,
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_CHF")] Chf = 4,
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_CAD")] Cad = 5,
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_AUD")] Aud = 6,
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_NZD")] Nzd = 7,
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_SEK")] Sek = 8,
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_NOK")] Nok = 9,
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_RUB")] Rub = 10,
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_SGD")] Sgd = 11,
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_HKD")] Hkd = 12,
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_INR")] Inr = 13,
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_RMB")] Rmb = 14,
		[Google.Protobuf.Reflection.OriginalName("CURRENCY_CNH")] Cnh = 15,
	}
	/// <summary>
	/// Date formats:
	///   Standard: a standard date, e.g. May 17, 2023 is formatted as 20230517.
	///   MonthAbvDiff2000: future date formatted as '&lt;YY&gt;&lt;MonthAbreviation&gt;', calculated from today's date.
	///   MonthCodeDiff2000: month represented by its code.
	///   MonthCodeLastDigitYear: year given as a single digit relative to its decade, e.g. 3 -> 2023.
	///   DayMonthAbvDiff2000: day, month abbreviation and year, calculated from today's date.
	///   DayMonthCodeDiff2000: day, month code and year, calculated from today's date.
	/// </summary>
	internal enum DateFormat
	{
		/// <summary>
		/// Standard is zero, so a DateFormat left at its default value means the plain full-date
		/// form.
		/// </summary>
		Standard = 0,
		MonthAbvDiff2000 = 1,
		MonthCodeDiff2000 = 2,
		MonthCodeLastDigitYear = 3,
		DayMonthAbvDiff2000 = 4,
		DayMonthCodeDiff2000 = 5,
	}
	/// <summary>
	/// Notset is zero, so an option message with no exercise style decodes as Notset.
	/// </summary>
	public enum ExerciseStyle
	{
		[Google.Protobuf.Reflection.OriginalName("EXERCISE_STYLE_NOTSET")] Notset = 0,
		[Google.Protobuf.Reflection.OriginalName("EXERCISE_STYLE_EUROPEAN")] European = 1,
		[Google.Protobuf.Reflection.OriginalName("EXERCISE_STYLE_AMERICAN")] American = 2,
		[Google.Protobuf.Reflection.OriginalName("EXERCISE_STYLE_BERMUDAN")] Bermudan = 3,
		[Google.Protobuf.Reflection.OriginalName("EXERCISE_STYLE_ASIAN")] Asian = 4,
	}
	/// <summary>
	/// IfUnset is zero and is what an unset field decodes to.
	/// </summary>
	public enum ICEMics
	{
		[Google.Protobuf.Reflection.OriginalName("IF_UNSET")] IfUnset = 0,
		[Google.Protobuf.Reflection.OriginalName("IFU")] Ifu = 1,
		[Google.Protobuf.Reflection.OriginalName("IFE")] Ife = 2,
		[Google.Protobuf.Reflection.OriginalName("IFL")] Ifl = 3,
		[Google.Protobuf.Reflection.OriginalName("IFC")] Ifc = 4,
		[Google.Protobuf.Reflection.OriginalName("IFEN")] Ifen = 5,
	}
	/// <summary>
	/// These are the members of a generated Google.Protobuf message that serialization needs, so
	/// any generated message can satisfy this interface and be sized and written without being
	/// changed.
	/// </summary>
	public interface IImmutableMessage
	{
		Google.Protobuf.Reflection.MessageDescriptor Descriptor { get; }
		int CalculateSize();
		void WriteTo(Google.Protobuf.CodedOutputStream output);
	}
	/// <summary>
	/// MarketDataMerged is zero, so a request that does not set this field gets merged data.
	/// </summary>
	public enum MarketDataType
	{
		[Google.Protobuf.Reflection.OriginalName("MARKET_DATA_MERGED")] MarketDataMerged = 0,
		[Google.Protobuf.Reflection.OriginalName("MARKET_DATA_DIRECT")] MarketDataDirect = 1,
	}
	/// <summary>
	/// Put is zero and therefore the protobuf default, so a message that omits this field reads as
	/// Put and is indistinguishable from an explicit Put.
	/// </summary>
	public enum PutOrCall
	{
		[Google.Protobuf.Reflection.OriginalName("PUTORCALL_PUT")] Put = 0,
		[Google.Protobuf.Reflection.OriginalName("PUTORCALL_CALL")] Call = 1,
	}
	/// <summary>
	/// !!!FIX42!!! Some relative side values require special handling in order to resolve to absolute buy or sell.(see enums 1,2)
	/// Others map directly to absolute side enums 49, 50 for post-resolution/public use.
	/// </summary>
	public enum RelativeSide
	{
		/// <summary>
		/// Opposite and Same only have meaning against another order's side and must be resolved
		/// before use; Buy and Sell share the values of Side.Buy and Side.Sell, so once resolved
		/// they can be cast straight to Side.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("RELATIVESIDE_UNDEFINED")] Undefined = 0,
		[Google.Protobuf.Reflection.OriginalName("RELATIVESIDE_OPPOSITE")] Opposite = 1,
		[Google.Protobuf.Reflection.OriginalName("RELATIVESIDE_SAME")] Same = 2,
		/// <summary>
		/// 49 and 50 are the ASCII codes of the FIX side characters '1' and '2'; they must stay
		/// equal to Side.Buy and Side.Sell for the cast between the two enums to hold.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("RELATIVESIDE_BUY")] Buy = 49,
		[Google.Protobuf.Reflection.OriginalName("RELATIVESIDE_SELL")] Sell = 50,
	}
	/// <summary>NOTE: relied upon in compute as an array index</summary>
	public enum SecurityType
	{
		/// <summary>
		/// Values are used as array indexes, so they must stay dense from zero; inserting or
		/// renumbering a member shifts every index that depends on them.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("SECURITYTYPE_UNSET")] Unset = 0,
		[Google.Protobuf.Reflection.OriginalName("SECURITYTYPE_SPOT")] Spot = 1,
		[Google.Protobuf.Reflection.OriginalName("SECURITYTYPE_OPTION")] Option = 2,
		[Google.Protobuf.Reflection.OriginalName("SECURITYTYPE_FUTURE")] Future = 3,
		[Google.Protobuf.Reflection.OriginalName("SECURITYTYPE_SPREAD")] Spread = 4,
		[Google.Protobuf.Reflection.OriginalName("SECURITYTYPE_SYNTHETIC")] Synthetic = 5,
		[Google.Protobuf.Reflection.OriginalName("SECURITYTYPE_FIXED_INCOME")] FixedIncome = 6,
		[Google.Protobuf.Reflection.OriginalName("SECURITYTYPE_EQUITY")] Equity = 7,
	}
	/// <summary>
	/// !!!FIX42!!! Side to be specified to the inecting order manager. Either:
	/// 
	/// SIDE_BUY, meaning we desire a Buy
	/// SIDE_SELL, meaning we desire a Sell
	/// </summary>
	public enum Side
	{
		/// <summary>
		/// Undefined is zero, the protobuf default, so an order with no side set reads as Undefined
		/// and not as Buy.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("SIDE_UNDEFINED")] Undefined = 0,
		/// <summary>
		/// FIX character values ('1' and '2' in ASCII), kept equal to RelativeSide.Buy and
		/// RelativeSide.Sell.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("SIDE_BUY")] Buy = 49,
		[Google.Protobuf.Reflection.OriginalName("SIDE_SELL")] Sell = 50,
	}
}
namespace briribex.api.admin
{
	/// <summary>
	/// Display is zero, so an unset designation reads as Display.
	/// </summary>
	public enum DisplayDesignation
	{
		[Google.Protobuf.Reflection.OriginalName("DISPLAYDESIGNATION_DISPLAY")] Display = 0,
		[Google.Protobuf.Reflection.OriginalName("DISPLAYDESIGNATION_NONDISPLAY")] Nondisplay = 1,
	}
	/// <summary>
	/// Pro is zero, so an unset designation reads as Pro, not Nonpro.
	/// </summary>
	public enum ProfessionalDesignation
	{
		[Google.Protobuf.Reflection.OriginalName("PROFESSIONALDESIGNATION_PRO")] Pro = 0,
		[Google.Protobuf.Reflection.OriginalName("PROFESSIONALDESIGNATION_NONPRO")] Nonpro = 1,
	}
}
namespace briribex.api.audit
{
	/// <summary>
	/// Apart from NotSet, the values are distinct powers of two, so they can be combined bitwise; a
	/// new code needs the next free bit (16) to keep that property.
	/// </summary>
	public enum OrderOpCode
	{
		[Google.Protobuf.Reflection.OriginalName("NotSet")] NotSet = 0,
		[Google.Protobuf.Reflection.OriginalName("Create")] Create = 1,
		[Google.Protobuf.Reflection.OriginalName("Update")] Update = 2,
		[Google.Protobuf.Reflection.OriginalName("Delete")] Delete = 4,
		[Google.Protobuf.Reflection.OriginalName("Adjust")] Adjust = 8,
	}
}
namespace briribex.api.core
{
	using System;
	using System.Runtime.InteropServices;
	/// <summary>
	/// This abstracts all QuickBus interop.
	/// </summary>
	internal static class ApiNativeMethods
	{
		/// <summary>
		/// Create a core_zalsator object. Any service which does IO must be instantiated with
		/// a corresponding core_zalsator object. Essentially all externalized components of
		/// server resources (really just db, udp, and tcp IO) must be designated as zalsator
		/// objects.
		/// Returns: address referring to a new core_zalsator instance.
		/// </summary>
		/// <param name="qbconfig">
		/// Strong ref to qbconfig instance. This object will be *copied* into the api_quickbus
		/// native instance and also stored as a reference on the native instance. The
		/// reference will be freed on native instance destruction. Pass NULL to initialize
		/// quickbus to *system environment* settings, or if a path is supplied (which
		/// must be null terminated) a path to be accessed via implicitly configured
		/// posix file routines.
		/// </param>
		/// <param name="length">
		/// Unused. Addtional format which required length when using byte as marshaller.
		/// The CLI cannot pass C# strings (must use byte or IntPtr), see noncompliance
		/// in documentation.
		/// </param>
		[DllImport("libspark", EntryPoint="api_create_quickbus")]
		internal static extern IntPtr api_create_quickbus (byte[] qbconfig, long length);
		/// <summary>
		/// Release a core_zalsator memory instance.
		/// PRE: zalsator_id != NULL
		/// POST: core_zalsator instance deleted, including internal threads,
		/// event loops, etc.
		/// </summary>
		[DllImport("libspark", EntryPoint="api_destroy_quickbus")]
		internal static extern void api_destroy_quickbus (IntPtr zalsator);
		/// <summary>
		/// Allocate a new core_client instance. The core_client represents an API client
		/// instance which may consume managed objects from a managed service, or a
		/// transport service that manages this client instance (see spark_bridge).
		/// PRE: zalsator must be an instance allocated by core_create_zalsator and not yet
		/// released via core_destroy_zalsator. core_client must *reference* that instance
		/// and assume co-ownership.
		/// POST: zalsator is illegal for caller to consume or free.
		/// </summary>
		/// <returns>
		/// address of core_client instance. caller owns instance.
		/// </returns>
		/// <param name="zalsator">
		/// core_quickbus address. result from api_quickbus_create. both zalsator and client
		/// must be freed respectively.
		/// </param>
		[DllImport("libspark", EntryPoint="api_client_create")]
		internal static extern IntPtr api_client_create (IntPtr zalsator, [MarshalAs(UnmanagedType.LPStr)] string type_name, [MarshalAs(UnmanagedType.LPStr)] string service_qualifier);
		/// <summary>
		/// Release core_client native instance.
		/// </summary>
		[DllImport("libspark", EntryPoint="api_client_destroy")]
		internal static extern void api_client_destroy (IntPtr client);
		/// <summary>
		/// Returns the native client to check if they are on the same thread
		/// </summary>
		[DllImport("libspark", EntryPoint="api_client_is_on_qb_thread")]
		[return:MarshalAs(UnmanagedType.I1)]
		internal static extern bool api_client_is_on_qb_thread (IntPtr client);
		/// <summary>
		/// Send a message to a client. on_response is dispatched to quickbus processing
		/// thread in quickbus pool.
		/// PRE: length >= 0
		/// </summary>
		[DllImport("libspark", EntryPoint="api_client_send")]
		internal static extern void api_client_send (IntPtr nchannel, byte[] buffer, int length, ApiNativeMethods.raw_pb_callback p, IntPtr extra);
		/// <summary>
		/// Subscribe to an API state subscription. on_subsequent_msg callback is
		/// dispatched to quickbus processing thread. Has no effect if the connection
		/// is not supporting state subscriptions, or an internal or remote error
		/// prevents the subscription.
		/// </summary>
		[DllImport("libspark", EntryPoint="api_client_subscribe")]
		internal static extern IntPtr api_client_subscribe (IntPtr client, [MarshalAs(UnmanagedType.LPStr)] string method, [MarshalAs(UnmanagedType.LPStr)] string qualifier, ApiNativeMethods.raw_subscription_callback cb, IntPtr extra);
		/// <summary>
		/// Unsubscribe to an API state subscription. on_unsubscribed callback is
		/// dispatched to quickbus processing thread. Has no effect if the connection
		/// is not supporting state subscriptions, or an internal or remote error
		/// prevents the subscription.
		/// </summary>
		[DllImport("libspark", EntryPoint="api_client_unsubscribe")]
		internal static extern void api_client_unsubscribe (IntPtr client, IntPtr subscription);
		/// <summary>
		/// Log critical error to log
		/// </summary>
		[DllImport("libspark", EntryPoint="api_client_log_error")]
		internal static extern void api_client_log_error ([MarshalAs(UnmanagedType.LPStr)] string msg);
		/// <summary>
		/// Allocator of api_server instance owned by caller.
		/// Returns: api_server instance owned
		/// </summary>
		[DllImport("libspark", EntryPoint="api_server_create")]
		internal static extern IntPtr api_server_create (IntPtr zalsator, [MarshalAs(UnmanagedType.LPStr)] string type_name, [MarshalAs(UnmanagedType.LPStr)] string service_qualifier, ApiNativeMethods.raw_rpc_request_callback callback, IntPtr extra);
		/// <summary>
		/// Dispatch a request response. This should be called exactly once per
		/// dispatch instance or the program may never terminate (server instance
		/// would leak). 
		/// </summary>
		[DllImport("libspark", EntryPoint="api_server_call_callback")]
		internal unsafe static extern void api_server_call_callback (ref IntPtr callback, byte[] buffer, int length);
		/// <summary>
		/// Allocates a new state subscription table owned by the caller.
		/// PRE: server != NULL
		/// POST: a new subscription table for server created.
		/// </summary>
		/// <returns>
		/// state subscription table
		/// </returns>
		[DllImport("libspark", EntryPoint="api_server_create_table")]
		internal static extern IntPtr api_server_create_table (IntPtr server, [MarshalAs(UnmanagedType.LPStr)] string method, [MarshalAs(UnmanagedType.LPStr)] string qualifier);
		/// <summary>
		/// Update subscription entries.
		/// PRE: server_table != null
		/// POST: any connected clients subscribing via subscribe_ex are updated
		/// with list of changes to their subscribed collections.
		/// </summary>
		/// <param name="table">
		/// Table instance.
		/// </param>
		/// <param name="changes">
		/// changes which add/remove/replace data on subscribed collection.
		/// There are only three valid value types: NULL, uint64_t defining
		/// an unsigned integer id, and char* defining a null-terminated char
		/// string.
		/// Specifying a char* for both key and buffer will set key to the native
		/// implementation defined hash of the string specified by the value arg.
		/// </param>
		[DllImport("libspark", EntryPoint="api_server_update_table")]
		internal static extern void api_server_update_table (IntPtr table, [In] StreamUpdate[] changes, long change_count);
		/// <summary>
		/// Releases a sbuscription table that was allocated by caller. This has
		/// no effect on any connected clients.
		/// POST: native table instance destroyed.
		/// </summary>
		[DllImport("libspark", EntryPoint="api_server_destroy_table")]
		internal static extern void api_server_destroy_table (IntPtr table);
		/// <summary>
		/// Field order and types must match the native change record, since arrays of this struct
		/// are marshalled straight from native memory in raw_subscription_callback.
		/// </summary>
		internal struct Change
		{
			/// <summary>
			/// An int-sized enum, so the native side must also use a 32-bit value here.
			/// </summary>
			public ApiNativeMethods.ChangeType type;
			public int key;
			public int buffer_len;
			/// <summary>
			/// Points into native memory that is only valid during the callback; copy the bytes out
			/// before returning.
			/// </summary>
			public unsafe byte* buffer;
		}
		/// <summary>
		/// These values cross the native boundary in Change and StreamUpdate, so they must match
		/// the native numbering exactly.
		/// </summary>
		public enum ChangeType
		{
			REMOVE = 0,
			REPLACE = 1,
			CREATE = 2,
			// Names the generated server bases use, always as `is_change ? <replace> : <create>`.
			ADD = CREATE, ADDITION = CREATE, APPEND = CREATE, INSERT = CREATE, SNAPSHOT = CREATE,
			CHANGE = REPLACE, ADD_OR_CHANGE = REPLACE, ADDCHANGE = REPLACE, UPDATE = REPLACE, UPSERT = REPLACE, PSET = REPLACE, REFRESH = REPLACE,
		}
		/// <summary>
		/// Passed by value from native code into raw_subscription_callback, so the numbering must
		/// match the native event codes.
		/// </summary>
		internal enum EventType
		{
			TABLE_CREATED = 0,
			/// <summary>
			/// table contains data that can be published, or it's been cleared.
			/// This is event can be fired multiple time as the table get updated.
			/// </summary>
			TABLE_UPDATED = 1,
			/// <summary>
			/// After this event the table sends nothing further for that subscription.
			/// </summary>
			TABLE_DESTROYED = 2,
			/// <summary>
			/// The table starts over: native sends it before replaying the rows as CREATE changes, to
			/// a new subscriber and whenever a table is (re)created.
			/// </summary>
			TABLE_RESET = TABLE_CREATED,
		}
		/// <summary>
		/// Same layout as Change, but with IntPtr in place of byte* so it can be built without
		/// unsafe code; it is passed as an [In] array to api_server_update_table, so the order of
		/// its fields must match the native record.
		/// </summary>
		public struct StreamUpdate
		{
			public ApiNativeMethods.ChangeType type;
			public int key;
			public int buffer_len;
			/// <summary>
			/// Must point to memory that stays pinned or native-allocated until
			/// api_server_update_table returns.
			/// </summary>
			public IntPtr buffer;
		}
		/// <summary>
		/// strictly for test
		/// </summary>
		internal delegate void managed_pb_callback(byte[] buffer);
		/// <summary>
		/// strictly for test
		/// </summary>
		internal delegate void managed_subscription_callback(briribex.api.gateway.StreamGWUpdate[] changes, int change_count, int sub_id);
		/// <summary>
		/// Cdecl must match the native calling convention. Any delegate passed to native code must
		/// be kept referenced for as long as native code may call it, or the garbage collector can
		/// collect it and the callback will fail.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		internal unsafe delegate void raw_pb_callback(byte* buffer, ulong buffer_size, IntPtr extra);
		/// <summary>
		/// Server request handler as function pointer.
		/// UNMANAGED
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		internal unsafe delegate void raw_rpc_request_callback(byte* buffer, long buffer_size, IntPtr cb, IntPtr extra);
		/// <summary>
		/// Client-side state subscription as function pointer.
		/// UNMANAGED
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		internal delegate void raw_subscription_callback(ApiNativeMethods.EventType event_type, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex=2)] ApiNativeMethods.Change[] changes, int change_count, IntPtr extra);
	}
}
namespace briribex.api.core
{
	using System;
	using System.IO;
	/// <summary>
	/// Implementable by all C# server instances which wish to make RPC
	/// dispatchable by api_server.
	/// </summary>
	internal interface IApiServer
	{
		/// <summary>
		/// A message has been received from the connected client. The given
		/// on_response callback will be owned and released by the api server.
		/// on_response is not guaranteed to fire in cases of network failure.
		/// </summary>
		void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response);
	}
}
namespace briribex.api.diagnostic
{
	/// <summary>
	/// See: ScriptEngine CallScript in cs_interop.h.
	/// </summary>
	public enum ScriptResult
	{
		/// <summary>
		/// Complete is zero, so a diagnostic reply with no result set reads as Complete.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("Complete")] Complete = 0,
		[Google.Protobuf.Reflection.OriginalName("Incomplete")] Incomplete = 1,
		[Google.Protobuf.Reflection.OriginalName("Invalid")] Invalid = 2,
		[Google.Protobuf.Reflection.OriginalName("RunError")] RunError = 3,
	}
}
namespace briribex.api.matching
{
	/// <summary>
	/// Fifo is zero and is the protobuf default fill model.
	/// </summary>
	public enum FillModel
	{
		[Google.Protobuf.Reflection.OriginalName("Fifo")] Fifo = 0,
		[Google.Protobuf.Reflection.OriginalName("AccountProRata")] AccountProRata = 1,
		[Google.Protobuf.Reflection.OriginalName("SizeProRata")] SizeProRata = 2,
	}
	/// <summary>
	/// None is zero, so no option is applied unless the field is set.
	/// </summary>
	public enum FillOptions
	{
		[Google.Protobuf.Reflection.OriginalName("None")] None = 0,
		[Google.Protobuf.Reflection.OriginalName("PrivilegedAccountsCannotCross")] PrivilegedAccountsCannotCross = 1,
	}
}
namespace briribex.api.md
{
	/// <summary>
	/// None is zero, so a message with no status set reads as None, not Initializing.
	/// </summary>
	public enum WebApiDataServiceStatus
	{
		[Google.Protobuf.Reflection.OriginalName("None")] None = 0,
		[Google.Protobuf.Reflection.OriginalName("Initializing")] Initializing = 1,
		[Google.Protobuf.Reflection.OriginalName("Synchronizing")] Synchronizing = 2,
	}
}
namespace briribex.api.ml
{
	/// <summary>
	/// LightGbm is the only and zero value, so it is what every message decodes to, set or not.
	/// </summary>
	public enum MLModelFramework
	{
		[Google.Protobuf.Reflection.OriginalName("LightGBM")] LightGbm = 0,
	}
	/// <summary>
	/// Gbdt is the only and zero value, so an unset model type reads as Gbdt.
	/// </summary>
	public enum MLModelType
	{
		[Google.Protobuf.Reflection.OriginalName("GBDT")] Gbdt = 0,
	}
	/// <summary>
	/// Mid is zero, so a message with no target set uses the mid price.
	/// </summary>
	public enum MLStatsPriceTarget
	{
		[Google.Protobuf.Reflection.OriginalName("Mid")] Mid = 0,
		[Google.Protobuf.Reflection.OriginalName("Bid")] Bid = 1,
		[Google.Protobuf.Reflection.OriginalName("Ask")] Ask = 2,
	}
}
namespace briribex.api.orderman
{
	/// <summary>
	/// !!!FIX44!!! AggressorIndicator: Required for every match event
	/// </summary>
	public enum AggressorIndicator
	{
		/// <summary>
		/// Undefined is zero; a match event decoded with this value did not carry the indicator.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("AGGRESSOR_INDICATOR_UNDEFINED")] Undefined = 0,
		[Google.Protobuf.Reflection.OriginalName("AGGRESSOR_INDICATOR_MATCH_AGGRESSOR")] MatchAggressor = 1,
		[Google.Protobuf.Reflection.OriginalName("AGGRESSOR_INDICATOR_RESTING_AT_MATCH")] RestingAtMatch = 2,
	}
	/// <summary>
	/// !!!FIX44!!! CTICode: CTICode value indicating product type
	/// </summary>
	public enum CTICode
	{
		/// <summary>
		/// The nonzero values are the ASCII codes of the FIX characters '1' to '4', so they map
		/// one-to-one to the FIX CTI code characters.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("CTI_CODE_UNDEFINED")] Undefined = 0,
		/// <summary>
		/// MEMBER TRADING FOR OWN ACCOUNT
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("CTI_CODE_CTI_CODE1")] CtiCode1 = 49,
		/// <summary>
		/// CUSTOMER
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("CTI_CODE_CTI_CODE2")] CtiCode2 = 50,
		/// <summary>
		/// CLEARING FIRM TRADING FOR PROPRIETARY ACCOUNT
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("CTI_CODE_CTI_CODE3")] CtiCode3 = 51,
		/// <summary>
		/// MEMBER TRADING FOR ANOTHER MEMBER
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("CTI_CODE_CTI_CODE4")] CtiCode4 = 52,
	}
	/// <summary>
	/// !!!FIX42!!! CustomerOrFirm: Execution Agency Regulation
	/// </summary>
	public enum CustomerOrFirm
	{
		/// <summary>
		/// Customer is zero and so is the protobuf default; an unset field reads as Customer, and
		/// only an explicit -1 means Undefined.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("CUSTOMER_OR_FIRM_CUSTOMER")] Customer = 0,
		[Google.Protobuf.Reflection.OriginalName("CUSTOMER_OR_FIRM_FIRM")] Firm = 1,
		/// <summary>
		/// Negative enum values are written on the wire as ten-byte varints, so this value costs
		/// more bytes than any other member.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("CUSTOMER_OR_FIRM_UNDEFINED")] Undefined = -1,
	}
	/// <summary>
	/// !!!FIX44!!! DynamicOrderPrimitiveDescriptor:
	/// Provides means for serializing expected primitive type of field in
	/// orderman parse command (OrderEvent). This allows for generic parsing
	/// support without maintaining a per-change identifier mapping. It also
	/// streamlines direct on-wire type examination via logging and wirehark
	/// dissector.
	/// </summary>
	public enum DynamicOrderPrimitiveDescriptor
	{
		/// <summary>
		/// The int type is zero, so an event field with no descriptor set is read as int.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("DYNAMIC_ORDER_PRIMITIVE_INT")] DynamicOrderPrimitiveInt = 0,
		[Google.Protobuf.Reflection.OriginalName("DYNAMIC_ORDER_PRIMITIVE_UINT")] DynamicOrderPrimitiveUint = 1,
		[Google.Protobuf.Reflection.OriginalName("DYNAMIC_ORDER_PRIMITIVE_DOUBLE")] DynamicOrderPrimitiveDouble = 2,
		[Google.Protobuf.Reflection.OriginalName("DYNAMIC_ORDER_PRIMITIVE_STRING")] DynamicOrderPrimitiveString = 3,
		[Google.Protobuf.Reflection.OriginalName("DYNAMIC_ORDER_PRIMITIVE_BOOL")] DynamicOrderPrimitiveBool = 4,
		/// <summary>
		/// Begin FIX44 Types
		/// Decimal value mapped to milli-units: e.g 100.01232 -> 100012.32. Bits RMF.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("DYNAMIC_ORDER_PRIMITIVE_QUANTITY")] DynamicOrderPrimitiveQuantity = 6,
		/// <summary>
		/// Value 5 is skipped; leave it unused so existing encoded descriptors keep their meaning.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("DYNAMIC_ORDER_PRIMITIVE_SECURITY_KEY")] DynamicOrderPrimitiveSecurityKey = 7,
		[Google.Protobuf.Reflection.OriginalName("DYNAMIC_ORDER_PRIMITIVE_SECURITY_CRITERIA")] DynamicOrderPrimitiveSecurityCriteria = 8,
	}
	/// <summary>
	/// !!!FIX44!!! ExecType: Exec Type
	/// </summary>
	public enum ExecType
	{
		/// <summary>
		/// The nonzero values are ASCII codes of the FIX ExecType characters, for example New 48 =
		/// '0' and PendingNew 65 = 'A'.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_UNDEFINED")] Undefined = 0,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_NEW")] New = 48,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_PARTIAL_FILL")] PartialFill = 49,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_FILL")] Fill = 50,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_DONE")] Done = 51,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_CANCELED")] Canceled = 52,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_REPLACED")] Replaced = 53,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_PENDING_CANCEL")] PendingCancel = 54,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_STOPPED")] Stopped = 55,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_REJECTED")] Rejected = 56,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_SUSPENDED")] Suspended = 57,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_PENDING_NEW")] PendingNew = 65,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_CALCULATED")] Calculated = 66,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_EXPIRED")] Expired = 67,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_RESTATED")] Restated = 68,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_PENDING_REPLACE")] PendingReplace = 69,
		/// <summary>
		/// 70 is skipped, so TradeCorrect and TradeCancel are 71 ('G') and 72 ('H') in ASCII.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_TRADE_CORRECT")] TradeCorrect = 71,
		[Google.Protobuf.Reflection.OriginalName("EXEC_TYPE_TRADE_CANCEL")] TradeCancel = 72,
	}
	/// <summary>
	/// !!!FIX44!!! ManualOrderIndicator: Manual order indicator
	/// </summary>
	public enum ManualOrderIndicator
	{
		/// <summary>
		/// No is zero, so an order without this field set reads as not manual.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("MANUAL_ORDER_INDICATOR_NO")] No = 0,
		[Google.Protobuf.Reflection.OriginalName("MANUAL_ORDER_INDICATOR_YES")] Yes = 1,
	}
	/// <summary>
	/// !!!FIX44!!! MifidAlgoritmIdType:
	/// Set in algorithm generated orders. Determines sub-type id will be populated
	/// as.
	/// </summary>
	public enum MifidAlgoritmIdType
	{
		/// <summary>
		/// MifidQuarevia is zero and is what an unset field decodes to.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("MIFID_QUAREVIA")] MifidQuarevia = 0,
		[Google.Protobuf.Reflection.OriginalName("MIFID_EXTERNAL")] MifidExternal = 1,
	}
	/// <summary>
	/// !!!FIX42!!! NativeOrderStatus: Currently unstable apart from static usage seen in
	/// testing. This will require standardization and API wide catalog work.
	/// (FIX) OrdStatus: Order Status
	/// </summary>
	public enum NativeOrderStatus
	{
		/// <summary>
		/// Unacknowledged is zero, the protobuf default, so a status that was never set reads as
		/// Unacknowledged.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_UNACKNOWLEDGED")] Unacknowledged = 0,
		/// <summary>
		/// From here on the values are ASCII codes of FIX OrdStatus characters, for example New 48
		/// = '0' and PendingNew 65 = 'A'.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_NEW")] New = 48,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_PARTIALLY_FILLED")] PartiallyFilled = 49,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_FILLED")] Filled = 50,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_DONE")] Done = 51,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_CANCELED")] Canceled = 52,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_REPLACED")] Replaced = 53,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_PENDING_CANCEL")] PendingCancel = 54,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_STOPPED")] Stopped = 55,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_REJECTED")] Rejected = 56,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_SUSPENDED")] Suspended = 57,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_PENDING_NEW")] PendingNew = 65,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_CALCULATED")] Calculated = 66,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_EXPIRED")] Expired = 67,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_ACCEPTED_FOR_BIDDING")] AcceptedForBidding = 68,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_PENDING_REPLACE")] PendingReplace = 69,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_CANCEL_ACK")] CancelAck = 72,
		/// <summary>
		/// NOTE: 'U' is outside of printable ascii and Fix in general does not value on this number
		/// it was used for testing (to double check number is serialized back to the client
		/// correctly)
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_UNDEFINED")] Undefined = 85,
		/// <summary>
		/// 89 is the ASCII code of 'Y'.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_STATUS_ORDER_NOT_FOUND")] OrderNotFound = 89,
	}
	/// <summary>
	/// !!!FIX42!!! NativeOrderType: (FIX) OrdType
	/// It defines the briribex supported order types. This should not be confused with Exchange defined order types,
	/// which maybe be completely different.
	/// </summary>
	public enum NativeOrderType
	{
		/// <summary>
		/// Undefined is zero, so an order with no type set decodes as Undefined.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_TYPE_UNDEFINED")] Undefined = 0,
		/// <summary>
		/// Values are ASCII codes of FIX OrdType characters: Market 49 = '1', Limit 50 = '2', Stop
		/// 51 = '3', StopLimit 52 = '4'.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_TYPE_MARKET")] Market = 49,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_TYPE_LIMIT")] Limit = 50,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_TYPE_STOP")] Stop = 51,
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_TYPE_STOP_LIMIT")] StopLimit = 52,
		/// <summary>
		/// 75 is the ASCII code of 'K'.
		/// </summary>
		[Google.Protobuf.Reflection.OriginalName("NATIVE_ORDER_TYPE_MARKET_LIMIT")] MarketLimit = 75,
	}
}
