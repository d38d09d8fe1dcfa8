/*
 * Pairs a security with its numeric display settings as an immutable protobuf-serializable value.
 * Equality compares both members with their == operators, and the == operator checks for null
 * before reaching the shared _equals helper.
 */
using pelvario.user.settings;
using ProtoBuf;
using System;

namespace pelvario.ui.utility
{
    [ProtoContract]
    class SecurityTickDisplayParameters : IEquatable<SecurityTickDisplayParameters>
    {
        [ProtoMember(1)]
        SecurityTuple _security;
        [ProtoMember(2)]
        NumericDisplayParameters _display_params;

        public static readonly SecurityTickDisplayParameters default_value = new SecurityTickDisplayParameters();

        /// <summary>
        /// Defaults to SecurityTuple.empty and a fresh NumericDisplayParameters with a NaN
        /// multiplier and commas off.
        /// </summary>
        public SecurityTickDisplayParameters(): this(SecurityTuple.empty)
        { }
        public SecurityTickDisplayParameters(SecurityTuple security)
            :this(security, new NumericDisplayParameters())
        { }
        public SecurityTickDisplayParameters(SecurityTuple security, NumericDisplayParameters display_params)
        {
            _security = security;
            _display_params = display_params;
        }

        public SecurityTuple security { get { return _security; } }
        public NumericDisplayParameters display_params { get { return _display_params; } }

        public bool Equals(SecurityTickDisplayParameters other)
        {
            return !ReferenceEquals(other, null) && _equals(this, other);
        }
        public override bool Equals(object obj)
        {
            // Routes through ==: an object of another type becomes null and compares unequal to
            // this.
            return obj as SecurityTickDisplayParameters == this;
        }
        public override int GetHashCode()
        {
            // Only security feeds the hash, so values differing only in display_params share a
            // bucket; equal values still hash alike as long as SecurityTuple's == agrees with its
            // hash.
            return security.GetHashCode();
        }

        static bool _equals(SecurityTickDisplayParameters x_not_null, SecurityTickDisplayParameters y_not_null)
        {
            // display_params is compared with NumericDisplayParameters ==, which handles null and
            // treats NaN multipliers as equal.
            return
                x_not_null._security == y_not_null._security &&
                x_not_null._display_params == y_not_null._display_params;
        }

        public static bool operator ==(SecurityTickDisplayParameters x, SecurityTickDisplayParameters y)
        {
            if (ReferenceEquals(x, null))
                return ReferenceEquals(y, null);
            else if (ReferenceEquals(y, null))
                return false;

            return _equals(x, y);
        }

        public static bool operator !=(SecurityTickDisplayParameters x, SecurityTickDisplayParameters y)
        {
            return !(x == y);
        }
    }
}
