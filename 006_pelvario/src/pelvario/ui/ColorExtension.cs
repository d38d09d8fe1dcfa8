/*
 * Turns color names into Color values for XAML. ColorTypeConverter and ColorExtension both search
 * DefinedColors.known_colors first and then known_btscolors, matching names without regard to
 * case. The converter throws when a name is not found, while ColorExtension falls back to black.
 * ColorRGBExtension builds a color from raw bytes, and ConcatExtension joins two generic sequences
 * of the same element type into a new List of that type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace pelvario.ui
{
    /// <summary>
    /// TypeConverter to convert thinks like "Red" or "#ff8822" into a Color.  Suitable for use
    /// with the XAML designer.
    /// </summary>
    public class ColorTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            return sourceType == typeof(string);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            return destinationType == typeof(string);
        }

        /// <summary>
        /// CanConvertFrom reports only string, but a Color passed in here is handed back unchanged.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            if (value is Color) return value;

            string str_col = value as string;
            if (str_col == null) throw new ArgumentException("value must be string");

            // The input is lowercased once here and each table name is lowercased during the
            // compare, so "RED" and "Red" find the same entry. The error message shows the
            // lowercased form.
            str_col = str_col.ToLower();

            // A table entry is a pair of name and color. Because known_colors is searched first, a
            // name that appears in both tables resolves to the known_colors color.
            var col_pair = DefinedColors.known_colors.Value.FirstOrDefault(p => p.Item1.ToLower() == str_col);
            if(col_pair == null)
                col_pair = DefinedColors.known_btscolors.Value.FirstOrDefault(p => p.Item1.ToLower() == str_col);
            if(col_pair == null)
                throw new ArgumentException(APIExtensions.fmt("'{0}' not found in known_colors or known_btscolors", str_col));

            return col_pair.Item2;            
        }

        /// <summary>
        /// Does the reverse lookup: it returns the name of the first entry whose color Equals the
        /// value, searching known_colors before known_btscolors. A value that is a color but has no
        /// table entry throws.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (!(value is Color) && !(value is BRIRIBEXColor))
                throw new ArgumentException(APIExtensions.fmt("ConvertTo value must be of type {0} or {1}", typeof(Color), typeof(BRIRIBEXColor)));

            object c = value;
            foreach(var col_kvp in DefinedColors.known_colors.Value)
            {
                if (c.Equals(col_kvp.Item2))
                    return col_kvp.Item1;
            }

            foreach (var col_kvp in DefinedColors.known_btscolors.Value)
            {
                if (c.Equals(col_kvp.Item2))
                    return col_kvp.Item1;
            }

            throw new ArgumentException("Color not found in known_colors or known_btscolors.");
        }

    }

    [MarkupExtensionReturnType(typeof(Color))]
    public class ColorExtension : MarkupExtension
    {
        public ColorExtension()
        {
        }

        public ColorExtension(string Name)
        {
            this.Name = Name;
        }

        #region Properties
        [ConstructorArgument("Name")]
        public string Name { get; set; }
        #endregion

        #region MarkupExtension Members

        /// <summary>
        /// Null or empty names and unknown names all give black here, unlike ColorTypeConverter,
        /// which throws for an unknown name.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (string.IsNullOrEmpty(Name))
                return Colors.Black;
            string l_name = Name.ToLower();
            foreach (var p in DefinedColors.known_colors.Value)
            {
                if (p.Item1.ToLower() == l_name)
                    return p.Item2;
            }

            foreach (var p in DefinedColors.known_btscolors.Value)
            {
                if (p.Item1.ToLower() == l_name)
                    return p.Item2;
            }
            return Colors.Black;
        }
        #endregion
    }

    [MarkupExtensionReturnType(typeof(Color))]
    internal class ColorRGBExtension : MarkupExtension
    {
        public ColorRGBExtension() { }

        public ColorRGBExtension(byte R, byte G, byte B)
        {
            this.R = R;
            this.G = G;
            this.B = B;
        }

        #region Properties
        [ConstructorArgument("R")]
        public byte R { get; set; }
        [ConstructorArgument("G")]
        public byte G { get; set; }
        [ConstructorArgument("B")]
        public byte B { get; set; }
        #endregion

        #region MarkupExtension Members

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Color.FromRgb makes a fully opaque color. The unset bytes default to 0, so an
            // extension with no arguments gives opaque black.
            return Color.FromRgb(R, G, B);
        }
        #endregion
    }
    
    [MarkupExtensionReturnType(typeof(System.Collections.IEnumerable))]
    public class ConcatExtension : MarkupExtension
    {
        public ConcatExtension()
        {
        }

        public ConcatExtension(System.Collections.IEnumerable ItemsA, System.Collections.IEnumerable ItemsB)
        {
            this.ItemsA = ItemsA;
            this.ItemsB = ItemsB;
        }

        #region Properties
        [ConstructorArgument("ItemsA")]
        public System.Collections.IEnumerable ItemsA { get; set; }
        [ConstructorArgument("ItemsB")]
        public System.Collections.IEnumerable ItemsB { get; set; }
        #endregion

        #region MarkupExtension
        /// <summary>
        /// Reflection picks the element type of the result. For example, a List&lt;string&gt; and a
        /// string[] both implement IEnumerable&lt;string&gt;, so the result is a new
        /// List&lt;string&gt; holding ItemsA's items followed by ItemsB's.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (ItemsA == null || ItemsB == null)
                throw new ArgumentException("IEnumerable X and Y must have non null values");

            
            // The first generic IEnumerable<> interface that GetInterfaces reports decides the
            // element type. Non-generic sequences are rejected below.
            var f_gen_type = ItemsA.GetType().GetInterfaces().FirstOrDefault(ti => ti.IsGenericType && ti.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            var s_gen_type = ItemsB.GetType().GetInterfaces().FirstOrDefault(ti => ti.IsGenericType && ti.GetGenericTypeDefinition() == typeof(IEnumerable<>));

            if (f_gen_type == null)
                throw new ArgumentException(APIExtensions.fmt("Type {0} does not implement a generic IEnumerable", ItemsA.GetType()));
            if (s_gen_type == null)
                throw new ArgumentException(APIExtensions.fmt("Type {0} does not implement a generic IEnumerable", ItemsB.GetType()));

            var f_gen_arg = f_gen_type.GetGenericArguments().First();
            var s_gen_arg = s_gen_type.GetGenericArguments().First();
            // The element types must be exactly equal, so IEnumerable<object> and
            // IEnumerable<string> are refused even though string converts to object.
            if (f_gen_arg != s_gen_arg)
                throw new ArgumentException(APIExtensions.fmt("{0} and {1} do not implement the same Generic IEnumerable", ItemsA, ItemsB));

            var list = Activator.CreateInstance(typeof(List<>).MakeGenericType(f_gen_arg)) as System.Collections.IList;
            foreach (var xi in ItemsA)
                list.Add(xi);
            foreach (var yi in ItemsB)
                list.Add(yi);

            return list;
        }
        #endregion
    }
}
