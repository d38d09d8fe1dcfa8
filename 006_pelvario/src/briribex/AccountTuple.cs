using System;

namespace briribex
{
    /// <summary>
    /// An account's id and name (the account counterpart of UserTuple); orders by name, then id.
    /// </summary>
    public readonly struct AccountTuple : IEquatable<AccountTuple>, IComparable<AccountTuple>, IComparable
    {
        public readonly uint id;
        public readonly string name;

        public AccountTuple(uint id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int CompareTo(AccountTuple other)
        {
            var c = string.Compare(name, other.name);
            return c != 0 ? c : id.CompareTo(other.id);
        }

        int IComparable.CompareTo(object obj) => obj is AccountTuple a ? CompareTo(a) : 1;

        public bool Equals(AccountTuple other) => id == other.id && name == other.name;
        public override bool Equals(object obj) => obj is AccountTuple a && Equals(a);
        public override int GetHashCode() => id.GetHashCode();
        public override string ToString() => name;
        public static bool operator ==(AccountTuple a, AccountTuple b) => a.Equals(b);
        public static bool operator !=(AccountTuple a, AccountTuple b) => !a.Equals(b);

        /// <summary>
        /// Key of an optional account: its id, 0 for none.
        /// </summary>
        public static readonly Func<AccountTuple?, uint> nullable_key_fn = a => a?.id ?? 0u;
    }
}
