/*
 * Protobuf-net message of four optional settings: an enabled flag and login, password and url
 * strings. Each keeps a nullable backing field. An unset value reads as false or an empty string,
 * is not written, and can be cleared again with its Reset method.
 */
using System.ComponentModel;
using ProtoBuf;

namespace briribex.config
{
    [ProtoContract()]
    public class SpanMargin : IExtensible
    {
        private IExtension __pbn__extensionData;
        private bool? __pbn__enabled;
        private string __pbn__login;
        private string __pbn__password;
        private string __pbn__url;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field numbers here step by 10 (10, 20, 30, 40). The numbers, not the names, must stay
        /// fixed for stored data to load.
        /// </summary>
        [ProtoMember(10)]
        public bool enabled
        {
            get => __pbn__enabled ?? default(bool);
            set => __pbn__enabled = value;
        }
        public bool ShouldSerializeenabled() => __pbn__enabled != null;
        public void Resetenabled() => __pbn__enabled = null;



        [ProtoMember(20)]
        [DefaultValue("")]
        public string login
        {
            // An explicitly set empty string is still written, since ShouldSerializelogin checks
            // for null, not for emptiness.
            get => __pbn__login ?? "";
            set => __pbn__login = value;
        }
        public bool ShouldSerializelogin() => __pbn__login != null;
        public void Resetlogin() => __pbn__login = null;



        [ProtoMember(30)]
        [DefaultValue("")]
        public string password
        {
            get => __pbn__password ?? "";
            set => __pbn__password = value;
        }
        public bool ShouldSerializepassword() => __pbn__password != null;
        public void Resetpassword() => __pbn__password = null;



        [ProtoMember(40)]
        [DefaultValue("")]
        public string url
        {
            get => __pbn__url ?? "";
            set => __pbn__url = value;
        }
        public bool ShouldSerializeurl() => __pbn__url != null;
        public void Reseturl() => __pbn__url = null;

    }
}
