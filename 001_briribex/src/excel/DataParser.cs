/*
 * Converts between .NET objects and the two-dimensional cell arrays that Excel works with.
 * analyze_fields flattens a type's members, down to three levels, into parallel lists whose
 * combined entries are dotted paths such as "Quote.Bid". gather_data matches row names in a grid
 * against those paths and builds one object per column, with read_data converting each cell.
 * scatter_data writes the same layout back, with write_data converting each value. Dates travel as
 * OLE Automation numbers, enums as names, and arrays as brace-wrapped comma lists that
 * unstringify_array parses back.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using briribex.api.core;
using briribex.excel.extensions;
using ExcelDna.Registration;
using System.Dynamic;
using Newtonsoft.Json;
using System.Reflection;
using System.Text.RegularExpressions;

namespace briribex.excel
{
  public static class DataParser
  {

    /// <summary>
    /// Gives the element type of an array type and sets the flag; other types come back unchanged.
    /// </summary>
    static Type analyze_type(Type type, out bool is_array)
    {
      Type elem_type = type;
      is_array = false;
      if (elem_type.IsArray)
      {
        is_array = true;
        elem_type = elem_type.GetElementType(); 
      }
      return elem_type;
    }

    // Determines whether a given type can be displayed directly by the interface. 
    public static bool supported_primitive(Type t)
    {
      bool _; 
      return supported_primitive(t, out _);
    }

    // Determines whether a given type can be displayed directly by the interface. 
    public static bool supported_primitive(Type t, out bool is_array)
    {
      // An array counts when its element type does: int[] and string[] are accepted, int[][] is
      // not.
      is_array = t.IsArray;
      if (is_array) t = t.GetElementType();
      return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(DateTime);
    }
     

    /// <summary>
    /// Case-insensitive checks against a few member names; any name containing a dot is skipped as
    /// well.
    /// </summary>
    public static bool excluded_member(this MemberInfo s)
    {
      return s.Name.ToLower() == "extensionobject" || s.Name.ToLower() == "proto" ||
        s.Name.ToLower() == "descriptor" || s.Name.Contains(".");
    }

    /// <summary>
    /// Fills seven parallel lists with one entry per leaf member of a supported type, and index i
    /// means the same leaf in every list. fields holds the leaf, superfields its parent and
    /// superduperfields its top-level member; for shallower leaves the outer lists repeat the
    /// nearest member. Example: Price (double) and Quote { Bid double } give combined ["Price",
    /// "Quote.Bid"], fields [Price, Bid], superfields [Price, Quote] and superduperfields [Price,
    /// Quote].
    /// </summary>
    static void analyze_fields(Type element_type, out List<MemberInfo> superduperfields, out List<MemberInfo> superfields, out List<MemberInfo> fields, out List<string> superdupernames, out List<string> supernames, out List<string> names, out List<string> combined)
    {
      var meths = element_type.get_fields_or_properties();
      superduperfields = new List<MemberInfo>();
      superfields = new List<MemberInfo>();
      fields = new List<MemberInfo>();
      superdupernames = new List<string>();
      supernames = new List<string>();
      names = new List<string>();
      combined = new List<string>();

      foreach (var m in meths)
      {
        if (excluded_member(m)) continue;
         
        var n = m.member_type();

        // Primitive, was likely base type from a proto type.
        if (supported_primitive(m.member_type()))
        {
          superduperfields.Add(m);
          superdupernames.Add(m.Name);
          superfields.Add(m);
          supernames.Add(m.Name);
          fields.Add(m);
          names.Add(m.Name);
          combined.Add(m.Name);
          continue;
        }

        // Two level nested type.
        var meths2 = n.get_fields_or_properties();
        foreach (var mm in meths2)
        {
          if (excluded_member(mm)) continue;
          var o = mm.member_type();
          if (supported_primitive(mm.member_type()))
          {
            superduperfields.Add(m);
            superdupernames.Add(m.Name);
            superfields.Add(m);
            supernames.Add(m.Name);
            fields.Add(mm);
            names.Add(mm.Name);
            combined.Add(m.Name + "." + mm.Name);
            continue;
          }

          // Three level nested types.
          var meths3 = o.get_fields_or_properties();
          foreach (var mmm in meths3)
          {
            if (excluded_member(mmm)) continue;

            if (supported_primitive(mmm.member_type()))
            {
              superduperfields.Add(m);
              superdupernames.Add(m.Name);
              superfields.Add(mm);
              supernames.Add(mm.Name);
              fields.Add(mmm);
              names.Add(mmm.Name);
              combined.Add(m.Name + "." + mm.Name + "." + mmm.Name);
            }
          }

        }
      }
    }

    public static object gather_data(Type type, object[,] data)
    {
      if (type == null) return null;

      bool is_array;
      var element_type = analyze_type(type, out is_array);

      var match_row_count = true;

      analyze_fields(element_type, out List<MemberInfo> superduperfields, out List<MemberInfo> superfields, out List<MemberInfo> fields, out List<string> superdupernames, out List<string> supernames, 
                      out List<string> names, out List<string> combined);

      // Column 0 holds the member paths, so each further column is one record. A 3×4 grid gives
      // three records with up to three members each; a single-column grid gives none.
      var num_record_columns = data.GetLength(1) - (match_row_count ? 1 : 0);

      Array ret = Array.CreateInstance(element_type, num_record_columns);

      for(int row = 0; row < ret.Length; row++)
      {
        object el = Activator.CreateInstance(element_type);

        // We need to setup the 'supers' on each new row we follow. 
        for (int i = 0; i < superduperfields.Count; i++)
        {
          // This is a three level nested item, let's setup the intermediate type:
          if (Regex.Matches(combined[i], @"\.").Count == 2)
          {
            // For a three-level path, the top member gets a fresh instance so that its middle
            // member can be set in the next loop.
            superduperfields[i].set_value(el, Activator.CreateInstance(superduperfields[i].member_type()));
          }
        }
         
        // Middle objects are created only after every top object exists, so no top creation
        // replaces a middle already set. Two-level paths hang the new object directly on the
        // element.
        for (int i = 0; i < superfields.Count; i++)
        {
          int dots = Regex.Matches(combined[i], @"\.").Count;
          if (dots == 2)
            superfields[i].set_value(superduperfields[i].get_value(el), Activator.CreateInstance(superfields[i].member_type()));
          else if (dots == 1)
            superfields[i].set_value(el, Activator.CreateInstance(superfields[i].member_type()));
        }

        for (int c = 0; c < data.GetLength(0); c++)
        {
          // Each "cell" gets a single element. 
          string cell_column_name = data[c, 0].ToString();
          // Rows whose name matches no path are skipped; a path listed twice only ever fills its
          // first occurrence.
          var matching_field_index = combined.IndexOf(cell_column_name);
          if (matching_field_index < 0 || matching_field_index >= combined.Count) continue;

          var field = fields[matching_field_index];
          // The +1 skips the name column, so record 0 reads column 1.
          object value = data[c, row + (match_row_count ? 1 : 0)];

          value = read_data(field.member_type(), value); 
            
          // Now need to set it
          int dot_count = Regex.Matches(combined[matching_field_index], @"\.").Count; 
          // A value is set only when its intermediate objects exist; otherwise the cell is
          // dropped.
          if (dot_count == 2)
          {
            var top_field_object = superduperfields[matching_field_index].get_value(el);
            if (top_field_object != null)
            {
              var middle_field_object = superfields[matching_field_index].get_value(top_field_object);
              if (middle_field_object != null)
              {
                field.set_value(middle_field_object, value);
              }
            }
          }
          else if (dot_count == 1)
          {
            var middle_object = superfields[matching_field_index].get_value(el); 
            if (middle_object != null)
            {
              field.set_value(middle_object, value); 
            }
          }
          else if (dot_count == 0)
          {
            field.set_value(el, value); 
          }

        }

        ret.SetValue(el, row);
      }

      // A non-array target gets the first record, or null when the grid has no record columns.
      if(is_array)
      {
        return ret;
      }

      if (ret.Length > 0)
      {
        return ret.GetValue(0);
      }

      return null; 
    }

    /// <summary>
    /// Converts one cell to the member's type. Arrays go through unstringify_array, and DateTime
    /// comes from an OLE Automation number whose fraction is the time of day. Enums use Enum.Parse
    /// on the cell text, and everything else uses Convert.ChangeType, which throws on text that
    /// does not parse.
    /// </summary>
    public static object read_data(Type field_type, object val)
    {
      if (typeof(Array).IsAssignableFrom(field_type))
      {
        val = unstringify_array(val, field_type);
      }
      else if (field_type == typeof(DateTime))
      {
        val = DateTime.FromOADate(Convert.ToDouble(val));
      }
      else if (field_type.IsEnum)
      {
        val = Enum.Parse(field_type, val.ToString());
      }
      else
      {
        val = Convert.ChangeType(val, field_type);
      } 

      return val;
    }
       

    /// <summary>
    /// Lays data out as gather_data reads it back: values go through write_data; a primitive, or a sequence of them,
    /// fills one column; other objects give a column of their flattened member names (see analyze_fields) and one
    /// column of values per object. Not vertical: the same transposed, names across the first row. Protobuf messages
    /// (API responses, a stream's table of rows) are laid out by their JSON fields, as the service functions show them.
    /// </summary>
    public static object[,] scatter_data(object data, bool verticalArray = true)
    {
      // A TableUpdate is reduced to its state values; the keys are dropped.
      if (data != null && data.GetType().IsGenericType && data.GetType().GetGenericTypeDefinition() == typeof(TableUpdate<,>))
        data = key_value_tuple((dynamic)data).Item2;
      // A string stays one item rather than a sequence of characters. Any other non-sequence, null
      // included, becomes a single item.
      var items = data is System.Collections.IEnumerable e && !(data is string) ? e.Cast<object>().ToArray() : new[] { data };
      if (data is IMessage || items.Length > 0 && items.All(x => x is IMessage))
      {
        // Protobuf content goes through the JSON formatter. Its table is transposed for the
        // vertical layout, the opposite of the branch below.
        var table = new rtd.JsonFormatter(data).format(true);
        return verticalArray ? table.transpose_keep_dimension() : table;
      }
      // When every item is null, the result is one column of nulls; when there are no items, it is
      // an empty 0×1 array.
      var type = items.FirstOrDefault(x => x != null)?.GetType();
      object[,] ret;
      if (type == null || supported_primitive(type))
      {
        ret = new object[items.Length, 1];
        for (int r = 0; r < items.Length; r++)
          write_data(out ret[r, 0], items[r]);
      }
      else
      {
        analyze_fields(type, out var superduperfields, out var superfields, out var fields, out _, out _, out _, out var combined);
        // One row per leaf path: column 0 holds its name and column r+1 holds item r.
        ret = new object[combined.Count, items.Length + 1];
        for (int c = 0; c < combined.Count; c++)
        {
          ret[c, 0] = combined[c];
          var dot_count = combined[c].Count(x => x == '.');
          for (int r = 0; r < items.Length; r++)
          {
            // Walks from the item to the leaf's owner. Dotted paths start at the top member, two
            // dots also step through the middle, and a null on the way leaves the cell null. For
            // "Quote.Bid" this reads item.Quote, then Bid on it.
            object value = dot_count > 0 ? superduperfields[c].get_value(items[r]) : items[r];
            if (dot_count == 2 && value != null) value = superfields[c].get_value(value);
            write_data(out ret[c, r + 1], value == null ? null : fields[c].get_value(value));
          }
        }
      }
      return verticalArray ? ret : ret.transpose_keep_dimension();
    }

    /// <summary>
    /// Called through dynamic in scatter_data, so the generic arguments are inferred from the
    /// runtime TableUpdate type.
    /// </summary>
    public static Tuple<object[], object[]> key_value_tuple<T,TKey>(briribex.api.core.TableUpdate<T,TKey> source) where TKey : IEquatable<TKey>
    {
      return Tuple.Create(source.state.Keys.Cast<object>().ToArray(), source.state.Values.Cast<object>().ToArray());
    }
      
    public static void write_data(out object ret, object dat)
    {
      // Values pass through unchanged unless they are DateTime (becomes an OLE Automation number),
      // Enum (becomes its name) or Array (becomes brace-wrapped text).
      ret = dat; 
      if (dat is DateTime)
      {
        ret = ((DateTime)dat).ToOADate();
        return;
      }


      if (dat is Enum)
      {
        ret = dat.ToString(); 
        return; 
      }

      if (dat is Array)
      {
        var array = (Array)dat;
        ret = stringify_array(array);
      }
    }

    public static string stringify_array(Array array)
    {
      string ret = "{ ";
      int valCount = 0;
      foreach (var item in array)
      {
        write_data(out var str, item);
        // Each item goes through write_data, and the comma is left off after the last one. So {1,
        // 2} becomes "{ 1,2 }" and an empty array becomes "{  }".
        ret += str.ToString() + (valCount++ == array.Length - 1 ? string.Empty : ",");
      }

      ret += " }";

      return ret;
    }

    public static Array unstringify_array(object val, Type field_type = null)
    {
      if (field_type == null)
      {
        field_type = typeof(string[]); 
      }

      // Splitting on commas and braces drops empty pieces but keeps spaces, so "{ a,b }" gives "
      // a" and "b ". Number parsing tolerates those spaces; string elements keep them.
      string[] values = val.ToString().Split(new[] { ',', '{', '}' }, StringSplitOptions.RemoveEmptyEntries);
      Type element_type = field_type.GetElementType();
      Array vals2 = Array.CreateInstance(element_type, values.Length);

      for (int r = 0; r < values.Length; ++r)
      {
        object _val = null;

        // A piece that fails with FormatException is stored from null instead of ending the
        // conversion; other exceptions still propagate.
        try
        {
          _val = read_data(element_type, values[r]);
        }
        catch (FormatException) { /* ignored */ }
         

        vals2.SetValue(_val, r);
      }
      return vals2;
    }
  }

}
