/*
 * A user's id and name, with a permission level that becomes Admin when the name is "algo".
 * Equality and hashing rest on id and name only, and ordering sorts by name, then id.
 */
using System;

namespace briribex
{
    public readonly struct UserTuple : IEquatable<UserTuple>, IComparable<UserTuple>, IComparable
    {
        public enum Permissions { Regular = 0, Admin = 1 }

        public readonly UInt32 id;
        public readonly string name;
        public readonly Permissions permissions;

        private const string _admin_name = "algo";

        /// <summary>
        /// The built-in admin has id 0 and the "algo" name with Admin rights.
        /// </summary>
        public static UserTuple admin => new UserTuple(0, _admin_name, Permissions.Admin);

        /// <summary>
        /// Permissions come from the name alone: only an exact match with "algo" gives Admin.
        /// </summary>
        public UserTuple(UInt32 id, string name) : this(id, name,
            name == _admin_name ? Permissions.Admin : Permissions.Regular) { }

        public UserTuple(UInt32 id, string name, Permissions permissions)
        {
            this.id = id;
            this.name = name;
            this.permissions = permissions;
        }

        public int CompareTo(UserTuple other)
        {
            // String.Compare uses culture-sensitive ordering, and equal names fall back to the
            // numeric id order.
            var name_comparison = String.Compare(this.name, other.name);
            return (name_comparison != 0) ? name_comparison : id.CompareTo(other.id);
        }

        int IComparable.CompareTo(object obj)
        {
            // Any object that is not a UserTuple, null included, sorts before this one, because
            // the method returns 1.
            if (!(obj is UserTuple)) return 1;

            return CompareTo((UserTuple)obj);
        }

        public bool Equals(UserTuple other)
        {
            // Permissions are not compared, so two tuples with the same id and name are equal even
            // when their permissions differ.
            return other.id == this.id && other.name == this.name;
        }

        public override bool Equals(object obj)
        {
            if (obj is UserTuple)
            {
                var other = (UserTuple)obj;
                return Equals(other);
            }
            else return false;
        }

        public override int GetHashCode()
        {
            // Hashing only the id stays consistent with Equals, since equal tuples always share an
            // id.
            return this.id.GetHashCode();
        }

        public override string ToString()
        {
            return this.name;
        }

        public static bool operator ==(UserTuple a, UserTuple b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(UserTuple a, UserTuple b)
        {
            return !a.Equals(b);
        }

        /// <summary>
        /// Gives the id as the key, for collections keyed by user id.
        /// </summary>
        public static readonly Func<UserTuple, uint> key_fn =
            (UserTuple u) => u.id;
    }


    public static class UserTupleExtensions
    {
        /* True if user can access user ID's data.  This will be true if
         * user.id == user_id or if user has admin permissions. */
        public static bool can_access_user_data(this UserTuple user, UInt32 user_id)
        {
            return user.id == user_id || user.permissions == UserTuple.Permissions.Admin;
        }
    }
}
