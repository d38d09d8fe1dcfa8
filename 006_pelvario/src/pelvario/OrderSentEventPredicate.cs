/*
 * Defines a notification rule for newly sent orders. It fires for an order whose security passes
 * the optional filter, that was created less than a configured number of seconds ago, and whose
 * cached history holds exactly one entry. It has no toast variant; only `create_predicate` builds
 * a runtime check. Equality and hashing depend on the security filter alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using briribex.api;
using briribex.api.orderman;
using briribex.shell;
using briribex.utils;
using pelvario.config;
using pelvario.spark;
using briribex.config;
using ProtoBuf;
using TimeStampedOrder = briribex.shell.TimeStampedData<briribex.api.orderman.OrderSecurity>;

namespace pelvario
{
	[ProtoContract]
	class OrderSentEventPredicate : IEquatable<OrderSentEventPredicate>
	{
		public enum PredicateTypeOneofCase
		{
			[Description("(any order)")] AnyOrder = 0,
			[Description("choose securities")] SecurityOrder = 1
		}

		/// <summary>
		/// Mixed into the hash so this rule does not share hash values with other rules that hold
		/// the same filter.
		/// </summary>
		private static readonly int _type_hash = typeof(OrderSentEventPredicate).GetHashCode() ;
		
		/// <summary>
		/// Read once, when the type is initialized, so later configuration changes are not seen.
		/// </summary>
		private static readonly TimeSpan _stale_order_threshold = 
			TimeSpan.FromSeconds(Configuration.get<OrderAlerts>().stale_order_threshold_seconds);
		
		[ProtoMember(1)]
		public SecurityPredicate security { get; set; }

		public PredicateTypeOneofCase predicate_type_case => security == null ? 
			PredicateTypeOneofCase.AnyOrder : 
			PredicateTypeOneofCase.SecurityOrder;
		
		public IPredicate<OrderSecurity> create(object obj) =>
			create_predicate((INotificationServiceDataCache)obj);

		public IPredicate<OrderSecurity> create_predicate(INotificationServiceDataCache data_cache)
		{
			// Built once per predicate and captured by the closure below.
			var sec_pred = security?.create();
			return PredicateBuilder.create<OrderSecurity>(os => {
				// Example: with a 30-second setting, an order created 10 seconds ago with one
				// history entry matches. Its next update makes the history count 2, so it stops
				// matching, and an order with no history entry never matches.
				if ((sec_pred == null || (os.security.HasValue && sec_pred.trigger(os.security.Value))) &&
				    (DateTime.Now - os.order.created()) < _stale_order_threshold
				    && data_cache.order_history.TryGetValue(os.order.Key, out List<TimeStampedOrder> history) &&
				    history.Count == 1)
					return true;
				
				return false;
			});
		}

		public bool Equals(OrderSentEventPredicate other) =>
			other != null && other.security.safe_equals(security);

		public override bool Equals(object obj) =>
			Equals(obj as OrderSentEventPredicate);

		/// <summary>
		/// Combines the type hash with the filter's hash, using 0 when there is no filter.
		/// </summary>
		public override int GetHashCode() =>
			EqualityComparer.auto_phase(_type_hash, security?.GetHashCode() ?? 0);
	}
}
