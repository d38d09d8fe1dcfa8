/*
 * Pairs a manual fill's key with its tuple as one immutable value. Equality needs both the key and
 * the tuple to match. Hashing uses only the key, so entries with the same key but different tuples
 * share a hash yet compare unequal. key_fn gives keyed table operations a reusable key selector.
 */
using System;
using briribex.api.position;

namespace briribex.shell.manual_fills
{
    internal struct ManualFillData : IEquatable<ManualFillData>
    {
        public static readonly Func<ManualFillData, ManualFillKey> key_fn = mfd => mfd.key;

        public readonly ManualFillKey key;

        public readonly ManualFillTuple value;

        public ManualFillData(ManualFillKey key, ManualFillTuple value)
        {
            this.key = key;
            this.value = value;
        }

        public bool Equals(ManualFillData other)
        {
            if (key == other.key)
            {
                return value.Equals(other.value);
            }
            else
            {
                return false;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj is ManualFillData o)
            {
                return Equals(o);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Hashing only the key stays consistent with Equals, because equal values always have
        /// equal keys.
        /// </summary>
        public override int GetHashCode()
        {
            return key.GetHashCode();
        }

        public static bool operator ==(ManualFillData a, ManualFillData b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(ManualFillData a, ManualFillData b)
        {
            return !a.Equals(b);
        }
    }
}
