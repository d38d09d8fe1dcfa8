/*
 * Declares the COM interop surface this program uses from the QUAREVIA library: a request
 * interface for building an expression query, the enums it and its events exchange, and delegate
 * types whose signatures match the _ICQGCELEvents event callbacks. Every type carries
 * TypeIdentifier, which makes it an embedded interop type. The runtime matches each one to the
 * library's own type by identity (a Guid, or a scope plus a name) rather than by assembly. The
 * enums have no explicit values, so their numbers come from declaration order and must stay
 * aligned with the library. The delegates receive expressions and errors as QUAREVIA interfaces,
 * statuses as eConnectionStatus, and positions as int indices.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace QUAREVIA
{
	
	/// <summary>
	/// With a parameterless TypeIdentifier, this Guid is the identity used for type equivalence, so
	/// it must equal the library's interface id; ComImport means the members have no managed
	/// implementation and calls go to the COM object.
	/// </summary>
	[Guid("B9D1D6CE-2901-461A-9061-C3154D7C26A2")]
	[TypeIdentifier]
	[ComImport]
	public interface ICQGExpressionRequest
	{
		/// <summary>
		/// UnmanagedType.Struct on an object marshals it as a VARIANT, so the range bounds accept
		/// whatever VARIANT types the library takes; SessionsFilter is marshaled the same way.
		/// </summary>
		[DispId(4)]
		object RangeStart { [return: MarshalAs(UnmanagedType.Struct)] [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.Struct)] [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

		[DispId(5)]
		object RangeEnd { [return: MarshalAs(UnmanagedType.Struct)] [DispId(5)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.Struct)] [DispId(5)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

		[DispId(6)]
		int IntradayPeriod { [DispId(6)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(6)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

		[DispId(8)]
		bool UpdatesEnabled { [DispId(8)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(8)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

		[DispId(10)]
		object SessionsFilter { [return: MarshalAs(UnmanagedType.Struct)] [DispId(10)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.Struct)] [DispId(10)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

		[DispId(11)]
		eTimeSeriesContinuationType Continuation { [DispId(11)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(11)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

		[DispId(12)]
		bool EqualizeCloses { [DispId(12)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(12)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

		/// <summary>
		/// Both arguments are marshaled as BSTR strings; alias_ is optional in C#, and a caller
		/// that omits it sends an empty string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(15)]
		void AddSubExpression([In][MarshalAs(UnmanagedType.BStr)] string sub_expression, [In][MarshalAs(UnmanagedType.BStr)] string alias_ = "");

		[DispId(16)]
		eTimeSeriesSubscriptionLevel SubscriptionLevel { [DispId(16)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(16)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
	}
}

// interop type
namespace QUAREVIA
{
	/// <summary>
	/// Values follow declaration order, from csConnectionUp as 0 to csConnectionNotLoggedOn as 4;
	/// the scope Guid and full name in TypeIdentifier identify the library enum this maps to.
	/// </summary>
	[TypeIdentifier("51f35562-aeb4-4ab3-99e8-ac9666344b64", "QUAREVIA.eConnectionStatus")]
	public enum eConnectionStatus
	{
		csConnectionUp,
		csConnectionDelayed,
		csConnectionDown,
		csConnectionTrouble,
		csConnectionNotLoggedOn
	}

	[TypeIdentifier("51f35562-aeb4-4ab3-99e8-ac9666344b64", "QUAREVIA.eChangeType")]
	public enum eChangeType
	{
		/// <summary>
		/// ctAdded is 0, ctChanged is 1 and ctRemoved is 2; inserting a member earlier would shift
		/// every later value.
		/// </summary>
		ctAdded,
		ctChanged,
		ctRemoved
	}

	// interop type
	[TypeIdentifier("51f35562-aeb4-4ab3-99e8-ac9666344b64", "QUAREVIA.eTimeSeriesContinuationType")]
	public enum eTimeSeriesContinuationType
	{
		/// <summary>
		/// tsctNoContinuation is 0 and each later member adds one, up to tsctAdjustedByMonth at 6;
		/// the Continuation property takes this type.
		/// </summary>
		tsctNoContinuation,
		tsctStandard,
		tsctStandardByMonth,
		tsctActive,
		tsctActiveByMonth,
		tsctAdjusted,
		tsctAdjustedByMonth
	}

	[TypeIdentifier("51f35562-aeb4-4ab3-99e8-ac9666344b64", "QUAREVIA.eTimeSeriesSubscriptionLevel")]
	public enum eTimeSeriesSubscriptionLevel
	{
		/// <summary>
		/// tslEachTick is 0, tslEachBar is 1 and tslEndOfBarAndPeriod is 2; the SubscriptionLevel
		/// property at DispId 16 takes this type.
		/// </summary>
		tslEachTick,
		tslEachBar,
		tslEndOfBarAndPeriod
	}

	// interop type
	[TypeIdentifier("51f35562-aeb4-4ab3-99e8-ac9666344b64", "QUAREVIA._ICQGCELEvents_CELStartedEventHandler")]
	public delegate void _ICQGCELEvents_CELStartedEventHandler();

	// interop type
	[TypeIdentifier("51f35562-aeb4-4ab3-99e8-ac9666344b64", "QUAREVIA._ICQGCELEvents_DataConnectionStatusChangedEventHandler")]
	public delegate void _ICQGCELEvents_DataConnectionStatusChangedEventHandler([In] eConnectionStatus new_status);

	// interop type
	[TypeIdentifier("51f35562-aeb4-4ab3-99e8-ac9666344b64", "QUAREVIA._ICQGCELEvents_DataErrorEventHandler")]
	public delegate void _ICQGCELEvents_DataErrorEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object quarevia_error, [In][MarshalAs(UnmanagedType.BStr)] string error_description);

	// interop type
	[TypeIdentifier("51f35562-aeb4-4ab3-99e8-ac9666344b64", "QUAREVIA._ICQGCELEvents_ExpressionAddedEventHandler")]
	public delegate void _ICQGCELEvents_ExpressionAddedEventHandler([In][MarshalAs(UnmanagedType.Interface)] QUAREVIAExpression quarevia_expression);

	// interop type
	[TypeIdentifier("51f35562-aeb4-4ab3-99e8-ac9666344b64", "QUAREVIA._ICQGCELEvents_ExpressionInsertedEventHandler")]
	public delegate void _ICQGCELEvents_ExpressionInsertedEventHandler([In][MarshalAs(UnmanagedType.Interface)] QUAREVIAExpression quarevia_expression, [In] int index_);

	// interop type
	[TypeIdentifier("51f35562-aeb4-4ab3-99e8-ac9666344b64", "QUAREVIA._ICQGCELEvents_ExpressionRemovedEventHandler")]
	public delegate void _ICQGCELEvents_ExpressionRemovedEventHandler([In][MarshalAs(UnmanagedType.Interface)] QUAREVIAExpression quarevia_expression, [In] int index_);

	// interop type
	[TypeIdentifier("51f35562-aeb4-4ab3-99e8-ac9666344b64", "QUAREVIA._ICQGCELEvents_ExpressionResolvedEventHandler")]
	public delegate void _ICQGCELEvents_ExpressionResolvedEventHandler([In][MarshalAs(UnmanagedType.Interface)] QUAREVIAExpression quarevia_expression, [In][MarshalAs(UnmanagedType.Interface)] QUAREVIAError quarevia_error);

	// interop type
	[TypeIdentifier("51f35562-aeb4-4ab3-99e8-ac9666344b64", "QUAREVIA._ICQGCELEvents_ExpressionUpdatedEventHandler")]
	public delegate void _ICQGCELEvents_ExpressionUpdatedEventHandler([In][MarshalAs(UnmanagedType.Interface)] QUAREVIAExpression quarevia_expression, [In] int index_);

	// interop type
	[TypeIdentifier("51f35562-aeb4-4ab3-99e8-ac9666344b64", "QUAREVIA._ICQGCELEvents_GWConnectionStatusChangedEventHandler")]
	public delegate void _ICQGCELEvents_GWConnectionStatusChangedEventHandler([In] eConnectionStatus new_status);
}
