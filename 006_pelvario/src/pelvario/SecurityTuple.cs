using System;
using ProtoBuf;

namespace pelvario
{
    /// <summary>
    /// A security as stored in user settings: its key and the name it was shown with.
    /// </summary>
    [ProtoContract]
    internal struct SecurityTuple : IEquatable<SecurityTuple>
    {
        public static readonly SecurityTuple empty = new SecurityTuple(0, string.Empty);

        [ProtoMember(1)] public readonly uint key;
        [ProtoMember(2)] public readonly string name;

        public SecurityTuple(uint key, string name)
        {
            this.key = key;
            this.name = name;
        }

        public bool Equals(SecurityTuple other) => key == other.key && (name ?? "") == (other.name ?? "");
        public override bool Equals(object obj) => obj is SecurityTuple other && Equals(other);
        public override int GetHashCode() => key.GetHashCode();
        public static bool operator ==(SecurityTuple a, SecurityTuple b) => a.Equals(b);
        public static bool operator !=(SecurityTuple a, SecurityTuple b) => !a.Equals(b);
    }
}
