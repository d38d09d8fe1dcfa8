/*
 * Pairs a security with an MDConsumerHandle and gives the pair value equality based only on the
 * security, so two pairs with different handles compare equal and hash alike.
 */
using System;
using briribex.api;
using pelvario.co2;

namespace pelvario {
    public readonly struct SecurityMD : IEquatable<SecurityMD> {
        /// <summary>
        /// Key selector returning the security's Id, the same value GetHashCode uses.
        /// </summary>
        public readonly static Func<SecurityMD, uint> key_fn = (smd) => smd.security.Id;
        

        public SecurityImmutable security { get; }
        public MDConsumerHandle md { get; }

        public SecurityMD(SecurityImmutable security, MDConsumerHandle md)
        {
            this.security = security;
            this.md = md;
        }

        public override string ToString()
        {
            return security.ToString();
        }

        public override int GetHashCode()
        {
            
            return (int)security.Id;
        }

        public override bool Equals(object obj)
        {
            return obj is SecurityMD c && Equals(c);
        }

        public bool Equals(SecurityMD other)
        {
            // md is ignored here, so pairs that differ only in handle are equal.
            return other.security.Equals(this.security);
        }

        public static bool operator ==(SecurityMD left, SecurityMD right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(SecurityMD left, SecurityMD right)
        {
            return !(left == right);
        }
    }
}
