/*
 * Converts a string to an enum value leniently: an exact case-insensitive parse first, then a
 * substring match, then the caller's default.
 */
using System;
using System.Linq;

namespace briribex.excel.extensions
{
    public static class EnumParser
    {
        public static T ToEnum<T>(
                this string val, T default_val = default(T))
                where T : struct, IConvertible, IComparable
        {
            val = val ?? String.Empty;

            if (!Enum.TryParse(val, true, out T result))
            {
                var fields = Enum.GetNames(typeof(T));
                // The fallback takes the first declared name that contains the input, ignoring
                // case, so an empty or null input picks the first name.
                var test = fields.FirstOrDefault(x => x.ToLower().Contains(val.ToLower()));
                if (test != null)
                    Enum.TryParse(test, true, out result);

                if (result.CompareTo(default(T)) == 0 && default_val.CompareTo(default(T)) != 0)
                    result = default_val;
            }

            return result;
        }
    }
}
