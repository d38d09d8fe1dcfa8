/*
 * Carries one optional signed strike as a protobuf message, tracking presence so an unset strike
 * is left off the wire while reading the property still yields 0.
 */
using ProtoBuf;

namespace market_data_2
{
    [global::ProtoBuf.ProtoContract()]
    public partial class AtTheMoneyStrikeReport : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// ZigZag keeps negative strikes short: -1 encodes as 1 and 1 as 2, so small values of
        /// either sign fit in one byte.
        /// </summary>
        private int? __pbn__strike;
        [global::ProtoBuf.ProtoMember(1, DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int strike
        {
            get => __pbn__strike ?? default;
            set => __pbn__strike = value;
        }
        public bool ShouldSerializestrike() => __pbn__strike != null;
        public void Resetstrike() => __pbn__strike = null;

    }

}
