using briribex.api;
using briribex.api.orderman;
using briribex.utils;
using pelvario.spark;

namespace briribex.shell
{
    // More of ToastNotifications (ToastNotifications.cs): the text of the order toasts and the
    // equality of the toasts about one order.
    static partial class ToastNotifications
    {
        private sealed partial class OrderSentToastNotification
        {
            public override string text => OrderUtils.short_description(_order, _spec);

            public bool Equals(OrderSentToastNotification other) => other != null && _order.Equals(other._order);

            public override int GetHashCode() => _order.Key.GetHashCode();
        }

        private sealed partial class OrderCompletedToastNotification
        {
            public bool Equals(OrderCompletedToastNotification other) => other != null && _order.Equals(other._order);

            public override int GetHashCode() => _order.Key.GetHashCode();
        }

        private sealed partial class OrderFilledToastNotification
        {
            public bool Equals(OrderFilledToastNotification other) => other != null && _oldval.Equals(other._oldval) && _newval.Equals(other._newval);

            public override int GetHashCode() => EqualityComparer.aggregate_hash((int)_newval.Key, _newval.filled().GetHashCode());
        }
    }

    /// <summary>
    /// The one-line texts of order events in toasts and the activity log.
    /// </summary>
    static class OrderActivitySummarizer
    {
        /// <summary>
        /// E.g. "ESH7: order 12 Working -> Canceled" ("new" with no earlier status).
        /// </summary>
        public static string format_status_change(uint key, OrderStatus? old_status, OrderStatus new_status, SecurityImmutable? security) =>
            $"{SparkUtils.display_name(security)}: order {key} {(old_status.HasValue ? old_status.Value.ToString() : "new")} -> {new_status}";

        /// <summary>
        /// E.g. "Completed: ESH7 Buy 5 @ 4500.25 (filled 5 @ 4500.25, Completed)".
        /// </summary>
        public static string order_completion_debrief(OrderRecordImmutable order, SecurityImmutable? security) =>
            $"{order.status()}: {order.short_description(security)}";

        /// <summary>
        /// The part filled since the last state, e.g. "Bought 2 ESH7 @ 4500.25 (5 of 10 filled)".
        /// </summary>
        public static string format_fill_summary(OrderRecordImmutable oldval, OrderRecordImmutable newval, SecurityImmutable? security) =>
            $"{newval.side().past_tense()} {newval.filled() - oldval.filled()} {SparkUtils.display_name(security)} @ " +
            $"{TickUtils.format(security.spec_or_default(), newval.last_price())} ({newval.filled()} of {newval.quantity()} filled)";
    }
}
