/*
 * Builds the toast notifications for order activity. Static factory methods wrap order records,
 * plus optional security or contract data, in private notification classes. Most of these classes
 * build their text on each read through OrderActivitySummarizer, and the shared frozen icons and
 * header strings give them their pictures and titles. A single shared empty notification reports
 * pass as false, while every other kind here reports true. Every kind overrides Equals(object).
 */
using briribex.spark;
using pelvario.ui;
using System;
using System.Collections.Generic;
using briribex.api;
using briribex.api.orderman;
using System.Windows.Media;
using System.Windows;

namespace briribex.shell
{
    static partial class ToastNotifications
    {

        public static IToastNotification order_sent(OrderRecordImmutable order, ContractSpecificationImmutable? spec)
        {
            return new OrderSentToastNotification(order, spec);
        }

        public static IToastNotification order_filled(OrderRecordImmutable oldval, OrderRecordImmutable newval, SecurityImmutable? security)
        {
            return new OrderFilledToastNotification(oldval, newval, security);
        }

        /// <summary>
        /// The OrderSecurity overload takes the security from the new value and ignores the old
        /// value's security.
        /// </summary>
        public static IToastNotification order_filled(OrderSecurity oldval, OrderSecurity newval)
        {
            return new OrderFilledToastNotification(oldval.order, newval.order, newval.security);
        }

        public static IToastNotification order_completed(OrderRecordImmutable order, SecurityImmutable? security)
        {
            return new OrderCompletedToastNotification(order, security);
        }

        public static IToastNotification order_completed(OrderSecurity order)
        {
            return new OrderCompletedToastNotification(order.order, order.security);
        }

        /// <summary>
        /// old_status may be null; equality and hashing then treat the old status as absent.
        /// </summary>
        public static IToastNotification order_status_changed(uint key, OrderStatus? old_status, OrderStatus new_status, SecurityImmutable? security)
        {
            return new OrderStatusChangeToastNotification(key, old_status, new_status, security);
        }

        public static class Icons
        {
            public static readonly ImageSource OrderSent = pelvario.ui.Icons.create_icon("OrdersGeometryKey", Brushes.White, null, null);
            public static readonly ImageSource FilledEvent = pelvario.ui.Icons.create_icon("PaymentGeometryKey", Brushes.White, null, null);

            public static readonly ImageSource OrderStatus = pelvario.ui.Icons.create_icon("OrdersGeometryKey", Brushes.White, null, null);

            public static readonly ImageSource OrderCompleted = pelvario.ui.Icons.create_icon("OrdersGeometryKey", Brushes.White, null, null);

            /// <summary>
            /// Freeze makes each icon read-only, which WPF requires before a Freezable can be used
            /// from threads other than the one that created it. The static constructor runs after
            /// the field initializers, so every icon already exists here.
            /// </summary>
            static Icons()
            {
                OrderSent.Freeze();
                FilledEvent.Freeze();
                OrderStatus.Freeze();
                OrderCompleted.Freeze();
            }
        }

        public static class Headers
        {
            public const string OrderSent = "Sent";

            public const string FilledEvent = "Filled";

            public const string OrderStatus = "Status";
        }

        /// <summary>
        /// Defaults for most notification kinds: pass is always true, the title and both icons are
        /// null unless overridden, the menu offers only the activity log command, and ToString
        /// returns the text.
        /// </summary>
        private abstract class ToastNotificationBase : IToastNotification
        {
            public bool pass => true;

            public abstract string text { get; }

            public virtual string title => null;

            public virtual ImageSource content_icon => null;

            public virtual ImageSource title_icon => null;

            /// <summary>
            /// A new array is built on every read, so each caller gets its own array.
            /// </summary>
            public virtual IEnumerable<SparkCommand> menu_items => new[] { SparkCommands.ShowActivityLog }; 

            public override string ToString()
            {
                return text;
            }
        }

        private sealed partial class OrderSentToastNotification : ToastNotificationBase,
            IEquatable<OrderSentToastNotification>
        {
            readonly OrderRecordImmutable _order;
            readonly ContractSpecificationImmutable? _spec;
                        
            public OrderSentToastNotification(OrderRecordImmutable order, ContractSpecificationImmutable? spec)
            {
                _order = order;
                _spec = spec;
            }

            public override string title => Headers.OrderSent;

            /// <summary>
            /// The as cast turns null or any other type into null before the typed Equals runs.
            /// </summary>
            public override bool Equals(object obj)
            {
                return Equals(obj as OrderSentToastNotification);
            }
        }

