using System;

namespace briribex.api.position
{
    /// <summary>
    /// A manual fill with its security, account and user; each of those may be unknown (null).
    /// </summary>
    public readonly struct ManualFillTuple : IEquatable<ManualFillTuple>
    {
        public ManualFillTuple(ManualFillImmutable man_fill, SecurityImmutable? security, AccountTuple? account, UserTuple? user)
        {
            this.man_fill = man_fill;
            this.security = security;
            this.account = account;
            this.user = user;
        }

        public readonly ManualFillImmutable man_fill;
        public readonly SecurityImmutable? security;
        public readonly AccountTuple? account;
        public readonly UserTuple? user;

        public bool Equals(ManualFillTuple other) =>
            man_fill.Equals(other.man_fill) && Nullable.Equals(security, other.security)
            && Nullable.Equals(account, other.account) && Nullable.Equals(user, other.user);

        public override bool Equals(object obj) => obj is ManualFillTuple other && Equals(other);

        public override int GetHashCode() => man_fill.GetHashCode();
    }
}
