using System;
using System.Collections.Generic;
using System.Linq;
using briribex;
using briribex.api;
using briribex.co2;

namespace pelvario.co2
{
    /// <summary>
    /// Turns exchange prices sent as an integer mantissa and a power-of-ten exponent into doubles,
    /// and reads prices and sizes from book messages by level.
    /// </summary>
    public static class NativePriceHelpers
    {
        /*
         * Depth of internal order book. 10 = 5 price levels per side (bid/ask).
         */
        public const uint COCONUT_MAX_DEPTH = 10;

        /* Coconut publishes only the first couple of order price levels with
         * prices.  Securities that have more levels of depth have implied sizes
         * after the direct volumes at prices.  These sizes are used when the
         * security has had opening prices set, indicating that the order book
         * has stabilized and the volume between levels 1-2 (0-indexed
         * best-bid/ask), and thereafter, may be assumed. */
        public const uint COCONUT_MAX_IMPLIED_DEPTH = 2;

        /// <summary>
        /// An exponent of 127 marks a missing price, and to_double returns NaN for it whatever the
        /// mantissa.
        /// </summary>
        internal const sbyte COCONUT_NAN_EXPONENT = 127;

        /* powers of ten. 0 is at center of the array. index i */
        static double[] s_powers10 = new double[] { 1E-20, 1E-19, 1E-18, 1E-17, 1E-16, 1E-15, 1E-14, 1E-13, 1E-12, 1E-11, 1E-10, 1E-9, 1E-8, 1E-7,
                                        1E-6, 1E-5, 1E-4, 1E-3, 1E-2, 1E-1,  1E0,  1E1,  1E2,  1E3,  1E4,  1E5,
                                        1E6,  1E7,  1E8,  1E9,  1E10, 1E11, 1E12, 1E13, 1E14, 1E15, 1E16, 1E17,
                                        1E18, 1E19, 1E20 };

        /* the array is not a normal 0-based thing, so here's the offset: */
        static int s_max_abs_pow10 = s_powers10.Length / 2;

        /// <summary>
        /// The table has 41 entries centred at offset 20, so only powers from -20 to 20 resolve.
        /// For example, pow10(-2) reads index 18 and gives 0.01, while pow10(21) gives NaN.
        /// </summary>
        public static double pow10(int power)
        {
            var index = s_max_abs_pow10 + power;

            // Powers outside -20..20 yield NaN rather than throwing, so an unusual exponent gives
            // a NaN price.
            if (index >= 0 && index < s_powers10.Length)
            {
                return s_powers10[index];
            }

            return double.NaN;
        }

        /*
         * sign-extend by extending the sign bit as far as nad including and
         * storing it in the sign bit msb. 
         * This function doesn't require that bits higher than 56 are zeroed.
         */
        internal static long decode(long m)
        {
            // Only the low 56 bits carry the value and bit 55 is its sign, giving a range of -2^55
            // to 2^55-1.
            m = m & 0x00FFFFFFFFFFFFFFL;

            if ((m & 0x0080000000000000L) != 0)
            {
                // This is two's-complement negation within 56 bits. For example,
                // 0x00FFFFFFFFFFFFFF decodes to -1 and 0x0080000000000000 decodes to -2^55.
                m = -1 * ((~m & 0x007FFFFFFFFFFFFFL) + 1);
            }

            return m;
        }

        /*
         * If exponent is COCONUT_NAN_EXPONENT then return double.NaN
         * Otherwise, return m * 10^x
         */
        public static double to_double(long mantissa, sbyte exponent)
        {
            if (exponent == COCONUT_NAN_EXPONENT)
            {
                return double.NaN;
            }
            else 
            {
                // For example, mantissa 12345 with exponent -2 gives 123.45, and an exponent
                // beyond ±20 gives NaN.
                return mantissa * pow10(exponent);
            }
        }

        /// <summary>
        /// Buy reads the bids, and every other Side value reads the asks.
        /// </summary>
        public static double side_at(this BookMessage book, Side side, int level)
        {
            return side == Side.Buy ? book.bid_at(level) : book.ask_at(level);
        }

        public static long sidesize_at(this BookMessage book, Side side, int level)
        {
            return side == Side.Buy ? book.bidsize_at(level) : book.asksize_at(level);
        }

        /*
         * Given a BookMessage book, return the double-price of the Nth bid
         */
        public static double bid_at(this BookMessage book, int level)
        {
            var p = book.Bids[level];
            return to_double(p.Mantissa, (sbyte)p.Exponent);
        }

        /*
         * Given a BookMessage book, return the double-price of the Nth ask
         */
        public static double ask_at(this BookMessage book, int level)
        {
            var p = book.Asks[level];
            return to_double(p.Mantissa, (sbyte)p.Exponent);
        }

        /*
         * Given a BookMessage book, return the size of the Nth bid
         */
        public static long bidsize_at(this BookMessage book, int level)
        {
            return book.Bids[level].Size;
        }

        /*
         * Given a BookMessage book, return the size of the Nth ask
         */
        public static long asksize_at(this BookMessage book, int level)
        {
            return book.Asks[level].Size;
        }

