/*
 * Describes a market's state as protobuf. MarketState wraps one TradingState, a list of
 * exchange-specific entries and a snapshot flag. TradingState holds an exchange state code and
 * flags for placing, cancelling and modifying orders and for matching. Each scalar keeps presence
 * through a nullable backing field, the nested TradingState is absent when null, and the list
 * starts empty and is appended to when read.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace market_data_2
{
    [global::ProtoBuf.ProtoContract()]
    public partial class MarketState : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Nested message. A null trading_state is not written, and a reader that receives none
        /// leaves it null, so callers test for null before reading the permission flags.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public TradingState trading_state { get; set; }

        [global::ProtoBuf.ProtoMember(2)]
        public List<ExchangeSpecificMarketState> exchange_specifics { get; } = new List<ExchangeSpecificMarketState>();

        /// <summary>
        /// Reads false when unset; ShouldSerializeis_snapshot tells whether the sender supplied it.
        /// </summary>
        private bool? __pbn__is_snapshot;
        [global::ProtoBuf.ProtoMember(3)]
        public bool is_snapshot
        {
            get => __pbn__is_snapshot ?? default;
            set => __pbn__is_snapshot = value;
        }
        public bool ShouldSerializeis_snapshot() => __pbn__is_snapshot != null;
        public void Resetis_snapshot() => __pbn__is_snapshot = null;

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class TradingState : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// exchange_state is a uint meant to hold an ExchangeState value. That enum starts at 1
        /// (PRE_OPEN), so an unset field reads 0, which names no state, and
        /// ShouldSerializeexchange_state tells the two apart.
        /// </summary>
        private uint? __pbn__exchange_state;
        [global::ProtoBuf.ProtoMember(1)]
        public uint exchange_state
        {
            get => __pbn__exchange_state ?? default;
            set => __pbn__exchange_state = value;
        }
        public bool ShouldSerializeexchange_state() => __pbn__exchange_state != null;
        public void Resetexchange_state() => __pbn__exchange_state = null;

        /// <summary>
        /// The three permission flags and matching_enabled all read false when absent. A message
        /// that omits them therefore looks like one that forbids order entry, and only the presence
        /// checks distinguish the two.
        /// </summary>
        private bool? __pbn__allow_place_order;
        [global::ProtoBuf.ProtoMember(2)]
        public bool allow_place_order
        {
            get => __pbn__allow_place_order ?? default;
            set => __pbn__allow_place_order = value;
        }
        public bool ShouldSerializeallow_place_order() => __pbn__allow_place_order != null;
        public void Resetallow_place_order() => __pbn__allow_place_order = null;

        private bool? __pbn__allow_cancel_order;
        [global::ProtoBuf.ProtoMember(3)]
        public bool allow_cancel_order
        {
            get => __pbn__allow_cancel_order ?? default;
            set => __pbn__allow_cancel_order = value;
        }
        public bool ShouldSerializeallow_cancel_order() => __pbn__allow_cancel_order != null;
        public void Resetallow_cancel_order() => __pbn__allow_cancel_order = null;

        private bool? __pbn__allow_modify_order;
        [global::ProtoBuf.ProtoMember(4)]
        public bool allow_modify_order
        {
            get => __pbn__allow_modify_order ?? default;
            set => __pbn__allow_modify_order = value;
        }
        public bool ShouldSerializeallow_modify_order() => __pbn__allow_modify_order != null;
        public void Resetallow_modify_order() => __pbn__allow_modify_order = null;

        private bool? __pbn__matching_enabled;
        [global::ProtoBuf.ProtoMember(5)]
        public bool matching_enabled
        {
            get => __pbn__matching_enabled ?? default;
            set => __pbn__matching_enabled = value;
        }
        public bool ShouldSerializematching_enabled() => __pbn__matching_enabled != null;
        public void Resetmatching_enabled() => __pbn__matching_enabled = null;

        /// <summary>
        /// Values run from 1 to 5 with no zero member, so casting an unset exchange_state gives
        /// (ExchangeState)0, which is outside the listed names.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public enum ExchangeState
        {
            EXCHANGE_STATE_PRE_OPEN = 1,
            EXCHANGE_STATE_OPEN = 2,
            EXCHANGE_STATE_CLOSED = 3,
            EXCHANGE_STATE_HALTED = 4,
            EXCHANGE_STATE_SUSPENDED = 5,
        }
    }
}
