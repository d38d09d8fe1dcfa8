using ProtoBuf;

namespace briribex.config.toggles
{
    // On/off switches of the shell, each its own config section (the key is the full type name).
    // An unset section reads as off.
    [ProtoContract] public class FixNestedScrolling { [ProtoMember(1)] public bool enabled { get; set; } }
    [ProtoContract] public class SOMTicksFix { [ProtoMember(1)] public bool enabled { get; set; } }
    [ProtoContract] public class EnsureOnScreenWithWorkAreaRect { [ProtoMember(1)] public bool enabled { get; set; } }
    [ProtoContract] public class SoundNotifications { [ProtoMember(1)] public bool enabled { get; set; } }
    [ProtoContract] public class ToastNotifications { [ProtoMember(1)] public bool enabled { get; set; } }
}
