/*
 * Protobuf request holding one option maturity identifier string as field 1.
 */
using ProtoBuf;

namespace market_data_2
{
    [global::ProtoBuf.ProtoContract()]
    public partial class AtTheMoneyStrikeRequest : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// IsRequired makes the serializer write this field even when it holds the default, rather
        /// than leaving it out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string option_maturity_id { get; set; }

    }

}
