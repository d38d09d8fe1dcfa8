/*
 * Defines two protobuf-net messages: one with no members of its own, and a required name paired
 * with an optional value and a deleted flag. As in the other contracts, nullable backing fields
 * let ShouldSerialize leave unset optional fields off the wire while the getters return "" or
 * false.
 */
using ProtoBuf;
using System.ComponentModel;

namespace shared_1
{
    /// <summary>
    /// Has no members, so every field read for it ends up in the extension data.
    /// </summary>
    [global::ProtoBuf.ProtoContract]
    public class SmsToPhoneFromProfileNotif : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract]
    public class NamedValue : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field 1 is required and has no default or ShouldSerialize pair, so it is always written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string name { get; set; }

        private string __pbn__value;
        [global::ProtoBuf.ProtoMember(2)]
        [global::System.ComponentModel.DefaultValue("")]
        public string value
        {
            // A null backing field means unset; the getter then returns "" and the field is not
            // written.
            get { return __pbn__value ?? ""; }
            set { __pbn__value = value; }
        }
        public bool ShouldSerializevalue() => __pbn__value != null;
        public void Resetvalue() => __pbn__value = null;

        private bool? __pbn__deleted;
        [global::ProtoBuf.ProtoMember(3)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool deleted
        {
            // The getter returns false when unset; setting false explicitly still marks the field
            // for writing.
            get { return __pbn__deleted ?? false; }
            set { __pbn__deleted = value; }
        }
        public bool ShouldSerializedeleted() => __pbn__deleted != null;
        public void Resetdeleted() => __pbn__deleted = null;
    }
}
