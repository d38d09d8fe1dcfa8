/*
 * Defines the shared position types: a position key made of a security id and an account id, a
 * value comparer for that key, long and short entries for start of day and for the day, and the
 * event payload that carries a changed position.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace spark_test.System.Tsys.PositionService
{
    public class PositionId
    {
        public uint security_id { get; set; }
        public uint account_id { get; set; }
    }

    /// <summary>
    /// Compares keys by value, so two separate PositionId instances with the same ids count as
    /// equal. Because of this they can serve as dictionary keys.
    /// </summary>
    public class PositionIdEqualityComparer : IEqualityComparer<PositionId>
    {
        public bool Equals(PositionId p1, PositionId p2)
        {
            if (ReferenceEquals(p1, p2))
                return true;
            if (p2 == null || p1 == null)
                return false;
            return p1.security_id == p2.security_id && p1.account_id == p2.account_id;
        }
        public int GetHashCode(PositionId position_id)
        {
            // XORs the two ids, then casts to int. For example security 5 and account 3 give 6,
            // the same as (6, 0). Such collisions are harmless, because Equals still compares both
            // fields.
            return (int) (position_id.security_id ^ position_id.account_id);
        }
    }

    public class TsysPositionEntry
    {
        public double long_pos { get; set; }
        public double long_avg_price { get; set; }
        public double short_pos { get; set; }
        public double short_avg_price { get; set; }
    }

    public class TsysPosition
    {
        public TsysPositionEntry sod { get; set; }
        public TsysPositionEntry day { get; set; }
    }


    public class PositionChangedEventArgs : EventArgs
    {
        public PositionId position_id { get; set; }
        public TsysPosition tsys_position { get; set; }
    }
}
