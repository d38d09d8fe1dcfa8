/*
 * Protobuf-net message of Spreader settings: a failure count, order throttle periods and timeouts,
 * a list of reject message strings, and a nested CacheWarming message. Scalar fields use a
 * nullable backing field, a getter that falls back to the DefaultValue amount, and ShouldSerialize
 * and Reset methods, so only explicitly set values are written. The nested message is a plain
 * reference that stays null unless it is set or present on the wire. Field numbers step in tens,
 * with 30–34 grouped together.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace briribex.config
{
    [ProtoContract()]
    public class Spreader : IExtensible
    {
        private IExtension __pbn__extensionData;
        private uint? __pbn__n_failed_iocs;
        private uint? __pbn__quoter_order_throttle_period_ms;
        private uint? __pbn__hedger_order_throttle_period_ms;
        private uint? __pbn__order_cancellation_timeout_ms;
        private uint? __pbn__order_termination_check_timeout;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);


        /// <summary>
        /// Unset reads as 20; as a uint it cannot go below 0.
        /// </summary>
        [ProtoMember(10)]
        [DefaultValue(typeof(uint), "20")]
        public uint n_failed_iocs
        {
            get => __pbn__n_failed_iocs ?? 20u;
            set => __pbn__n_failed_iocs = value;
        }
        public bool ShouldSerializen_failed_iocs() => __pbn__n_failed_iocs != null;
        public void Resetn_failed_iocs() => __pbn__n_failed_iocs = null;


        /// <summary>
        /// Nested message with two flags, both true when unset, and two double values that read as
        /// 10 and 50 when unset. Its extension data is separate from that of the outer message.
        /// </summary>
        [ProtoContract()]
        public class CacheWarming : IExtensible
        {
            private IExtension __pbn__extensionData;
            private bool? __pbn__enable_fills;
            private bool? __pbn__enable_child_order_activate;
            private double? __pbn__fill_period_low;
            private double? __pbn__fill_period_high;

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);


            [ProtoMember(10)]
            [DefaultValue(typeof(bool), "true")]
            public bool enable_fills
            {
                get => __pbn__enable_fills ?? true;
                set => __pbn__enable_fills = value;
            }
            public bool ShouldSerializeenable_fills() => __pbn__enable_fills != null;
            public void Resetenable_fills() => __pbn__enable_fills = null;

            [ProtoMember(15)]
            [DefaultValue(typeof(bool), "true")]
            public bool enable_child_order_activate
            {
                get => __pbn__enable_child_order_activate ?? true;
                set => __pbn__enable_child_order_activate = value;
            }
            public bool ShouldSerializeenable_child_order_activate() => __pbn__enable_child_order_activate != null;
            public void Resetenable_child_order_activate() => __pbn__enable_child_order_activate = null;

            [ProtoMember(20)]
            [DefaultValue(typeof(double), "10")]
            public double fill_period_low
            {
                // fill_period_low and fill_period_high are independent fields. With neither set
                // they read as 10 and 50, and setting one leaves the other at its default.
                get => __pbn__fill_period_low ?? 10;
                set => __pbn__fill_period_low = value;
            }
            public bool ShouldSerializefill_period_low() => __pbn__fill_period_low != null;
            public void Resetfill_period_low() => __pbn__fill_period_low = null;

            [ProtoMember(30)]
            [DefaultValue(typeof(double), "50")]
            public double fill_period_high
            {
                get => __pbn__fill_period_high ?? 50;
                set => __pbn__fill_period_high = value;
            }
            public bool ShouldSerializefill_period_high() => __pbn__fill_period_high != null;
            public void Resetfill_period_high() => __pbn__fill_period_high = null;
        }

        /// <summary>
        /// No default object is created. An absent field 20 leaves cache_warming null rather than
        /// an instance with defaults, so a reader must check for null before reading its fields.
        /// </summary>
        [ProtoMember(20)]
        public CacheWarming cache_warming { get; set; }


        [ProtoMember(30)]
        [DefaultValue(typeof(uint), "500")]
        public uint quoter_order_throttle_period_ms
        {
            // The quoter and hedger throttle periods share a default of 500 but are separate
            // fields, 30 and 31, and can be set independently.
            get => __pbn__quoter_order_throttle_period_ms ?? 500u;
            set => __pbn__quoter_order_throttle_period_ms = value;
        }
        public bool ShouldSerializequoter_order_throttle_period_ms() => __pbn__quoter_order_throttle_period_ms != null;
        public void Resetquoter_order_throttle_period_ms() => __pbn__quoter_order_throttle_period_ms = null;

        [ProtoMember(31)]
        [DefaultValue(typeof(uint), "500")]
        public uint hedger_order_throttle_period_ms
        {
            get => __pbn__hedger_order_throttle_period_ms ?? 500u;
            set => __pbn__hedger_order_throttle_period_ms = value;
        }
        public bool ShouldSerializehedger_order_throttle_period_ms() => __pbn__hedger_order_throttle_period_ms != null;
        public void Resethedger_order_throttle_period_ms() => __pbn__hedger_order_throttle_period_ms = null;

        [ProtoMember(33)]
        [DefaultValue(typeof(uint), "5000")]
        public uint order_cancellation_timeout_ms
        {
            // Unset reads as 5000. order_termination_check_timeout below reads as 250 and has no
            // _ms suffix, so its unit is not stated here.
            get => __pbn__order_cancellation_timeout_ms ?? 5000u;
            set => __pbn__order_cancellation_timeout_ms = value;
        }
        public bool ShouldSerializeorder_cancellation_timeout_ms() => __pbn__order_cancellation_timeout_ms != null;
        public void Resetorder_cancellation_timeout_ms() => __pbn__order_cancellation_timeout_ms = null;

        [ProtoMember(34)]
        [DefaultValue(typeof(uint), "250")]
        public uint order_termination_check_timeout
        {
            get => __pbn__order_termination_check_timeout ?? 250u;
            set => __pbn__order_termination_check_timeout = value;
        }
        public bool ShouldSerializeorder_termination_check_timeout() => __pbn__order_termination_check_timeout != null;
        public void Resetorder_termination_check_timeout() => __pbn__order_termination_check_timeout = null;

        /// <summary>
        /// Declared last but numbered 32, between the throttle fields and the timeouts.
        /// Protobuf-net matches fields by number, so declaration order does not affect the wire
        /// format. The getter-only list starts empty, and deserialized strings are appended to it
        /// in order.
        /// </summary>
        [ProtoMember(32)]
        public List<string> throttle_reject_message { get; } = new List<string>();
    }

}
