/*
 * Writes a sequence of objects as comma-separated text through reflection: first a header of
 * property names, then one line per item holding each property's value. The column set and order
 * come from an OrderedDictionary of name to PropertyInfo. create_ordering_maintainer builds that
 * dictionary from a chosen list of names; when none is passed, every public property of T is used
 * in reflection order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;

namespace briribex.utils.csv
{
    public static class CsvHelper
    {
        public static string ToCsv<T>(this IEnumerable<T> items, OrderedDictionary properties = null) where T : class
        {
            string s = "";
            string delimiter = ",";
            if (properties == null)
            {
                properties = new OrderedDictionary();
                foreach (System.Reflection.PropertyInfo propertyInfo in typeof(T).GetProperties())
                    properties.Add(propertyInfo.Name, propertyInfo);
            }
            using (StringWriter w = new StringWriter())
            {
                // Only PropertyInfo values are used, so entries of any other type are not turned
                // into columns.
                var properties_in_order = properties.Values.OfType<PropertyInfo>();

                // Aggregate is called without a seed, so an empty property set throws
                // InvalidOperationException.
                string header_line = properties_in_order.Select(n => n.Name).Aggregate((first, second) => first + delimiter + second);
                w.WriteLine(header_line);

                foreach (var item in items)
                {
                    // Null values become the text null and all others use ToString, in the same
                    // column order as the header.
                    string line = properties_in_order.Select(x => x.GetValue(item, null)).Select(x => x == null ? "null" : x.ToString()).Aggregate((first, second) => first + delimiter + second);
                    w.WriteLine(line);
                }
                s = w.ToString();
            }
            return s;
        }

        public static OrderedDictionary create_ordering_maintainer(Type t, params string[] property_names_in_order)
        {
            OrderedDictionary maintainer = new OrderedDictionary();
            var pis = t.GetProperties();
            foreach (string name in property_names_in_order)
            {
                // Names that match no property are skipped, and a repeated name keeps its first
                // position. Example: names b, a, b, zz on a type with properties a and b yield the
                // columns b then a.
                var target_pis = pis.Where(pi => pi.Name == name);
                if (target_pis.Any())
                {
                    var target_pi = target_pis.First();
                    if (!maintainer.Contains(name))
                        maintainer.Add(name, target_pi);
                }
            }
            return maintainer;
        }
    }
}
