/*
 * Defines a stored notification rule that fires when an order newly reaches Canceled status,
 * optionally limited to chosen securities, plus the editor factory for it. The rule's mode is not
 * stored separately: it follows from whether `security` is null. `create_predicate` hands the
 * status check to `OrderEventPredicateHelper`. `create_toast` builds `MyToaster`, which runs the
 * same check but also receives the cached previous order state, so the toast can show which status
 * the order left.
 */
using System;
using System.ComponentModel;
using briribex.api.orderman;
using briribex.shell;
using briribex.utils;
using pelvario.ui.settings;
using ProtoBuf;
using SecurityCriteria = pelvario.spark.SecurityCriteria;

namespace pelvario
{
	/// <summary>
	/// Builds one editor per mode of the rule, keyed by the same enum that `predicate_type_case`
	/// reports.
	/// </summary>
	static class OrderCanceledEventPredicateVMFactory
	{
		/// <summary>
		/// The AnyOrder editor nulls `security`, which is what switches the rule to that mode. The
		/// SecurityOrder editor reads the current criteria, or a fresh default when none are set.
		/// </summary>
		public static System.Collections.Generic.Dictionary<OrderCanceledEventPredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<OrderCanceledEventPredicate>> get_oneofs(briribex.api.IBus bus) =>
			new System.Collections.Generic.Dictionary<OrderCanceledEventPredicate.PredicateTypeOneofCase, spark.ITemplatedPropertyWrapperVM<OrderCanceledEventPredicate>>
			{
				{ OrderCanceledEventPredicate.PredicateTypeOneofCase.AnyOrder, PredicateVMWrapper.create<OrderCanceledEventPredicate>(p => p.security = null) },
				{ OrderCanceledEventPredicate.PredicateTypeOneofCase.SecurityOrder, SecurityCriteriaVMFactory.create<OrderCanceledEventPredicate>(
					bus,
					o => o.security?.is_value ?? new SecurityCriteria(),
					(p, s) => {
						// `security` is created on the first write, so picking securities is also
						// what moves the rule into SecurityOrder mode.
						if (p.security == null)
						{
							p.security = new SecurityPredicate();
						}

						p.security.is_value = s;
					})
				}
			};
	}

	[ProtoContract]
	class OrderCanceledEventPredicate : IEquatable<OrderCanceledEventPredicate>
	{
		public enum PredicateTypeOneofCase
		{
			[Description("(any order)")] AnyOrder = 0,
			[Description("choose securities")] SecurityOrder = 1
		}

		[ProtoMember(1)]
		public SecurityPredicate security { get; set; }

		/// <summary>
		/// Derived on every read, so clearing or assigning `security` is the only way to change the
		/// mode.
		/// </summary>
		public PredicateTypeOneofCase predicate_type_case => security == null ? 
			PredicateTypeOneofCase.AnyOrder : 
			PredicateTypeOneofCase.SecurityOrder;

		/// <summary>
		/// Untyped entry point: an argument that does not implement `INotificationServiceDataCache`
		/// throws `InvalidCastException`, and null passes through as null.
		/// </summary>
		public IPredicate<OrderSecurity> create(object obj) =>
			create_predicate((INotificationServiceDataCache)obj);

		public IPredicate<OrderSecurity> create_predicate(INotificationServiceDataCache data_cache) => 
			OrderEventPredicateHelper.create_status_transition_predicate(OrderStatus.Canceled, security, data_cache);

		public INotificationPredicate<OrderSecurity> create_toast(INotificationServiceDataCache data_cache) =>
			new MyToaster(security?.create(), data_cache);
			
		/// <summary>
		/// Only `security` takes part in equality, since it is the sole serialized member.
		/// </summary>
		public bool Equals(OrderCanceledEventPredicate other) =>
			other != null && other.security.safe_equals(security);

		public override bool Equals(object obj) =>
			Equals(obj as OrderCanceledEventPredicate);

		/// <summary>
		/// Hashes from `security` alone, with 0 when it is null, to stay in line with `Equals`.
		/// </summary>
		public override int GetHashCode() =>
			security != null ? security.GetHashCode() : 0;

		/// <summary>
		/// Orders without state never count as canceled.
		/// </summary>
		private static bool _is_canceled(OrderRecordImmutable o) =>
			o.HasState && o.State.Status == OrderStatus.Canceled;

		/// <summary>
		/// Toast variant of the cancel rule: the same transition test, but it returns a toast
		/// instead of a bool.
		/// </summary>
		private class MyToaster : INotificationPredicate<OrderSecurity>, IEquatable<MyToaster>
		{
			private readonly IPredicate<briribex.api.SecurityImmutable> _security_predicate;
			private readonly briribex.shell.INotificationServiceDataCache _data_cache;

			public MyToaster(IPredicate<briribex.api.SecurityImmutable> security_predicate, briribex.shell.INotificationServiceDataCache data_cache)
			{
				_security_predicate = security_predicate;
				_data_cache = data_cache;
			}

			public IToastNotification trigger(OrderSecurity value)
			{
				OrderSecurity? oldval;

				// The helper fills `oldval` with the cached prior state, or null when none exists.
				// `get_nullable_status` then turns a missing prior state into a null previous
				// status in the toast.
				return OrderEventPredicateHelper.check_order_transition_trigger(value, _is_canceled, _security_predicate, _data_cache, out oldval) ?
					ToastNotifications.order_status_changed(value.order.Key, oldval.get_nullable_status(), OrderStatus.Canceled, value.security) :
					ToastNotifications.empty;
			}

			/// <summary>
			/// The plain boolean path applies the same conditions without building a toast or
			/// fetching `oldval`.
			/// </summary>
			bool IPredicate<OrderSecurity>.trigger(OrderSecurity value) =>
				OrderEventPredicateHelper.check_order_transition_predicate(value, _is_canceled, _security_predicate, _data_cache);

			public bool Equals(MyToaster other) =>
				other != null && EqualityComparer.null_check_equals( _security_predicate, other._security_predicate);

			public override bool Equals(object obj) =>
				Equals(obj as MyToaster);

			/// <summary>
			/// Seed 3 differs from the seed 2 in the completed-order toaster, so the two toaster
			/// kinds feed different inputs into the hash.
			/// </summary>
			public override int GetHashCode() =>
				EqualityComparer.aggregate_hash(3, _security_predicate == null ? 0 : _security_predicate.GetHashCode());
		}
	}
}
