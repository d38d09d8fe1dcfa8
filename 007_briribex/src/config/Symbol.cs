/*
 * Describes one symbol mapping as a protobuf-net message: required integer identifiers and scale
 * values, two required strings, and one optional strike price. Members marked IsRequired are
 * written even when they equal zero. strike_price is written only when set and otherwise reads as
 * int.MinValue.
 */
using ProtoBuf;
using global::System.ComponentModel;

namespace briribex.config
{
    [ProtoContract()]
    public class Symbol : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true)]
        public int contract_id { get; set; }
        
        [ProtoMember(2, IsRequired = true)]
        public int exchange_code { get; set; }

        [ProtoMember(3, IsRequired = true)]
        public int instrument_type { get; set; }

        [ProtoMember(4, IsRequired = true)]
        public string ihe_symbol { get; set; }

        private int? __pbn__strike_price;
        /// <summary>
        /// int.MinValue serves as the unset marker. An explicitly stored int.MinValue is still
        /// written and encodes as a ten-byte negative varint, so ShouldSerializestrike_price is the
        /// reliable presence test.
        /// </summary>
        [ProtoMember(5, IsRequired = false), DefaultValue(int.MinValue)]
        public int strike_price
        {
            get { return __pbn__strike_price ?? int.MinValue; }
            set { __pbn__strike_price = value; }
        }
        public bool ShouldSerializestrike_price() => __pbn__strike_price != null;
        public void Resetstrike_price() => __pbn__strike_price = null;

        [ProtoMember(6, IsRequired = true)]
        public int price_scale { get; set; }

        [ProtoMember(7, IsRequired = true)]
        public int drop_price_lsd { get; set; }

        [ProtoMember(8, IsRequired = true)]
        public string contract_name { get; set; }
    }
}
