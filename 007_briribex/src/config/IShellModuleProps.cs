/*
 * Protobuf-net message carrying a list of per-module entries, each pairing a name with a visible
 * flag. Both fields of an entry are optional: an unset name reads as an empty string and an unset
 * flag reads as true. Only set values are written.
 */
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace briribex.config
{
    [ProtoContract()]
    public class IShellModuleProps : IExtensible
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoContract()]
        public class ModuleProps : IExtensible
        {
            private IExtension __pbn__extensionData;
            private string __pbn__name;
            private bool? __pbn__visible;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            [ProtoMember(1)]
            [DefaultValue("")]
            public string name
            {
                // An empty name and a missing name read the same; only ShouldSerializename tells
                // them apart.
                get => __pbn__name ?? "";
                set => __pbn__name = value;
            }

            public bool ShouldSerializename() => __pbn__name != null;

            public void Resetname() => __pbn__name = null;

            [ProtoMember(2)]
            [DefaultValue(typeof(bool), "true")]
            public bool visible
            {
                // An entry with no visible field is treated as visible, so hiding a module needs
                // visible set explicitly to false.
                get => __pbn__visible ?? true;
                set => __pbn__visible = value;
            }
            public bool ShouldSerializevisible() => __pbn__visible != null;
            public void Resetvisible() => __pbn__visible = null;
        }
        
        [ProtoMember(1)]
        public List<ModuleProps> module { get; } = new List<IShellModuleProps.ModuleProps>();

    }
}
