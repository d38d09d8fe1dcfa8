/*
 * Defines the protobuf-net request for a volume profile: a required request id, optional
 * parameters, and an optional request type stored as a raw uint.
 */
using ProtoBuf;

namespace historical_2
{
    [global::ProtoBuf.ProtoContract()]
    public class VolumeProfileRequest : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"request_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint request_id { get; set; }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"volume_profile_parameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public VolumeProfileParameters volume_profile_parameters { get; set; }
        /// <summary>
        /// This holds a RequestType value as a uint. When unset it reads as 0, which is not one of
        /// the enum's members (1 and 3), so ShouldSerializerequest_type shows whether a type was
        /// given.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"request_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint request_type
        {
            get { return __pbn__request_type ?? default(uint); }
            set { __pbn__request_type = value; }
        }
        public bool ShouldSerializerequest_type() => __pbn__request_type != null;
        public void Resetrequest_type() => __pbn__request_type = null;
        private uint? __pbn__request_type;

        [global::ProtoBuf.ProtoContract()]
        public enum RequestType
        {
            REQUEST_TYPE_GET = 1,

            REQUEST_TYPE_DROP = 3,
        }

    }
}
