/*
 * Maps the public fields of a record type to and from positional object arrays, name lists and
 * dictionaries by reflection. Field order is fixed once per T in _fields, so get_field_names and
 * both convert overloads agree on positions. Worksheet input is tolerated: blank cells are
 * skipped, and errors or "nan" text become NaN in floating-point fields.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ExcelDna.Integration;
using System.Linq;
using System.Reflection;
using ExcelDna.IntelliSense;

namespace briribex.excel
{
    public struct Reflector<T> where T : new()
    {
        /// <summary>
        /// Read once per closed type T; every array produced or consumed here follows this order.
        /// </summary>
        private static FieldInfo[] _fields = typeof(T).GetFields().ToArray();

        public static void load() { }

        public static string[] get_field_names()
        {
            var res = _fields.Select(x => x.Name);

            return res.ToArray();
        }

        public static T convert(object[] objects, in T orig)
        {
            // orig is boxed so that SetValue on a struct T changes this boxed copy and the changes
            // survive the cast back; the caller's orig is not modified.
            object r = orig;
            // check the passed in values
            for (int i = 0; i < _fields.Length && i < objects.Length; i++)
            {
                // Only the first min(field count, objects.Length) entries are read. Fields beyond
                // objects.Length and skipped cells keep orig's values. For example, with fields
                // (int a, double b) and input [ExcelEmpty, " 2.5 "], a keeps orig's value and b
                // becomes 2.5.
                if (objects[i] == null || objects[i] is ExcelEmpty) continue;

                if (objects[i] is ExcelError)
                {
                    // An error cell becomes NaN only for double or float fields; fields of other
                    // types keep orig's value.
                    if (_fields[i].FieldType == typeof(double))
                        _fields[i].SetValue(r, double.NaN);
                    else if (_fields[i].FieldType == typeof(float))
                        _fields[i].SetValue(r, float.NaN);

                    continue;
                }

                // if string, please convert and make sure (i.e. there is no N/A)
                if (objects[i] is string s)
                {
                    var check = s?.Trim();
                    if(string.IsNullOrEmpty(check))
                        continue;

                    // Text that is exactly "nan", in any case, is read as NaN for floating fields
                    // and is skipped for other types.
                    if (string.Equals(check, "nan", StringComparison.OrdinalIgnoreCase))
                    {
                        if (_fields[i].FieldType == typeof(double))
                            _fields[i].SetValue(r, double.NaN);
                        else if (_fields[i].FieldType == typeof(float))
                            _fields[i].SetValue(r, float.NaN);

                        continue;
                    }

                    // ChangeType throws when the trimmed text cannot be converted, for example
                    // letters into an int field.
                    _fields[i].SetValue(r, Convert.ChangeType(check, _fields[i].FieldType));
                    continue;
                }

                // Non-string values, such as the doubles Excel supplies, are converted to the
                // field's type, so 3.0 can fill an int field.
                _fields[i].SetValue(r, Convert.ChangeType(objects[i], _fields[i].FieldType));
            }
            return (T)r;
        }

        public static object[] convert(T rec)
        {
            var result = new object[_fields.Length];
            for (int i = 0; i < _fields.Length; i++)
                result[i] = _fields[i].GetValue(rec);
            
            return result;
        }

        public static double[] convert_doubles(T rec)
        {
            return
                convert(rec)
                    .Select(Convert.ToDouble)
                    .ToArray();
        }

        public static Dictionary<string, object> to_dictionary(T rec)
        {
            var result = new Dictionary<string, object>();
            foreach (var fld in _fields)
            {
                result[fld.Name] = fld.GetValue(rec);
            }

            return result;
        }

        public static T from_dictionary(Dictionary<string, object> dict, in T orig)
        {
            // Uses the same boxing as convert. Keys must match field names exactly; keys with no
            // matching field are ignored, and null values leave orig's value in place.
            object r = orig;
            var t = typeof(T);
            foreach (var kvp in dict)
            {
                if (kvp.Value == null)
                    continue;

                var fld = t.GetField(kvp.Key);
                if (fld != null)
                    fld.SetValue(r, Convert.ChangeType(kvp.Value, fld.FieldType));
            }
            return (T)r;
        }
    }
}
