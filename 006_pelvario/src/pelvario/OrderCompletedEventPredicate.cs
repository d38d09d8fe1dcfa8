/*
 * Defines a stored notification rule that fires when an order newly reaches Completed status,
 * optionally limited to chosen securities. A null `security` means any order. `create_predicate`
 * delegates to the shared status-transition predicate. `create_toast` builds `MyToaster`, whose
 * toast needs only the current order, so it uses the variant of the check without the previous
 * state.
 */
using System;
using System.ComponentModel;
using briribex.api.orderman;
using briribex.shell;
using briribex.utils;
using ProtoBuf;

namespace pelvario
{
	/// <summary>
	/// Serialized as a single optional field. Its presence alone selects the SecurityOrder mode.
	/// </summary>
	[ProtoContract]
	class OrderCompletedEventPredicate : IEquatable<OrderCompletedEventPredicate>
	{
		public enum PredicateTypeOneofCase
		{
			[Description("(any order)")] AnyOrder = 0,
			[Description("choose securities")] SecurityOrder = 1
		}

		[ProtoMember(1)]
		public SecurityPredicate security { get; set; }

		/// <summary>
		/// Computed from `security`, so null selects AnyOrder and a value selects SecurityOrder.
		/// </summary>
		public PredicateTypeOneofCase predicate_type_case => security == null ? 
			PredicateTypeOneofCase.AnyOrder : 
			PredicateTypeOneofCase.SecurityOrder;

		public IPredicate<OrderSecurity> create(object obj) =>
			create_predicate((INotificationServiceDataCache)obj);

		/// <summary>
		/// Completed orders are matched by status through the helper's generic transition
		/// predicate.
		/// </summary>
		public IPredicate<OrderSecurity> create_predicate(INotificationServiceDataCache data_cache) => 
			OrderEventPredicateHelper.create_status_transition_predicate(OrderStatus.Completed, security, data_cache);

		/// <summary>
		/// `security?.create()` yields null for AnyOrder, and the helper treats a null security
		/// predicate as "every security".
		/// </summary>
		public INotificationPredicate<OrderSecurity> create_toast(INotificationServiceDataCache data_cache) =>
			new MyToaster(security?.create(), data_cache);
			
		/// <summary>
		/// Equality depends only on the security filter.
		/// </summary>
		public bool Equals(OrderCompletedEventPredicate other) =>
			other != null && other.security.safe_equals(security);

		public override bool Equals(object obj) =>
			Equals(obj as OrderCompletedEventPredicate);

		public override int GetHashCode() =>
			security != null ? security.GetHashCode() : 0;

		/// <summary>
		/// Needs `HasState`; orders without state are never treated as completed.
		/// </summary>
		private static bool _is_completed(OrderRecordImmutable o) =>
			o.HasState && o.State.Status == OrderStatus.Completed;

		private class MyToaster : INotificationPredicate<OrderSecurity>, IEquatable<MyToaster>
		{
			private readonly IPredicate<briribex.api.SecurityImmutable> _security_predicate;
			private readonly briribex.shell.INotificationServiceDataCache _data_cache;

			public MyToaster(IPredicate<briribex.api.SecurityImmutable> security_predicate, briribex.shell.INotificationServiceDataCache data_cache)
			{
				_security_predicate = security_predicate;
				_data_cache = data_cache;
			}

			/// <summary>
			/// A toast appears only when the helper reports a transition into Completed; otherwise
			/// the shared empty toast is returned.
			/// </summary>
			public IToastNotification trigger(OrderSecurity value) => 
				OrderEventPredicateHelper.check_order_transition_predicate(value, _is_completed, _security_predicate, _data_cache) ?
					ToastNotifications.order_completed(value) :
					ToastNotifications.empty;

			bool IPredicate<OrderSecurity>.trigger(OrderSecurity value) =>
				OrderEventPredicateHelper.check_order_transition_predicate(value, _is_completed, _security_predicate, _data_cache);

			public bool Equals(MyToaster other) =>
				other != null && EqualityComparer.null_check_equals( _security_predicate, other._security_predicate);

			public override bool Equals(object obj) =>
				Equals(obj as MyToaster);

			/// <summary>
			/// Seed 2 keeps this hash input apart from the cancel toaster's seed 3.
			/// </summary>
			public override int GetHashCode() =>
				EqualityComparer.aggregate_hash(2, _security_predicate == null ? 0 : _security_predicate.GetHashCode());
		}
	}
}
