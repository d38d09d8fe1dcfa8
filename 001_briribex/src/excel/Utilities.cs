/*
 * Excel worksheet helpers built on ExcelDna. They read, build and edit JSON text, including
 * protobuf messages and Timestamp or Duration values. They resolve type names to runtime types by
 * scanning the loaded assemblies, and they reshape arrays between jagged, one-dimensional and
 * two-dimensional forms so results fit worksheet ranges. Resolved types are cached in a static
 * dictionary shared across calls, and spark_json_create and the typed stringify and read functions
 * depend on that lookup. The stringify and read functions pass the conversion itself to DataParser
 * and only choose the type and the array orientation.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ExcelDna.Integration;
using ExcelDna.Integration.Rtd;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive;
using System.Text.RegularExpressions;
using Type = System.Type;
using Enum = System.Enum;

namespace briribex.excel
{
    public static class Utilities
    {
        #region json

        /// <summary>
        /// Shared protobuf JSON formatter with formatting of default values switched on, so fields
        /// still at zero or empty appear in the output instead of being dropped; spark_json_create
        /// relies on this to show every field of a fresh message.
        /// </summary>
        static readonly JsonFormatter _formatter = new JsonFormatter(new JsonFormatter.Settings(true));

        /// <summary>
        /// Walks up to three nested keys into a JSON object and returns the token's text. The keys
        /// work only as a prefix: key2 counts only when key1 is set, and key3 only when both are. A
        /// key missing at any level ends in a NullReferenceException.
        /// </summary>
        [ExcelFunction]
        public static object spark_json_lookup(string json, string key1, string key2 = null, string key3 = null)
        {
            JObject jo = JObject.Parse(json);

            // Default result is the raw input text, wrapped as a JValue by implicit conversion; it
            // is returned unchanged when key1 is empty.
            JToken token = json;
            if (!string.IsNullOrEmpty(key1) && !string.IsNullOrEmpty(key2) && !string.IsNullOrEmpty(key3))
            {
                token = jo[key1][key2][key3];
            }
            else if (!string.IsNullOrEmpty(key1) && !string.IsNullOrEmpty(key2))
            {
                token = jo[key1][key2];
            }
            else if (!string.IsNullOrEmpty(key1))
            {
                token = jo[key1];
            }
            return token.ToString();
        }

        /// <summary>
        /// Same key walk as spark_json_lookup, but inside element idx of a JSON array. An idx
        /// outside the array is caught and gives an empty string, and an empty key1 also gives an
        /// empty string rather than the whole element.
        /// </summary>
        [ExcelFunction]
        public static object spark_json_array_lookup(int idx, string json, string key1, string key2 = null, string key3 = null)
        {
            JArray jo = JArray.Parse(json);

            JToken token = "";
            try
            {
                JToken jt = jo[idx];
                if (!string.IsNullOrEmpty(key1) && !string.IsNullOrEmpty(key2) && !string.IsNullOrEmpty(key3))
                {
                    token = jt[key1][key2][key3];
                }
                else if (!string.IsNullOrEmpty(key1) && !string.IsNullOrEmpty(key2))
                {
                    token = jt[key1][key2];
                }
                else if (!string.IsNullOrEmpty(key1))
                {
                    token = jt[key1];
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                //continue
            }

            return token.ToString();
        }

        /// <summary>
        /// Builds a JSON template for a type named in the cell. The type is resolved through the
        /// cached assembly scan and instantiated with its parameterless constructor. Each property
        /// then gets a default-constructed instance of its own type where possible; failures in
        /// either step are swallowed by the empty catches, leaving null or the original value.
        /// </summary>
        [ExcelFunction]
        public static object spark_json_create(string type)
        {
            Type t = find_full_type_in_all_assemblies(type);
            object o = Activator.CreateInstance(t);

            foreach (var p in t.GetProperties())
            {
                object val = null;
                try
                {
                    val = Activator.CreateInstance(p.PropertyType);
                }
                catch { }
                try { p.SetValue(o, val); } catch { }
            }

            string s = "{}";
            // Protobuf messages go through the protobuf formatter so names and well-known types
            // follow protobuf JSON mapping; any other object is serialized by Newtonsoft with
            // indentation.
            if (o is IMessage msg)
            {
                s = _formatter.Format(msg);
            }

            else s = JsonConvert.SerializeObject(o, Formatting.Indented);

            return s;
        }

        /// <summary>
        /// Sets a top-level key to the value as a JSON string, never a number or object,
        /// overwriting any existing entry, and returns the indented document.
        /// </summary>
        [ExcelFunction]
        public static object spark_json_fill(string root, string key, string value)
        {
            JObject jo = JObject.Parse(root);
            jo[key] = value;
            return jo.ToString();
        }
        /// <summary>
        /// Two-level variant: key must already hold an object in root, because jo[key] is indexed
        /// again to set key2.
        /// </summary>
        [ExcelFunction]
        public static object spark_json_fill2(string root, string key, string key2, string value)
        {
            JObject jo = JObject.Parse(root);
            jo[key][key2] = value;
            return jo.ToString();
        }



        /// <summary>
        /// Converts an Excel date serial, or a span in days when is_duration is set, into the
        /// unquoted protobuf JSON text of a Timestamp or Duration. The argument must arrive as a
        /// double, or the cast throws.
        /// </summary>
        [ExcelFunction]
        public static object spark_date_to_json(object dt, bool is_duration = false)
        {
            string result = "{}";

            if (is_duration)
            {
                // Days to TimeSpan: 1.5 becomes 36 hours, which the protobuf formatter writes as
                // 129600s once the quotes are removed.
                var time = TimeSpan.FromDays((double)dt);

                Duration d = Duration.FromTimeSpan(time);
                result = JsonConvert.SerializeObject(d, Formatting.None);

                result = _formatter.Format(d);
                result = result.Replace("\"", ""); ;
            }

            else
            {
                // The OLE Automation date is marked UTC without shifting the clock value, because
                // Timestamp.FromDateTime rejects any kind other than Utc.
                DateTime date = DateTime.SpecifyKind(DateTime.FromOADate((double)dt), DateTimeKind.Utc);

                Timestamp t = Timestamp.FromDateTime(date);
                result = JsonConvert.SerializeObject(t, Formatting.None);

                result = _formatter.Format(t);
                result = result.Replace("\"", "");
            }

            return result;

        }

        #endregion


        /// <summary>
        /// Case-insensitive enum match that first tries the text as given and then with the VENUE_
        /// prefix, so cme is tried as CME and then as VENUE_CME. Returns false when neither
        /// matches; a null exch throws on ToUpper.
        /// </summary>
        public static bool parse_venue(string exch, out api.Venue ven)
        {
            bool result = Enum.TryParse(exch.ToUpper(), true, out ven);

            if (!result)
            {
                result = Enum.TryParse("VENUE_" + exch.ToUpper(), true, out ven);
            }

            return result;
        }

        /// <summary>
        /// Same two-step match for security types, with SECURITY_TYPE_ as the fallback prefix.
        /// </summary>
        public static bool parse_security_type(string sectype, out api.SecurityType st)
        {
            bool result = Enum.TryParse(sectype.ToUpper(), true, out st);

            if (!result)
            {
                result = Enum.TryParse("SECURITY_TYPE_" + sectype.ToUpper(), true, out st);
            }

            return result;
        }




        /// <summary>
        /// Resolved types keyed by the exact requested name; only names found by the plain-name
        /// scan are stored, and a cached name is returned whatever filter or regex later calls
        /// pass.
        /// </summary>
        static ConcurrentDictionary<string, Type> _types = new ConcurrentDictionary<string, Type>();
        /// <summary>
        /// Resolves a type name to a Type. A name with angle brackets such as
        /// Dictionary&lt;System.String,System.Int32&gt; becomes the base name with backtick arity,
        /// Dictionary`2, plus argument names; each is resolved recursively without the assignable
        /// filter and then closed with MakeGenericType. Any failure there leaves the result null. A
        /// plain name is scanned across the loaded assemblies, and the last match assignable to
        /// assignable_from wins.
        /// </summary>
        public static Type find_full_type_in_all_assemblies(string type, string assembly_regex = null, Type assignable_from = null)
        {
            if (assignable_from == null) assignable_from = typeof(object);
            if (type == null) return null;

            Type t = null;
            if (!_types.TryGetValue(type, out t))
            {
                var index = type.IndexOf("<");
                if (index > 0)
                {
                    try
                    {
                        // Takes the text after the first '<', removes every '>', and splits it on
                        // commas to get one name per type argument.
                        var generics = type.Substring(index + 1, type.Length - index - 1).Replace(">", string.Empty).Split(',');
                        Type generic_t = find_full_type_in_all_assemblies(type.Substring(0, index) + "`" + generics.Length.ToString(), assembly_regex);
                        Type[] generic_types = new Type[generics.Length];
                        for(int i = 0; i < generics.Length; i++)
                        {
                            generic_types[i] = find_full_type_in_all_assemblies(generics[i], assembly_regex);
                        }
                        t = generic_t.MakeGenericType(generic_types);
                    }
                    catch(Exception)
                    {
                        //continue
                    }
                }
                else
                {
                    var types = find_all_types_in_all_assemblies(type, assembly_regex);
                    foreach (var tt in types)
                    {
                        if (assignable_from.IsAssignableFrom(tt))
                        {
                            t = tt;
                            _types[type] = t;
                        }
                    }
                }
            }
            return t;
        }

        /// <summary>
        /// Asks each loaded assembly for the type by full name, case-insensitively and without
        /// throwing, optionally only in assemblies whose simple name matches assembly_regex. Every
        /// hit is returned, so the same name in several assemblies gives several entries.
        /// </summary>
        public static List<Type> find_all_types_in_all_assemblies(string type, string assembly_regex = null)
        {
            var largs = AppDomain.CurrentDomain.GetAssemblies();
            List<Type> lt = new List<Type>();

            foreach (var a in largs)
            {
                if (string.IsNullOrEmpty(assembly_regex) || Regex.Match(a.GetName().Name, assembly_regex).Success)
                {
                    Type t = a.GetType(type, false, true);
                    if (t != null)
                    {
                        lt.Add(t);
                    }
                }
            }

            return lt;
        }

        /// <summary>
        /// Full transpose of a rectangular array: a 2x3 input gives a 3x2 result with cols[j,i] =
        /// array[i,j].
        /// </summary>
        public static T[,] transpose_keep_dimension<T>(this T[,] array)
        {
            T[,] cols = new T[array.GetLength(1), array.GetLength(0)];
            for (int j = 0; j < array.GetLength(1); j++)
            {
                for (int i = 0; i < array.GetLength(0); i++)
                {
                    cols[j, i] = array[i, j];
                }
            }

            return cols;
        }

        /// <summary>
        /// Turns a single-row 2D array into a column by reading array[0,i] up to the total element
        /// count, so a 1xN input becomes Nx1.
        /// </summary>
        public static T[,] transpose<T>(T[,] array)
        {
            T[,] cols = new T[array.Length, 1];
            for (int i = 0; i < array.Length; i++)
            {
                cols[i, 0] = array[0, i];
            }
            return cols;
        }

        /// <summary>
        /// Copies a jagged array into a rectangular one row by row. The first row fixes the column
        /// count, any row of another length throws, and no rows gives a 0x0 array.
        /// </summary>
        public static T[,] make_2d_array<T>(T[][] arrays)
        {
            if (arrays.Length == 0) return new T[0, 0];

            var cols = arrays[0].Length;
            T[,] result = new T[arrays.Length, cols];
            for (var i = 0; i < arrays.Length; i++)
            {
                var array = arrays[i];
                if (array.Length != cols) throw new ArgumentException("All arrays must be the same length");
                for (var j = 0; j < cols; j++)
                {
                    result[i, j] = array[j];
                }
            }
            return result;
        }

        /// <summary>
        /// Enumerable form of the same copy; the sequence is enumerated three times, by Count, by
        /// First and by the copy loop.
        /// </summary>
        public static T[,] make_2d_array<T>(IEnumerable<T[]> arrays)
        {
            var rows = arrays.Count();
            if (rows == 0) return new T[0, 0];

            var cols = arrays.First().Length;
            T[,] result = new T[rows, cols];
            int k = 0;
            foreach (var array in arrays)
            {
                if (array.Length != cols) throw new ArgumentException("All arrays must be the same length");
                for (var j = 0; j < cols; j++)
                {
                    result[k, j] = array[j];
                }
                k++;
            }
            return result;
        }

        /// <summary>
        /// Inverse of make_2d_array: each row of the rectangular array becomes its own array in the
        /// list.
        /// </summary>
        public static List<T[]> twoD_array_to_list<T>(this T[,] result)
        {
            List<T[]> ret = new List<T[]>();
            for (int i = 0; i < result.GetLength(0); i++)
            {
                T[] arr = new T[result.GetLength(1)];
                for (int j = 0; j < arr.Length; j++)
                {
                    arr[j] = result[i, j];
                }

                ret.Add(arr);
            }

            return ret;
        }

        /// <summary>
        /// Turns a one-dimensional array into an Nx1 column, the shape that fills values down a
        /// worksheet column.
        /// </summary>
        public static T[,] transpose<T>(T[] array)
        {
            T[,] cols = new T[array.Length, 1];
            for (int i = 0; i < array.Length; i++)
            {
                cols[i, 0] = array[i];
            }
            return cols;
        }

        /// <summary>
        /// Untyped form for arrays whose element type is known only at runtime; GetValue(i)
        /// requires a one-dimensional array.
        /// </summary>
        public static object[,] transpose(Array array)
        {
            object[,] cols = new object[array.Length, 1];
            for (int i = 0; i < array.Length; i++)
            {
                cols[i, 0] = array.GetValue(i);
            }
            return cols;
        }

        public static T[,] make_column_vector<T>(this T[] row_array)
        {
            return transpose<T>(row_array);
        }


        /// <summary>
        /// Flattens a 2D range row by row: [[a,b],[c,d]] becomes [a,b,c,d].
        /// </summary>
        public static T[] make_row_vector<T>(T[,] col_array)
        {
            List<T> l = new List<T>();
            for (int i = 0; i < col_array.GetLength(0); i++)
            {
                for (int j = 0; j < col_array.GetLength(1); j++)
                {
                    l.Add(col_array[i, j]);
                }
            }

            return l.ToArray();
        }

        /// <summary>
        /// Builds a typed one-dimensional array with the same element count, placing cell (i,j) at
        /// i*xdim+j. Cells whose value is not of the requested type stay at the element type's
        /// default.
        /// </summary>
        public static Array make_row_vector(Type type, object[,] col_array)
        {
            Array ret = Array.CreateInstance(type, col_array.Length);

            var xdim = col_array.GetLength(1);
            for (int i = 0; i < col_array.GetLength(0); i++)
            {
                for (int j = 0; j < xdim; j++)
                {
                    var obj = col_array[i, j];
                    if (type.IsAssignableFrom(obj.GetType()))
                    {
                        ret.SetValue(obj, i * xdim + j);
                    }
                }
            }

            return ret;
        }


        /// <summary>
        /// Resolves typename, lets DataParser gather the range into that type and write it out, and
        /// returns the written object's text.
        /// </summary>
        public static string spark_stringify_array_typed(object[,] data, string typename)
        {
            var gdata = DataParser.gather_data(find_full_type_in_all_assemblies(typename), data);
            object obj;
            DataParser.write_data(out obj, gdata);
            return obj.ToString();
        }

        public static string spark_stringify_array(object[] array)
        {
            object obj;
            DataParser.write_data(out obj, array);
            return obj.ToString();
        }

        /// <summary>
        /// Reverse of spark_stringify_array_typed: DataParser reads the value as typename and
        /// scatters it back into a range.
        /// </summary>
        public static object[,] spark_read_stringified_array(object array, string typename)
        {
            var rdata = DataParser.read_data(find_full_type_in_all_assemblies(typename), array);
            return DataParser.scatter_data(rdata);
        }

        /// <summary>
        /// Reads the value as double[] and scatters it as one row, which the single-row transpose
        /// then turns into a column.
        /// </summary>
        public static object[,] spark_read_double_array(object array)
        {
            var rdata = DataParser.read_data(typeof(double[]), array);
            var sdata = DataParser.scatter_data(rdata, verticalArray: false);
            return transpose(sdata);
        }

        /// <summary>
        /// Same path as spark_read_double_array, for string[].
        /// </summary>
        public static object[,] spark_read_string_array(object array)
        {
            var rdata = DataParser.read_data(typeof(string[]), array);
            var sdata = DataParser.scatter_data(rdata, verticalArray: false);
            return transpose(sdata);
        }



        /// <summary>
        /// Stacks 2D arrays top to bottom. The result is as wide as the widest input, so narrower
        /// inputs leave their trailing cells at default(T): 2x3 and 1x2 inputs give a 3x3 result
        /// whose last row ends in one default cell.
        /// </summary>
        public static T[,] combine_arrays_vertically<T>(IEnumerable<T[,]> arrays)
        {
            int total_x = 0, total_y = 0;
            foreach (var arr in arrays)
            {
                if (arr.GetLength(1) > total_y) total_y = arr.GetLength(1);
                total_x += arr.GetLength(0);
            }

            T[,] ret = new T[total_x, total_y];

            int k = 0;
            foreach (var arr in arrays)
            {
                for (var i = 0; i < arr.GetLength(0); i++)
                {
                    for (var j = 0; j < arr.GetLength(1); j++)
                    {
                        ret[k, j] = (T)arr.GetValue(i, j);
                    }
                    k++;
                }

            }

            return ret;
        }


        /// <summary>
        /// Loaded assemblies keyed by the exact argument text, so repeating a name skips
        /// Assembly.Load.
        /// </summary>
        static Dictionary<string, Assembly> _assemblies = new Dictionary<string, Assembly>();
        public static string spark_load_assembly(string assembly_path)
        {
            Assembly a = null;
            if (!_assemblies.TryGetValue(assembly_path, out a))
            {
                // Assembly.Load treats the argument as an assembly name, not a file path, and
                // throws when the assembly cannot be found.
                a = Assembly.Load(assembly_path);
                _assemblies[assembly_path] = a;
            }

            // The success text ends with the local time of the call.
            return a != null ? "Assembly Loaded: " + assembly_path + " " + DateTime.Now.ToLongTimeString() : "ERROR: Couldn't load assembly " + assembly_path;
        }






        /// <summary>
        /// Flattens a cell value into strings: a 2D range row by row, a 1D array in order, and
        /// anything else as one ToString. A null tag or a null element throws.
        /// </summary>
        public static IList<string> get_tokens(object tag)
        {
            List<string> tokens = new List<string>();

            if (tag is Array arr)
            {
                if (arr.Rank > 1)
                {
                    for (int i = 0; i < arr.GetLength(0); i++)
                    {
                        for (int j = 0; j < arr.GetLength(1); j++)
                        {
                            tokens.Add(arr.GetValue(i, j).ToString());
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < arr.Length; i++)
                    {
                        tokens.Add(arr.GetValue(i).ToString());
                    }
                }
            }
            else
            {
                tokens.Add(tag.ToString());
            }

            return tokens;
        }

    }
}