        public static double price(this PriceSizeMessage p)
        {
            return to_double(p.Mantissa, (sbyte)p.Exponent);
        }

        public static double price(this PriceSizeMessageImmutable p)
        {
            return to_double(p.Mantissa, (sbyte)p.Exponent);
        }

        public static double price(this TradeMessage p)
        {
            return to_double(p.Mantissa, (sbyte)p.Exponent);
        }

        /// <summary>
        /// Returns a new list with one price per level in book order. NaN levels are kept, so
        /// indexes line up with bidsize_at.
        /// </summary>
        public static IList<double> all_bids(this BookMessage book)
        {
            return book.Bids.Select(x => to_double(x.Mantissa, (sbyte)x.Exponent)).ToList();
        }

        public static IList<double> all_asks(this BookMessage book)
        {
            return book.Asks.Select(x => to_double(x.Mantissa, (sbyte)x.Exponent)).ToList();
        }
    }

    /// <summary>
    /// Holds a price with a total size split into direct and implied parts, where size is always
    /// direct plus implied.
    /// </summary>
    public struct NativePriceSize : IEquatable<NativePriceSize>
    {
        private readonly IntPrice _price;
        private readonly long _size;
        private readonly long _direct_size;

        static NativePriceSize()
        {
            // NO_MARKET is a NaN price with zero size.
            NO_MARKET = new NativePriceSize(IntPrice.NaN, 0);
            // Marshal.SizeOf must report 24 bytes. The two long fields take 16, so adding a field
            // or enlarging IntPrice fails this check, and Log.assert then ends the process.
            Log.assert(System.Runtime.InteropServices.Marshal.SizeOf<NativePriceSize>() == 24);
        }

        public NativePriceSize(IntPrice price, long size)
        {
            _price = price;
            // With no implied part, direct and total size are equal, so implied_size is 0.
            _size = size;
            _direct_size = size;
        }

        public NativePriceSize(long mantissa, sbyte exponent, long size)
        {
            _price = new IntPrice(mantissa, exponent);
            _size = size;
            _direct_size = size;
        }

        public NativePriceSize(IntPrice price, long direct_size, long implied_size)
        {
            _price = price;
            // For example, direct 5 and implied 3 store size 8, and implied_size later recomputes
            // 8 - 5 = 3.
            _size = direct_size + implied_size;
            _direct_size = direct_size;
        }

        public IntPrice int_price => _price;
        public long mantissa => _price.mantissa;
        public sbyte exponent => _price.exponent;
        public long size => _size;
        public long direct_size => _direct_size;
        public long implied_size => _size - _direct_size;
        public double price => _price.price();
        public bool is_nan => _price.is_nan;

        public static NativePriceSize NO_MARKET;

        public override string ToString()
        {
            return APIExtensions.fmt("{0} {1} ({2})", new object[] { price, size, implied_size });
        }

        public override bool Equals(object obj)
        {
            if (obj is NativePriceSize)
            {
                var other = (NativePriceSize)obj;
                return Equals(other);
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return briribex.utils.EqualityComparer.aggregate_hash(_price.GetHashCode(), size.GetHashCode(), _direct_size.GetHashCode());
        }

        public bool Equals(NativePriceSize other)
        {
            // Total and direct size are both compared, so equal totals with a different
            // direct/implied split are unequal. GetHashCode uses the same three fields.
            return size == other.size
                && _direct_size == other._direct_size
                && _price.Equals(other._price);
        }

        public static bool operator ==(NativePriceSize a, NativePriceSize b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(NativePriceSize a, NativePriceSize b)
        {
            return !a.Equals(b);
        }
    }

    /// <summary>
    /// A price as mantissa times a power of ten, packed into 8 bytes the native way: the low 56
    /// bits hold the signed mantissa, the high byte the exponent (127 means no price).
    /// </summary>
    public readonly struct IntPrice
    {
        private readonly long _packed;

        public IntPrice(long mantissa, sbyte exponent)
        {
            _packed = (mantissa & 0x00FFFFFFFFFFFFFFL) | ((long)(byte)exponent << 56);
        }

        public static readonly IntPrice NaN = new IntPrice(0, NativePriceHelpers.COCONUT_NAN_EXPONENT);

        public long mantissa => NativePriceHelpers.decode(_packed);
        public sbyte exponent => (sbyte)(_packed >> 56);
        public bool is_nan => exponent == NativePriceHelpers.COCONUT_NAN_EXPONENT;
        public double price() => NativePriceHelpers.to_double(mantissa, exponent);

        /// <summary>The value rounded to max_decimals places, with trailing zeros taken into the exponent.</summary>
        public static IntPrice from_double(double value, int max_decimals = 9)
        {
            if (double.IsNaN(value)) return NaN;
            long m = (long)Math.Round(value * NativePriceHelpers.pow10(max_decimals));
            int e = -max_decimals;
            while (e < 0 && m % 10 == 0) { m /= 10; ++e; }
            return new IntPrice(m, (sbyte)e);
        }

        public static bool operator <(IntPrice a, IntPrice b) => a.price() < b.price();
        public static bool operator >(IntPrice a, IntPrice b) => a.price() > b.price();

        public override string ToString() => price().ToString();
    }
}
