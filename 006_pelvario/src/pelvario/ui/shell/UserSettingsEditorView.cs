/*
 * Reflection-based editing of settings objects. The converter turns an object into one
 * EditableItem for each public property that carries DisplayInfo. Each item reads and writes that
 * property on its target through PropertyInfo. The template selector gives properties of type
 * double DoubleTemplate and all other items GroupBoxTemplate.
 */
namespace pelvario.ui.shell {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Controls;
    using System.Windows.Data;
    using controls;

    public class UserSettingsEditableContentItemsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value gives an empty list. Items follow the order in which GetProperties
            // returns the properties.
            var items = new List<EditableItem>();
            if( value != null )
            {
                var props = value.GetType().GetProperties().ToList();
                foreach( var property in props )
                {
                    var display_info = property.GetCustomAttribute<DisplayInfo>();
                    if( display_info != null )
                    {
                        items.Add( new EditableItem(value,property) );
                    }
                }
            }
            return items;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; writing back happens through EditableItem.value.
            throw new System.NotSupportedException();
        }
    }

    public class EditableItem
    {
        public readonly PropertyInfo property;
        public readonly object target;
        public EditableItem( object target, PropertyInfo property )
        {
            this.target = target;
            this.property = property;
        }

        /// <summary>
        /// Uses the DisplayInfo name, or the property name when the attribute is absent.
        /// </summary>
        public string name
        {
            get
            {
                var display_info = property.GetCustomAttribute<DisplayInfo>();
                if (display_info == null)
                {
                    return property.Name;
                }
                return display_info.name;
            }
        }

        public object value
        {
            get {
                return property.GetValue( target );
            }
            set {
                // Writes straight to the target object. A property without a setter makes SetValue
                // throw.
                property.SetValue(target, value);
            }
        }

        /// <summary>
        /// Returns an empty string when the property has no DisplayInfo.
        /// </summary>
        public string get_template_override_key()
        {
            var display_info = property.GetCustomAttribute<DisplayInfo>();
            if (display_info == null)
            {
                return string.Empty;
            }
            return display_info.template;
        }
    }

    public class NameAndValuePairTemplateSelector : DataTemplateSelector
    {
        public System.Windows.DataTemplate DoubleTemplate { get; set; }
        public System.Windows.DataTemplate IntTemplate { get; set; }
        public System.Windows.DataTemplate UIntTemplate { get; set; }
        public System.Windows.DataTemplate ByteTemplate { get; set; }
        public System.Windows.DataTemplate StringTemplate { get; set; }
        public System.Windows.DataTemplate ColorTemplate { get; set; }
        public System.Windows.DataTemplate RegionalTickTemplate { get; set; }
        public System.Windows.DataTemplate GroupBoxTemplate { get; set; }

        /// <summary>
        /// Only double has its own template; every other property type, int and string included,
        /// gets GroupBoxTemplate. An item that is not an EditableItem gets null, so WPF uses its
        /// default template.
        /// </summary>
        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            var editable_item = item as EditableItem;
            if (editable_item != null)
            {
                if (editable_item.property.PropertyType == typeof(double))
                {
                    return DoubleTemplate;
                }
                return GroupBoxTemplate;
            }
            return null;
        }
    }


}
