/*
 * Protobuf-net message with one optional unsigned value, save_timer, that reads as 300 when unset.
 * Only an explicitly set value is written, so a stored 300 and a missing field read back the same
 * but serialize differently.
 */
using System.ComponentModel;
using ProtoBuf;

namespace briribex.config
{
    [ProtoContract()]
    public class ShellSettingsConfig : IExtensible
    {
        private IExtension __pbn__extensionData;
        private uint? __pbn__save_timer;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);


        [ProtoMember(1)]
        [DefaultValue(typeof(uint), "300")]
        public uint save_timer
        {
            get => __pbn__save_timer ?? 300u;
            set => __pbn__save_timer = value;
        }
        public bool ShouldSerializesave_timer() => __pbn__save_timer != null;
        public void Resetsave_timer() => __pbn__save_timer = null;
    }
}
