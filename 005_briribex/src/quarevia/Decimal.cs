/*
 * Defines a protobuf-net message holding a significand and an exponent, both written as ZigZag
 * signed varints. Each backing field is nullable, so an unset field can be told apart from one set
 * to zero: the getters return 0 either way, ShouldSerialize returns false only while unset, which
 * leaves the field off the wire, and Reset makes it unset again.
 */
using System.ComponentModel;

namespace quarevia
{
    [global::ProtoBuf.ProtoContract]
    public class Decimal : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds fields that have no member here, so they survive a read and write.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        private long? __pbn__significand;
        [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long significand
        {
            get { return __pbn__significand ?? default(long); }
            set { __pbn__significand = value; }
        }
        public bool ShouldSerializesignificand() => __pbn__significand != null;
        public void Resetsignificand() => __pbn__significand = null;

        private int? __pbn__exponent;
        [global::ProtoBuf.ProtoMember(2, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exponent
        {
            get { return __pbn__exponent ?? default(int); }
            set { __pbn__exponent = value; }
        }
        public bool ShouldSerializeexponent() => __pbn__exponent != null;
        public void Resetexponent() => __pbn__exponent = null;

    }
}
