/*
 * Defines a notification rule for order fills: it fires when an order's filled quantity grows
 * compared with the cached previous state. `FillTriggerModel` does the work and returns a pair of
 * previous and current order. `FillTrigger` reduces that pair to a bool.
 * `FillToastNotificationTrigger` passes the pair to the fill toast. Every `create_predicate` or
 * `create_toast` call builds a fresh model from the current `security` filter.
 */
using System;
using briribex.api;
using briribex.api.orderman;
using briribex.shell;
using pelvario.spark;
using pelvario.utils;
using NLog;
using ProtoBuf;

namespace pelvario
{
	/// <summary>
	/// Only the security filter is serialized; the fill logic has no stored settings.
	/// </summary>
	[ProtoContract]
	class OrderFilledEventPredicate : IEquatable<OrderFilledEventPredicate>
	{
		public enum PredicateTypeOneofCase
		{
			[PredicateCase("(any order)", PredicateCategory.Normal, true)] AnyOrder = 0,
			[PredicateCase("choose securities", PredicateCategory.Normal, true)] SecurityOrder = 1
		}

		[ProtoMember(1)]
		public SecurityPredicate security { get; set; }

		public PredicateTypeOneofCase predicate_type_case => security == null ? 
			PredicateTypeOneofCase.AnyOrder : 
			PredicateTypeOneofCase.SecurityOrder;

		public IPredicate<OrderSecurity> create(object obj) =>
			create_predicate((INotificationServiceDataCache)obj);

		/// <summary>
		/// Each call builds its own model, so later changes to `security` do not reach predicates
		/// that already exist.
		/// </summary>
		public IPredicate<OrderSecurity> create_predicate(INotificationServiceDataCache notification_service_data_cache) =>
			new FillTrigger(_create_model(notification_service_data_cache));

		public INotificationPredicate<OrderSecurity> create_toast(INotificationServiceDataCache notification_service_data_cache) =>
			new FillToastNotificationTrigger(_create_model(notification_service_data_cache));

		public bool Equals(OrderFilledEventPredicate other) =>
			other != null && other.security.safe_equals(security);

		public override bool Equals(object obj) =>
			Equals(obj as OrderFilledEventPredicate);

		public override int GetHashCode() =>
			security != null ? security.GetHashCode() : 0;

		/// <summary>
		/// The security predicate is created once per model, and a null filter means any security.
		/// </summary>
		private FillTriggerModel _create_model(INotificationServiceDataCache nsdc) =>
			new FillTriggerModel(nsdc, security?.create());

		private class FillTriggerModel
		{
			private readonly IPredicate<SecurityImmutable> _security_predicate;
			private readonly INotificationServiceDataCache _data_cache;

			public FillTriggerModel(INotificationServiceDataCache notification_service_data_cache, IPredicate<SecurityImmutable> security_predicate)
			{
				_data_cache = notification_service_data_cache;
				_security_predicate = security_predicate;
			}

			/// <summary>
			/// Returns the previous and current order when a fill increase is detected, and null
			/// otherwise.
			/// </summary>
			public (OrderSecurity, OrderSecurity)? get_filled_order_args(OrderSecurity order) 
			{
				// Orders that fail `is_outright()` or the security filter are never reported.
				if (order.is_outright() && OrderEventPredicateHelper.check_security_predicate(order, _security_predicate)) {
					// The previous state comes from the shared notification cache, keyed by order.
					var previous = _data_cache.get_previous_order_state(order.order.Key);

					if (previous != null) {
						var filled = order.order.filled();
						var previous_filled = previous?.order.filled();
						// Example: previous filled 100, now 150, so (previous, order) is returned.
						// If the fill is unchanged at 100, the result is null.
						if (filled > previous_filled && previous_filled != null) {
							return (previous.Value, order);
						}
					}
					else if (!_data_cache.is_first_order_update &&
					    order.order.filled() > 0) {
						// With no cached state outside the first batch of updates, a copy of the
						// order with `FilledQuantity` 0 stands in as the previous order. An order
						// first seen at 200 filled therefore reports a fill from 0 to 200.
						var state = order.order.State.CloneToMutable();
						state.FilledQuantity = 0;
						return ( 
							new OrderSecurity(order.security, order.order.with(state: state), order.piq), 
							order
						);
					}
				}
				// Also reached when the filled quantity did not increase.
				return null;
			}
		}

		private class FillTrigger : IPredicate<OrderSecurity>
		{
			/// <summary>
			/// Protected so the toast subclass can reuse the same model.
			/// </summary>
			protected readonly FillTriggerModel _model;

			public FillTrigger(FillTriggerModel model)
			{
				_model = model;
			}

			public bool trigger(OrderSecurity order) => 
				_model.get_filled_order_args(order).HasValue;

		}

		/// <summary>
		/// Inherits the boolean `trigger` and adds the toast `trigger` over the same model, so both
		/// use one rule.
		/// </summary>
		private class FillToastNotificationTrigger : FillTrigger, INotificationPredicate<OrderSecurity>
		{

			public FillToastNotificationTrigger(FillTriggerModel model) :
				base(model)
			{
			}

			/// <summary>
			/// The pattern variable `r` keeps one model call serving both the test and the toast
			/// arguments.
			/// </summary>
			public IToastNotification trigger(OrderSecurity value) => 
				_model.get_filled_order_args(value) is var r && r.HasValue ? 
					ToastNotifications.order_filled(r.Value.Item1, r.Value.Item2) :
					ToastNotifications.empty;
		}
	}
}
