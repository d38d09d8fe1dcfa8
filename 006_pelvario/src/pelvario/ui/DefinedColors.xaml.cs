/*
 * Builds, once per process, a name-sorted list of every public static Color on the WPF Colors
 * class, with the PascalCase names split into words, and publishes it in each DefinedColors
 * dictionary under the key "AllDefinedColors". known_colors reflects Colors, all_defined_colors
 * wraps its entries as ColorItem objects, and known_btscolors separately reflects BRIRIBEXColors
 * and its nested types, keeping only Color or BRIRIBEXColor properties. All three are Lazy, so
 * reflection runs only on the first Value access. ColorItem raises PropertyChanged when its color
 * changes so bound views refresh, and CustomColorItem is a ColorItem preset to "Custom" and black.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Media;

namespace pelvario.ui
{
    /// <summary>
    /// DefinedColors.xaml 的交互逻辑
    /// </summary>
    public partial class DefinedColors : ResourceDictionary
    {
        /// <summary>
        /// The lambda reads known_colors only when Value is first read, after every static
        /// initializer has run, so known_colors being declared below does not matter. Every
        /// DefinedColors instance receives this same list object.
        /// </summary>
        public static Lazy<IEnumerable<ColorItem>> all_defined_colors = new Lazy<IEnumerable<ColorItem>>(() =>
        {
            var all = new List<ColorItem>();

            foreach(var color_info in known_colors.Value)
            {
                // For example, "AliceBlue" is stored as "Alice Blue".
                all.Add(new ColorItem(_insert_spaces_to_color_name(color_info.Item1), color_info.Item2));
            }
            // Sorting happens on the spaced names, using culture-sensitive string.CompareTo.
            all.Sort((a,b) => a.name.CompareTo(b.name));

            return all;
        });

        /// <summary>
        /// Select is deferred, so the Lazy caches only the query; reflection and the GetValue calls
        /// run again each time the sequence is enumerated.
        /// </summary>
        public static Lazy<IEnumerable<Tuple<string, Color>>> known_colors = new Lazy<IEnumerable<Tuple<string, Color>>>(() =>
            typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static).Select
                (p => Tuple.Create(p.Name, (Color)p.GetValue(null))));

        // BRIRIBEX customized colors
        public static Lazy<IEnumerable<Tuple<string, Color>>> known_btscolors = new Lazy<IEnumerable<Tuple<string, Color>>>(() =>
        {
            var all = new List<Tuple<string, Color>>();

            foreach (var p in typeof(BRIRIBEXColors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (_try_get_color(p, out var color))
                    all.Add(Tuple.Create(p.Name, color));
            }

            // GetNestedTypes with no flags returns only public nested types. Their properties are
            // keyed "NestedType.Property", so equal property names in different groups stay
            // distinct.
            foreach (var p in typeof(BRIRIBEXColors).GetNestedTypes().SelectMany((nt) => nt.GetProperties(BindingFlags.Public | BindingFlags.Static)))
            {
                string name = p.DeclaringType.Name + '.' + p.Name;
                if (_try_get_color(p, out var color))
                    all.Add(Tuple.Create(name, color));
            }

            return all;
        });

        /// <summary>
        /// Accepts Color properties and BRIRIBEXColor properties (through its explicit conversion
        /// to Color). Any other property type returns false and leaves the default color.
        /// </summary>
        static bool _try_get_color(PropertyInfo p, out Color color)
        {
            if (p.PropertyType == typeof(BRIRIBEXColor))
                color = (Color)(BRIRIBEXColor)p.GetValue(null);
            else if (p.PropertyType == typeof(Color))
                color = (Color)p.GetValue(null);            
            else
            {
                color = default;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Puts a space before each uppercase letter and trims the leading one:
        /// "LightGoldenrodYellow" becomes "Light Goldenrod Yellow". Consecutive capitals are each
        /// split, so "ABC" becomes "A B C", and an empty name yields an empty string.
        /// </summary>
        private static string _insert_spaces_to_color_name(string name)
        {
            string new_str = string.Empty;
            foreach(var c in name)
            {
                if(char.IsUpper(c))
                {
                    new_str += " " + c;
                }
                else
                {
                    new_str += c;
                }
            }

            return new_str.TrimStart();
        }

        public DefinedColors()
        {
            this["AllDefinedColors"] = all_defined_colors.Value;
        }
    }
    public class ColorItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ColorItem(string name, Color color)
        {
            this.name = name;
            this.color = color;
            
        }

        // Expose C# property Name
        public string name { get; set; }

        private Color _color;
        public Color color
        {
            get { return _color; }
            set
            {
                // Assigning an equal color raises nothing. The constructor sets color before any
                // handler can subscribe, so construction never notifies.
                if (_color != value)
                {
                    _color = value;
                    // Notify the others
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("color"));
                    }
                }
            }
        }
    }
    public sealed class CustomColorItem : ColorItem
    {
        public CustomColorItem() : base( "Custom", Colors.Black)
        {

        }
    }
}
