/*
 * Defines the protobuf-net message that groups data for one numeric contract_id. It holds lists of
 * Quote, MarketValues and RFQ entries, optional nested DOM and state messages, and a few optional
 * scalars. Each list is created empty and exposed without a setter, so the deserializer appends
 * parsed items into the existing instance and callers never see a null list.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace market_data_2
{
    [ProtoContract()]
    public class RealTimeMarketData : IExtensible
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, so it is always written, including the value 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public uint contract_id { get; set; }

        /// <summary>
        /// No setter and an eager initializer: repeated tag-2 entries are added to this list during
        /// parsing. To replace the contents, clear the list and refill it.
        /// </summary>
        [ProtoMember(2)]
        public List<Quote> quotes { get; } = new List<Quote>();

        /// <summary>
        /// Tag 18 is optional and ZigZag-encoded. When it is unset, the getter returns 0.
        /// </summary>
        [ProtoMember(18, DataFormat = DataFormat.ZigZag)]
        public long quotes_trade_date
        {
            get => __pbn__quotes_trade_date.GetValueOrDefault();
            set => __pbn__quotes_trade_date = value;
        }
        public bool ShouldSerializequotes_trade_date() => __pbn__quotes_trade_date != null;
        public void Resetquotes_trade_date() => __pbn__quotes_trade_date = null;
        private long? __pbn__quotes_trade_date;

        /// <summary>
        /// The getter returns false both when the field is unset and when it is set to false. Use
        /// ShouldSerializeis_snapshot to tell the two apart.
        /// </summary>
        [ProtoMember(3)]
        public bool is_snapshot
        {
            get => __pbn__is_snapshot.GetValueOrDefault();
            set => __pbn__is_snapshot = value;
        }
        public bool ShouldSerializeis_snapshot() => __pbn__is_snapshot != null;
        public void Resetis_snapshot() => __pbn__is_snapshot = null;
        private bool? __pbn__is_snapshot;

        [ProtoMember(4)]
        public uint collapsing_level
        {
            get => __pbn__collapsing_level.GetValueOrDefault();
            set => __pbn__collapsing_level = value;
        }
        public bool ShouldSerializecollapsing_level() => __pbn__collapsing_level != null;
        public void Resetcollapsing_level() => __pbn__collapsing_level = null;
        private uint? __pbn__collapsing_level;

        /// <summary>
        /// Holds Quote entries under tag 7, separately from quotes. The two lists are populated
        /// independently during parsing.
        /// </summary>
        [ProtoMember(7)]
        public List<Quote> corrections { get; } = new List<Quote>();

        [ProtoMember(16)]
        public DetailedDOM detailed_dom { get; set; }

        [ProtoMember(17)]
        public MarketState market_state { get; set; }

        /// <summary>
        /// Optional double with the same presence tracking. An unset field reads as 0.0, so do not
        /// divide by it without checking ShouldSerializecorrect_price_scale.
        /// </summary>
        [ProtoMember(19)]
        public double correct_price_scale
        {
            get => __pbn__correct_price_scale.GetValueOrDefault();
            set => __pbn__correct_price_scale = value;
        }
        public bool ShouldSerializecorrect_price_scale() => __pbn__correct_price_scale != null;
        public void Resetcorrect_price_scale() => __pbn__correct_price_scale = null;
        private double? __pbn__correct_price_scale;

        /// <summary>
        /// Repeated tag-5 entries are each parsed into a new MarketValues instance and appended in
        /// wire order.
        /// </summary>
        [ProtoMember(5)]
        public List<MarketValues> market_values { get; } = new List<MarketValues>();

        [ProtoMember(6)]
        public List<RFQ> requests_for_quotation { get; } = new List<RFQ>();
    }
}
