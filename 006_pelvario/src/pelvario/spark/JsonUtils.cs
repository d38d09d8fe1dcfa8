/*
 * Reads typed values from a Newtonsoft JObject by property name, returning a default or null when
 * the object is null, the property is absent, or its token type differs from the expected one.
 * Every getter follows the same steps: a null-conditional lookup, a JTokenType check, then an
 * explicit cast. Strings are never converted, so the text "true" yields the fallback.
 */
using Newtonsoft.Json.Linq;
using System;

namespace pelvario.spark
{
    internal static class JsonUtils
    {
        public static string get_str(JObject j, string name, string def_value)
        {
            // A null object or a missing key both leave t null; a JSON null value gives a token of
            // type Null, which the type check rejects.
            var t = j?[name];
            if (t != null)
            {
                if (t.Type == Newtonsoft.Json.Linq.JTokenType.String)
                {
                    return (string)t;
                }
            }

            return def_value;
        }

        public static bool get_bool(JObject j, string name, bool def_value = false)
        {
            var t = j?[name];
            if (t != null)
            {
                if (t.Type == Newtonsoft.Json.Linq.JTokenType.Boolean)
                {
                    return (bool)t;
                }
            }

            return def_value;
        }

        public static uint get_uint(JObject j, string name, uint def_value = 0)
        {
            var t = j?[name];
            if (t != null)
            {
                if (t.Type == Newtonsoft.Json.Linq.JTokenType.Integer)
                {
                    // Negative or very large integers also pass the type check, so the cast alone
                    // decides their outcome.
                    return (uint)t;
                }
            }

            return def_value;
        }

        public static long get_long(JObject j, string name, long def_value = 0)
        {
            var t = j?[name];
            if (t != null)
            {
                // Float tokens such as 2.0 fail this check and return the default.
                if (t.Type == Newtonsoft.Json.Linq.JTokenType.Integer)
                {
                    return (long)t;
                }
            }

            return def_value;
        }

        public static long? get_long_or_null(JObject j, string name)
        {
            var t = j?[name];
            if (t != null)
            {
                if (t.Type == Newtonsoft.Json.Linq.JTokenType.Integer)
                {
                    return (long)t;
                }
            }

            // Null lets callers tell an absent value apart from zero.
            return null;
        }

        public static double? get_double_or_null(JObject j, string name)
        {
            var t = j?[name];
            if (t != null)
            {
                // Integer tokens are accepted too, so 3 comes back as 3.0.
                if (t.Type == Newtonsoft.Json.Linq.JTokenType.Integer || t.Type == Newtonsoft.Json.Linq.JTokenType.Float)
                {
                    return (double)t;
                }
            }

            return null;
        }

        public static bool? get_bool_or_null(JObject j, string name)
        {
            var t = j?[name];
            if (t != null)
            {
                if (t.Type == Newtonsoft.Json.Linq.JTokenType.Boolean)
                {
                    return (bool)t;
                }
            }

            return null;
        }
    }
}
