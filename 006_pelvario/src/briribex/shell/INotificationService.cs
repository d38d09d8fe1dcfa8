/*
 * Contracts for notifications: predicates over activities, orders and trades are linked either to
 * a sound or to a toast notification, and each link call returns an IDisposable. The service also
 * exposes a notifier and a data cache that holds the last order reset time, a first-update flag
 * and the order history.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using briribex.api.orderman;
using briribex.spark;
using pelvario;
using pelvario.spark;
using pelvario.ui;

namespace briribex.shell
{
	internal interface INotificationPredicate<T> : IPredicate<T>
	{
		/// <summary>
		/// Besides the plain test it inherits, a notification predicate builds the toast for a
		/// value; the toast's pass flag travels with its text, icons and menu items.
		/// </summary>
		IToastNotification trigger(T value);
	}

	internal interface INotificationService
	{
		INotifier notifier { get; }

		INotificationServiceDataCache data_cache { get; }

		IDisposable link_to_activity(IPredicate<Activity> predicate, SoundNotification sound);

		IDisposable link_to_activity(INotificationPredicate<Activity> toast_notification_predicate);

		IDisposable link_to_order(IPredicate<OrderSecurity> predicate, SoundNotification sound);

		IDisposable link_to_order(INotificationPredicate<OrderSecurity> toast_notification_predicate);

		/// <summary>
		/// Only the trade link takes a SecurityCriteria alongside its predicate, and it has no
		/// toast form.
		/// </summary>
		IDisposable link_to_trades(SecurityCriteria security_criteria, IPredicate<TradeInfo> predicate, SoundNotification sound);
	}

	internal interface INotificationServiceDataCache
	{
		DateTime last_order_reset_time { get; }

		bool is_first_order_update { get; }

		/// <summary>
		/// Order history is keyed by a uint, and each key holds a list of time-stamped
		/// OrderSecurity snapshots.
		/// </summary>
		IReadOnlyDictionary<uint, List<TimeStampedData<OrderSecurity>>> order_history { get; }
	}

	internal interface IToastNotification
	{
		bool pass { get; }

		string text { get; }

		string title { get; }

		ImageSource content_icon { get; }

		ImageSource title_icon { get; }

		IEnumerable<SparkCommand> menu_items { get; }
	}
}
