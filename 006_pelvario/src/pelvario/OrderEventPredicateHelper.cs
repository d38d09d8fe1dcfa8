/*
 * Holds the shared test for deciding whether an order update is a fresh transition into some
 * state. First the security filter and the state test are applied to the current order. Then the
 * cached previous state for the same order key decides the result: the rule fires only if that
 * previous state did not pass the test, or, when there is no previous state, only if this is not
 * the first batch of order updates. The cancel and complete rules, and the generic status
 * predicate here, all go through this path.
 */
using System;
using briribex.api.orderman;
using briribex.api;
using briribex.shell;
using briribex.utils;
using pelvario.spark;

namespace pelvario
{
	static class OrderEventPredicateHelper
	{
		/// <summary>
		/// Boolean-only wrapper that discards the previous state.
		/// </summary>
		public static bool check_order_transition_predicate(
				OrderSecurity order, 
				Func<OrderRecordImmutable, bool> order_predicate_core, 
				IPredicate<SecurityImmutable> security_predicate, 
				INotificationServiceDataCache data_cache) =>
			check_order_transition_trigger(order, order_predicate_core, security_predicate, data_cache, out _);

		/// <summary>
		/// Returns true only for the update that moves an order into the state
		/// `order_predicate_core` describes. `oldval` is set on every path, and is null when the
		/// filters reject the order.
		/// </summary>
		public static bool check_order_transition_trigger(
				OrderSecurity order, 
				Func<OrderRecordImmutable, bool> order_predicate_core, 
				IPredicate<SecurityImmutable> security_predicate, 
				INotificationServiceDataCache data_cache,
				out OrderSecurity? oldval) {
			// Rejected orders never touch the data cache.
			if (!check_security_predicate(order, security_predicate) || !order_predicate_core(order.order)) {
				oldval = null;
				return false;
			}

			// The previous state is looked up by order key, so it must already be cached
			// separately from the current update.
			oldval = data_cache.get_previous_order_state(order.order.Key);
			// Example: the order is Canceled now and was Working before, so the old state fails
			// the test and the result is true. If it was already Canceled, the result is false and
			// repeats are suppressed. With no history and `is_first_order_update` set, the result
			// is false.
			return oldval != null ? !order_predicate_core(oldval.Value.order) : !data_cache.is_first_order_update;
		}

		/// <summary>
		/// A null filter accepts every order. A non-null filter rejects orders whose security is
		/// missing.
		/// </summary>
		public static bool check_security_predicate(OrderSecurity order, IPredicate<SecurityImmutable> security_predicate) =>
			security_predicate == null || (order.security != null && security_predicate.trigger(order.security.Value));

		/// <summary>
		/// Yields null both when there is no previous order and when that order has no state.
		/// </summary>
		public static OrderStatus? get_nullable_status(this OrderSecurity? order) =>
			order?.order.HasState == true ? order.Value.order.State.Status : (OrderStatus?)null;

		/// <summary>
		/// A null `SecurityPredicate` gives a null security predicate, which means any security.
		/// </summary>
		public static IPredicate<OrderSecurity> create_status_transition_predicate(OrderStatus status, SecurityPredicate security_predicate, INotificationServiceDataCache data_cache) =>
			new OrderStatusTransitionPredicate(status, security_predicate?.create(), data_cache);

		private class OrderStatusTransitionPredicate : IPredicate<OrderSecurity>, IEquatable<OrderStatusTransitionPredicate>
		{
			private readonly IPredicate<SecurityImmutable> _security_predicate;
			private readonly INotificationServiceDataCache _data_cache;
			private readonly OrderStatus _status;

			public OrderStatusTransitionPredicate(OrderStatus status, IPredicate<SecurityImmutable> security_predicate, INotificationServiceDataCache data_cache)
			{
				_status = status;
				_security_predicate = security_predicate;
				_data_cache = data_cache;
			}

			/// <summary>
			/// Matches when the order's status equals `_status`, using the shared transition test.
			/// </summary>
			public bool trigger(OrderSecurity value) =>
				check_order_transition_predicate(value, o => o.HasState && o.State.Status == _status, _security_predicate, _data_cache);

			public bool Equals(OrderStatusTransitionPredicate other) =>
				other != null && _status == other._status && EqualityComparer.null_check_equals( _security_predicate, other._security_predicate);

			public override bool Equals(object obj) => 
				Equals(obj as OrderStatusTransitionPredicate);

			/// <summary>
			/// The status value seeds the hash, so equal filters on different statuses are kept
			/// apart.
			/// </summary>
			public override int GetHashCode() => 
				EqualityComparer.aggregate_hash((int)_status, _security_predicate == null ? 0 : _security_predicate.GetHashCode());
		}
	}
}
