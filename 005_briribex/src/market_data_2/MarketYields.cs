/*
 * Groups eleven optional double-precision yields into one protobuf message, each tied to a
 * different session price such as open, high, low, close, settlement or indicative open. Every
 * value sits in a nullable backing field, so the message records which yields were actually
 * provided. The public property hides this by returning 0 when a yield is unset, while the
 * matching ShouldSerialize method reports presence and the Reset method clears it. Unknown fields
 * met while reading are kept in the extension slot and written back on the next serialization.
 */
using ProtoBuf;
using System;

namespace market_data_2
{
    [global::ProtoBuf.ProtoContract()]
    public partial class MarketYields : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds fields whose numbers this contract does not declare, so a message read from a
        /// newer sender keeps them and writes them back unchanged; the slot is only created when
        /// createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// A yield of 0.0 and a missing yield read the same through the property. Callers that must
        /// tell them apart check ShouldSerializeyield_of_open_price; assigning 0.0 still marks the
        /// field present and puts it on the wire.
        /// </summary>
        private double? __pbn__yield_of_open_price;
        [global::ProtoBuf.ProtoMember(1)]
        public double yield_of_open_price
        {
            get => __pbn__yield_of_open_price ?? default;
            set => __pbn__yield_of_open_price = value;
        }
        public bool ShouldSerializeyield_of_open_price() => __pbn__yield_of_open_price != null;
        public void Resetyield_of_open_price() => __pbn__yield_of_open_price = null;

        private double? __pbn__yield_of_high_price;
        [global::ProtoBuf.ProtoMember(2)]
        public double yield_of_high_price
        {
            get => __pbn__yield_of_high_price ?? default;
            set => __pbn__yield_of_high_price = value;
        }
        public bool ShouldSerializeyield_of_high_price() => __pbn__yield_of_high_price != null;
        public void Resetyield_of_high_price() => __pbn__yield_of_high_price = null;

        private double? __pbn__yield_of_low_price;
        [global::ProtoBuf.ProtoMember(3)]
        public double yield_of_low_price
        {
            get => __pbn__yield_of_low_price ?? default;
            set => __pbn__yield_of_low_price = value;
        }
        public bool ShouldSerializeyield_of_low_price() => __pbn__yield_of_low_price != null;
        public void Resetyield_of_low_price() => __pbn__yield_of_low_price = null;

        /// <summary>
        /// Marked obsolete, so code referencing this property gets a build warning. The serializer
        /// still reads and writes field 4, so values from senders that fill it are not lost.
        /// </summary>
        private double? __pbn__yield_of_last_price;
        [global::ProtoBuf.ProtoMember(4)]
        [global::System.ObsoleteAttribute()]
        public double yield_of_last_price
        {
            get => __pbn__yield_of_last_price ?? default;
            set => __pbn__yield_of_last_price = value;
        }
        public bool ShouldSerializeyield_of_last_price() => __pbn__yield_of_last_price != null;
        public void Resetyield_of_last_price() => __pbn__yield_of_last_price = null;

        private double? __pbn__yield_of_close_price;
        /// <summary>
        /// Field numbers here are 9, 10 and 11 although the member sits between 4 and 5. The wire
        /// format keys values by number, so declaration order has no effect, and changing a number
        /// would break exchange with peers using the current one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9)]
        public double yield_of_close_price
        {
            get => __pbn__yield_of_close_price ?? default;
            set => __pbn__yield_of_close_price = value;
        }
        public bool ShouldSerializeyield_of_close_price() => __pbn__yield_of_close_price != null;
        public void Resetyield_of_close_price() => __pbn__yield_of_close_price = null;

        private double? __pbn__yield_of_last_price_no_settlement;
        [global::ProtoBuf.ProtoMember(10)]
        public double yield_of_last_price_no_settlement
        {
            get => __pbn__yield_of_last_price_no_settlement ?? default;
            set => __pbn__yield_of_last_price_no_settlement = value;
        }
        public bool ShouldSerializeyield_of_last_price_no_settlement() => __pbn__yield_of_last_price_no_settlement != null;
        public void Resetyield_of_last_price_no_settlement() => __pbn__yield_of_last_price_no_settlement = null;

        private double? __pbn__yield_of_exchange_close_price;
        [global::ProtoBuf.ProtoMember(11)]
        public double yield_of_exchange_close_price
        {
            get => __pbn__yield_of_exchange_close_price ?? default;
            set => __pbn__yield_of_exchange_close_price = value;
        }
        public bool ShouldSerializeyield_of_exchange_close_price() => __pbn__yield_of_exchange_close_price != null;
        public void Resetyield_of_exchange_close_price() => __pbn__yield_of_exchange_close_price = null;

        /// <summary>
        /// Field 5 resumes the lower numbering; the serializer writes fields in ascending number
        /// order, not in the order members appear here.
        /// </summary>
        private double? __pbn__yield_of_yesterday_settlement;
        [global::ProtoBuf.ProtoMember(5)]
        public double yield_of_yesterday_settlement
        {
            get => __pbn__yield_of_yesterday_settlement ?? default;
            set => __pbn__yield_of_yesterday_settlement = value;
        }
        public bool ShouldSerializeyield_of_yesterday_settlement() => __pbn__yield_of_yesterday_settlement != null;
        public void Resetyield_of_yesterday_settlement() => __pbn__yield_of_yesterday_settlement = null;

        /// <summary>
        /// Second obsolete member. The attribute affects only C# callers, and
        /// Resetyield_of_yesterday_last remains the way to drop this yield from outgoing messages.
        /// </summary>
        private double? __pbn__yield_of_yesterday_last;
        [global::ProtoBuf.ProtoMember(6)]
        [global::System.ObsoleteAttribute()]
        public double yield_of_yesterday_last
        {
            get => __pbn__yield_of_yesterday_last ?? default;
            set => __pbn__yield_of_yesterday_last = value;
        }
        public bool ShouldSerializeyield_of_yesterday_last() => __pbn__yield_of_yesterday_last != null;
        public void Resetyield_of_yesterday_last() => __pbn__yield_of_yesterday_last = null;

        private double? __pbn__yield_of_indicative_open;
        [global::ProtoBuf.ProtoMember(7)]
        public double yield_of_indicative_open
        {
            get => __pbn__yield_of_indicative_open ?? default;
            set => __pbn__yield_of_indicative_open = value;
        }
        public bool ShouldSerializeyield_of_indicative_open() => __pbn__yield_of_indicative_open != null;
        public void Resetyield_of_indicative_open() => __pbn__yield_of_indicative_open = null;

        /// <summary>
        /// Reset sets the backing field to null, which drops this yield from the next write;
        /// setting the property to 0 instead would still transmit an explicit zero.
        /// </summary>
        private double? __pbn__yield_of_settlement;
        [global::ProtoBuf.ProtoMember(8)]
        public double yield_of_settlement
        {
            get => __pbn__yield_of_settlement ?? default;
            set => __pbn__yield_of_settlement = value;
        }
        public bool ShouldSerializeyield_of_settlement() => __pbn__yield_of_settlement != null;
        public void Resetyield_of_settlement() => __pbn__yield_of_settlement = null;

    }

}
