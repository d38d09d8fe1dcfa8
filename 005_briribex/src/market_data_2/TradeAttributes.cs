/*
 * Defines a small protobuf-net message with two ZigZag-encoded ints, two strings and an optional
 * timestamp, each independently present or absent. Quote refers to it through its trade_attributes
 * member.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace market_data_2
{
    [ProtoContract()]
    public class TradeAttributes : IExtensible
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// ZigZag on an int keeps small negative values short, just as it does for the long fields.
        /// </summary>
        [ProtoMember(1, DataFormat = DataFormat.ZigZag)]
        public int buyer
        {
            get => __pbn__buyer.GetValueOrDefault();
            set => __pbn__buyer = value;
        }
        public bool ShouldSerializebuyer() => __pbn__buyer != null;
        public void Resetbuyer() => __pbn__buyer = null;
        private int? __pbn__buyer;

        [ProtoMember(2, DataFormat = DataFormat.ZigZag)]
        public int seller
        {
            get => __pbn__seller.GetValueOrDefault();
            set => __pbn__seller = value;
        }
        public bool ShouldSerializeseller() => __pbn__seller != null;
        public void Resetseller() => __pbn__seller = null;
        private int? __pbn__seller;

        [ProtoMember(3)]
        [DefaultValue("")]
        public string trade_type
        {
            // The getter turns an unset value into "", matching DefaultValue.
            // ShouldSerializetrade_type still checks the field for null, so an explicit "" is
            // written, while an unset or null value is not.
            get => __pbn__trade_type ?? "";
            set => __pbn__trade_type = value;
        }
        public bool ShouldSerializetrade_type() => __pbn__trade_type != null;
        public void Resettrade_type() => __pbn__trade_type = null;
        private string __pbn__trade_type;

        [ProtoMember(4)]
        [DefaultValue("")]
        public string match_id
        {
            get => __pbn__match_id ?? "";
            set => __pbn__match_id = value;
        }
        public bool ShouldSerializematch_id() => __pbn__match_id != null;
        public void Resetmatch_id() => __pbn__match_id = null;
        private string __pbn__match_id;

        /// <summary>
        /// Nullable DateTime, where null means absent. At CompatibilityLevel 300, protobuf-net
        /// encodes DateTime as the well-known google.protobuf.Timestamp message instead of its
        /// older legacy layout.
        /// </summary>
        [ProtoMember(5)]
        [CompatibilityLevel(CompatibilityLevel.Level300)]
        public DateTime? agreement_time_utc { get; set; }
    }
}
