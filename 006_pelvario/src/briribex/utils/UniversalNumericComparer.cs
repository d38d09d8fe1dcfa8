/*
 * Wraps one int, uint, double or decimal so it can be compared against a boxed number of any of
 * those four types, converting itself to the other operand's type.
 */
using System;

namespace briribex.utils
{
    internal readonly struct UniversalNumericComparer : IComparable
    {
        private readonly int?    _int;
        private readonly uint?   _uint;
        private readonly double? _double;
        private readonly decimal? _decimal;
        public UniversalNumericComparer(int    i) { _int    = i; _uint = null; _double = null; _decimal = null; }
        public UniversalNumericComparer(double d) { _int = null; _uint = null; _double = d;    _decimal = null; }
        public UniversalNumericComparer(uint   u) { _int = null; _uint = u;    _double = null; _decimal = null; }
        public UniversalNumericComparer(decimal d) { _int = null; _uint = null; _double = null; _decimal = d; }

        public int CompareTo(object obj)
        {
            // Each call picks the CompareTo overload of obj's own type and converts this through
            // the implicit operators below, then negates because obj is on the left: this holding
            // 2.7 against int 3 gives 3.CompareTo(2) = 1, returned as -1.
            if(obj is int i) return -i.CompareTo(this);
            if(obj is uint u) return -u.CompareTo(this);
            if(obj is double d)  return -d.CompareTo(this);
            if(obj is decimal de) return -de.CompareTo(this);
            throw new ArgumentException("Obj is not of a supported numeric type (int, uint, double).", nameof(obj));
        }

        /// <summary>
        /// Each constructor sets exactly one field, so the chain returns that field converted; a
        /// default instance has none set and yields 0.
        /// </summary>
        public static implicit operator int(UniversalNumericComparer w) =>
            w._int ??
            (int?) w._double ??
            (int?) w._uint ??
            (int?) w._decimal ??
            0;

        public static implicit operator uint(UniversalNumericComparer w) =>
            w._uint ??
            (uint?) w._int ??
            (uint?) w._double ??
            (uint?) w._decimal ??
            0;

        public static implicit operator double(UniversalNumericComparer w) =>
            w._double ??
            (double) (w._int ??
            (double) (w._uint ??
            (double) (w._decimal ??
            0)));

        public static implicit operator decimal(UniversalNumericComparer w) =>
            (decimal?) w._double ??
            (decimal?) w._int ??
            (decimal?) w._uint ??
            w._decimal ??
            0;

        /// <summary>
        /// These let plain numbers be passed wherever this wrapper is expected.
        /// </summary>
        public static implicit operator  UniversalNumericComparer(int i)       => new UniversalNumericComparer(i);
        public static implicit operator UniversalNumericComparer(uint u)       => new UniversalNumericComparer(u);
        public static implicit operator UniversalNumericComparer(double d)     => new UniversalNumericComparer(d);
        public static implicit operator UniversalNumericComparer(decimal d)     => new UniversalNumericComparer(d);

    }
}
