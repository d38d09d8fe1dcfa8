/*
 * Models a detailed depth-of-market update as three nested protobuf messages. DetailedDOM holds
 * status flags and a list of price levels. Each DetailedDOMAtPrice holds a scaled price, a side
 * and a list of orders, and each DetailedDOMOrder describes one order change by id, operation,
 * position and volume. Both lists are created empty with their object and have no setter, so
 * deserialization appends into them and callers add to them rather than replacing them.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace market_data_2
{
    [global::ProtoBuf.ProtoContract()]
    public partial class DetailedDOM : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// All three flags read false when unset; ShouldSerialize tells an explicit false from an
        /// omitted one.
        /// </summary>
        private bool? __pbn__is_detailed_dom_complete;
        [global::ProtoBuf.ProtoMember(1)]
        public bool is_detailed_dom_complete
        {
            get => __pbn__is_detailed_dom_complete ?? default;
            set => __pbn__is_detailed_dom_complete = value;
        }
        public bool ShouldSerializeis_detailed_dom_complete() => __pbn__is_detailed_dom_complete != null;
        public void Resetis_detailed_dom_complete() => __pbn__is_detailed_dom_complete = null;

        private bool? __pbn__is_stale;
        [global::ProtoBuf.ProtoMember(2)]
        public bool is_stale
        {
            get => __pbn__is_stale ?? default;
            set => __pbn__is_stale = value;
        }
        public bool ShouldSerializeis_stale() => __pbn__is_stale != null;
        public void Resetis_stale() => __pbn__is_stale = null;

        private bool? __pbn__is_snapshot;
        [global::ProtoBuf.ProtoMember(3)]
        public bool is_snapshot
        {
            get => __pbn__is_snapshot ?? default;
            set => __pbn__is_snapshot = value;
        }
        public bool ShouldSerializeis_snapshot() => __pbn__is_snapshot != null;
        public void Resetis_snapshot() => __pbn__is_snapshot = null;

        /// <summary>
        /// Repeated field 4: each level is written as its own field-4 entry in list order. An empty
        /// list writes nothing, so a reader gets an empty, non-null list either way.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        public List<DetailedDOMAtPrice> price_levels { get; } = new List<DetailedDOMAtPrice>();

    }


    [global::ProtoBuf.ProtoContract()]
    public partial class DetailedDOMAtPrice : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// ZigZag keeps negative scaled prices compact: -3 encodes as 5, and 3 encodes as 6.
        /// </summary>
        private long? __pbn__scaled_price;
        [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long scaled_price
        {
            get => __pbn__scaled_price ?? default;
            set => __pbn__scaled_price = value;
        }
        public bool ShouldSerializescaled_price() => __pbn__scaled_price != null;
        public void Resetscaled_price() => __pbn__scaled_price = null;

        /// <summary>
        /// Required and without presence tracking, so side is always written, even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public uint side { get; set; }

        private bool? __pbn__is_snapshot;
        [global::ProtoBuf.ProtoMember(3)]
        public bool is_snapshot
        {
            get => __pbn__is_snapshot ?? default;
            set => __pbn__is_snapshot = value;
        }
        public bool ShouldSerializeis_snapshot() => __pbn__is_snapshot != null;
        public void Resetis_snapshot() => __pbn__is_snapshot = null;

        /// <summary>
        /// Orders at this price level, kept in list order, with the same append-on-read behavior as
        /// price_levels.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        public List<DetailedDOMOrder> orders { get; } = new List<DetailedDOMOrder>();

    }


    [global::ProtoBuf.ProtoContract()]
    public partial class DetailedDOMOrder : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required identifier. It is the only string in the order and has no "" fallback, so an
        /// unset id stays null in memory.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string detailed_dom_order_id { get; set; }

        /// <summary>
        /// operation is a plain uint. OPERATION_INSERT is 0, so an operation left unset reads as an
        /// insert unless ShouldSerializeoperation is consulted.
        /// </summary>
        private uint? __pbn__operation;
        [global::ProtoBuf.ProtoMember(2)]
        public uint operation
        {
            get => __pbn__operation ?? default;
            set => __pbn__operation = value;
        }
        public bool ShouldSerializeoperation() => __pbn__operation != null;
        public void Resetoperation() => __pbn__operation = null;

        private uint? __pbn__order_index;
        [global::ProtoBuf.ProtoMember(3)]
        public uint order_index
        {
            get => __pbn__order_index ?? default;
            set => __pbn__order_index = value;
        }
        public bool ShouldSerializeorder_index() => __pbn__order_index != null;
        public void Resetorder_index() => __pbn__order_index = null;

        /// <summary>
        /// Obsolete field 5 is still read and written. The current volume travels in field 7 as a
        /// nested decimal; these are separate fields, and nothing here keeps them in sync.
        /// </summary>
        private ulong? __pbn__scaled_volume;
        [global::ProtoBuf.ProtoMember(5)]
        [global::System.ObsoleteAttribute()]
        public ulong scaled_volume
        {
            get => __pbn__scaled_volume ?? default;
            set => __pbn__scaled_volume = value;
        }
        public bool ShouldSerializescaled_volume() => __pbn__scaled_volume != null;
        public void Resetscaled_volume() => __pbn__scaled_volume = null;

        [global::ProtoBuf.ProtoMember(7)]
        public quarevia.Decimal volume { get; set; }

        private bool? __pbn__implied;
        [global::ProtoBuf.ProtoMember(8)]
        public bool implied
        {
            get => __pbn__implied ?? default;
            set => __pbn__implied = value;
        }
        public bool ShouldSerializeimplied() => __pbn__implied != null;
        public void Resetimplied() => __pbn__implied = null;

        /// <summary>
        /// contributor_id is ZigZag-encoded like scaled_price, so -1 goes out as 1.
        /// </summary>
        private int? __pbn__contributor_id;
        [global::ProtoBuf.ProtoMember(9, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int contributor_id
        {
            get => __pbn__contributor_id ?? default;
            set => __pbn__contributor_id = value;
        }
        public bool ShouldSerializecontributor_id() => __pbn__contributor_id != null;
        public void Resetcontributor_id() => __pbn__contributor_id = null;

        /// <summary>
        /// The enum is nested here but is not the type of the operation property, so converting
        /// from the uint needs a cast; a value above 4 has no member yet still round-trips.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public enum Operation
        {
            OPERATION_INSERT = 0,
            OPERATION_REMOVE = 1,
            OPERATION_MODIFY = 2,
            OPERATION_MOVE_FROM_PRICE = 3,
            OPERATION_MOVE_TO_PRICE = 4,
        }
    }
}
