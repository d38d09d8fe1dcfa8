/*
 * Protobuf-net messages for thread groups. Threads holds an ordered list of ThreadGroupCfg
 * entries. Each entry gives a required name_rx string, an optional exclude flag that reads as
 * false when unset, and an array of core numbers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace briribex.config
{
    [ProtoContract()]
    public class ThreadGroupCfg : IExtensible
    {
        private IExtension __pbn__extensionData;
        private bool? __pbn__exclude;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        
        [ProtoMember(1, IsRequired = true)]
        public string name_rx { get; set; }

        [ProtoMember(2)]
        [DefaultValue(typeof(bool), "false")]
        public bool exclude
        {
            get => __pbn__exclude ?? default(bool);
            set => __pbn__exclude = value;
        }
        public bool ShouldSerializeexclude() => __pbn__exclude != null;
        public void Resetexclude() => __pbn__exclude = null;


        /// <summary>
        /// An array with no initializer, so it is null when no cores were set or read, unlike the
        /// list properties that start empty.
        /// </summary>
        [ProtoMember(3)]
        public uint[] core { get; set; }
    }

    [ProtoContract()]
    public class Threads : IExtensible
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1)]
        public List<ThreadGroupCfg> thread_group { get; } = new List<ThreadGroupCfg>();
    }
}
