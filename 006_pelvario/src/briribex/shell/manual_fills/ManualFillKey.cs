/*
 * Identifies a manual fill either by a persisted int record id or by an unpersisted long
 * placeholder. Each constructor sets exactly one of the two, while a default-constructed key has
 * neither. Ordering places the empty key first, then persisted keys by id, then unpersisted keys
 * by placeholder. Equality and hashing look at both fields, so persisted 5 and unpersisted 5 are
 * different keys even though both hash to 5.
 */
using System;

namespace briribex.shell.manual_fills
{
    internal struct ManualFillKey : IEquatable<ManualFillKey>, IComparable<ManualFillKey>
    {
        public readonly int? persisted;
        public readonly long? unpersisted;

        public ManualFillKey(int persisted)
        {
            this.persisted = persisted;
            unpersisted = null;
        }

        public ManualFillKey(long unpersisted)
        {
            this.unpersisted = unpersisted;
            persisted = null;
        }

        /// <summary>
        /// Case table: persisted against persisted or unpersisted against unpersisted compares the
        /// numbers. Persisted against unpersisted gives -1. Any non-empty key against the empty key
        /// gives 1, and two empty keys give 0.
        /// </summary>
        public int CompareTo(ManualFillKey other)
        {
            if (persisted is int p)
            {
                if (other.persisted is int op)
                {
                    return p.CompareTo(op);
                }
                else if (other.unpersisted is long ou)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else if (unpersisted is long u)
            {
                if (other.persisted is int op)
                {
                    return 1;
                }
                else if (other.unpersisted is long ou)
                {
                    return u.CompareTo(ou);
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                // The empty key sorts before every non-empty key, which mirrors the 1 returned in
                // the branches above.
                if (other.persisted != null || other.unpersisted != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Shows the persisted id if there is one, otherwise the placeholder, and "(N/A)" for the
        /// default key. For example, new ManualFillKey(42) prints "42".
        /// </summary>
        public override string ToString()
        {
            if (persisted == null)
            {
                if (unpersisted == null)
                {
                    return "(N/A)";
                }
                else
                {
                    return unpersisted.Value.ToString();
                }
            }
            else
            {
                return persisted.Value.ToString();
            }
        }

        public bool Equals(ManualFillKey other)
        {
            return persisted == other.persisted && unpersisted == other.unpersisted;
        }

        public override bool Equals(object obj)
        {
            if (obj is ManualFillKey o)
            {
                return Equals(o);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The empty key hashes to 0, the same as persisted id 0. The two stay distinct through
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            if (persisted is int p)
            {
                return p;
            }
            else if (unpersisted is long u)
            {
                return u.GetHashCode();
            }
            else
            {
                return 0;
            }
        }

        public static bool operator ==(ManualFillKey a, ManualFillKey b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(ManualFillKey a, ManualFillKey b)
        {
            return !a.Equals(b);
        }
    }
}