        private sealed class OrderStatusChangeToastNotification : ToastNotificationBase,
            IEquatable<OrderStatusChangeToastNotification>
        {
            uint _key;
            readonly OrderStatus _new_status;
            readonly OrderStatus? _old_status;
            readonly SecurityImmutable? _security;

            public OrderStatusChangeToastNotification(uint key, OrderStatus? old_status, OrderStatus new_status, SecurityImmutable? security)
            {
                _key = key;
                _old_status = old_status;
                _new_status = new_status;
                _security = security;
            }

            /// <summary>
            /// Computed on every read, so the summary is formatted again each time the text is
            /// used.
            /// </summary>
            public override string text => OrderActivitySummarizer.format_status_change(_key, _old_status, _new_status, _security);

            public override string title => Headers.OrderStatus;

            public override ImageSource content_icon => Icons.OrderSent;

            /// <summary>
            /// Compares the key and both statuses, but for the security only whether one is
            /// present. Two notifications that differ only in which security they carry are
            /// therefore equal.
            /// </summary>
            public bool Equals(OrderStatusChangeToastNotification other)
            {
                return other != null &&
                    _key == other._key &&
                    utils.EqualityComparer.nullable_equals(_old_status, other._old_status) &&
                    _new_status == other._new_status &&
                    _security.HasValue == other._security.HasValue;
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as OrderStatusChangeToastNotification);
            }

            /// <summary>
            /// Uses the same four facts as Equals, with -1 when there is no old status, so equal
            /// notifications get equal hashes.
            /// </summary>
            public override int GetHashCode()
            {
                return utils.EqualityComparer.aggregate_hash(
                    (int)_key,
                    _old_status.HasValue ? (int)_old_status.Value : -1,
                    (int)_new_status,                    
                    _security.HasValue.GetHashCode());
            }

            
        }

        private sealed partial class OrderCompletedToastNotification : ToastNotificationBase, 
            IEquatable<OrderCompletedToastNotification>
        {
            readonly OrderRecordImmutable _order;
            readonly SecurityImmutable? _security;

            public OrderCompletedToastNotification(OrderRecordImmutable order, SecurityImmutable? security)
            {
                _order = order;
                _security = security;
            }

            /// <summary>
            /// Built on each read from the order record and optional security; the title stays null
            /// from the base class.
            /// </summary>
            public override string text => OrderActivitySummarizer.order_completion_debrief(_order, _security);

            public override ImageSource content_icon => Icons.OrderCompleted;

            
            public override bool Equals(object obj)
            {
                return Equals(obj as OrderCompletedToastNotification);
            }            
        }

        private sealed partial class OrderFilledToastNotification : IToastNotification, 
            IEquatable<OrderFilledToastNotification>
        {
            /// <summary>
            /// Implements the interface directly instead of deriving from ToastNotificationBase, so
            /// it repeats pass, the menu, the title icon and ToString itself. Both the old and new
            /// records go to format_fill_summary.
            /// </summary>
            readonly OrderRecordImmutable _oldval;
            readonly OrderRecordImmutable _newval;
            readonly SecurityImmutable? _security;
            
            public OrderFilledToastNotification(OrderRecordImmutable oldval, OrderRecordImmutable newval, SecurityImmutable? security)
            {
                _oldval = oldval;
                _newval = newval;
                _security = security;
            }

            public bool pass => true;

            public string title => Headers.FilledEvent;

            public string text => OrderActivitySummarizer.format_fill_summary(_oldval, _newval, _security);

            public System.Windows.Media.ImageSource content_icon => Icons.FilledEvent;

            public System.Windows.Media.ImageSource title_icon => null;

            public IEnumerable<SparkCommand> menu_items => new[] { SparkCommands.ShowActivityLog };

            public override bool Equals(object obj)
            {
                return Equals(obj as OrderFilledToastNotification);
            }

            public override string ToString()
            {
                return text;
            }            
        }

        /// <summary>
        /// One shared instance. Because every EmptyToastNotification equals every other, comparing
        /// against it works with Equals as well as by reference.
        /// </summary>
        public static readonly IToastNotification empty = new EmptyToastNotification();

        private sealed class EmptyToastNotification : IToastNotification, IEquatable<EmptyToastNotification>
        {
            public string text => null;

            public string title => null;

            public ImageSource content_icon => null;

            public ImageSource title_icon => null;

            public IEnumerable<SparkCommand> menu_items => null;

            /// <summary>
            /// This is the only kind in this class whose pass is false.
            /// </summary>
            public bool pass => false;

            public override string ToString()
            {
                return "(empty)";
            }

            // IEquatable
            public bool Equals(EmptyToastNotification other)
            {
                // Any non-null instance counts as equal, which matches Equals(object) and the
                // constant hash.
                return other != null;
            }

            // Object
            public override bool Equals(object obj)
            {
                return obj is EmptyToastNotification;
            }

            // Object
            public override int GetHashCode()
            {
                // A constant hash is consistent with all instances being equal.
                return -1;
            }
        }
    }
}
