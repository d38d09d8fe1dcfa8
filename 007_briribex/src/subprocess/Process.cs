/*
 * Describes one subprocess as a protobuf-net message: a required executable string (field 1), an
 * ordered argument list (field 2) and environment variables (field 3) stored as nested name/value
 * messages. Each class keeps an extension object so fields unknown to this contract are held
 * rather than lost.
 */
using System.Collections.Generic;

namespace briribex.subprocess
{
    [ProtoBuf.ProtoContract]
    public class Process : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public string exe { get; set; }

        /// <summary>
        /// Get-only and pre-created, so protobuf-net appends decoded items into this list instead
        /// of replacing it.
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        public List<string> args { get; } = new List<string>();

        [ProtoBuf.ProtoMember(3)]
        public List<Process.Variable> env { get; } = new List<Process.Variable>();

        [ProtoBuf.ProtoContract]
        public class Variable : ProtoBuf.IExtensible
        {
            private ProtoBuf.IExtension __pbn__extensionData;
            ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            [ProtoBuf.ProtoMember(1, IsRequired = true)]
            public string name { get; set; }

            [ProtoBuf.ProtoMember(2)]
            [System.ComponentModel.DefaultValue("")]
            public string value
            {
                // An unset value reads as "", matching the DefaultValue attribute.
                get { return __pbn__value ?? ""; }
                set { __pbn__value = value; }
            }
            /// <summary>
            /// protobuf-net checks this method, so field 2 is written only when explicitly set,
            /// even to "".
            /// </summary>
            public bool ShouldSerializevalue() => __pbn__value != null;
            public void Resetvalue() => __pbn__value = null;
            private string __pbn__value;
        }
    }
}
