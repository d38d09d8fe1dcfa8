/*
 * Provides a markup extension that turns an icon name into an icon built by Icons. It appends
 * "GeometryKey" to the name to form a resource key and passes that key with Brush and Pen to
 * Icons.create_icon. When the target is MenuItem.Icon, the image source is wrapped in an Image
 * control.
 */
using System;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;

namespace pelvario.ui
{
    class IconExtension : MarkupExtension
    {
        /// <summary>
        /// The default name is an empty string, not null, so an extension with no arguments still
        /// looks up the key "GeometryKey".
        /// </summary>
        public IconExtension() : this(string.Empty) { }

        public IconExtension(string Name) : this(Name, Brushes.Black) { }

        public IconExtension(string Name, Brush Brush) : this(Name, Brush, 1) { }

        public IconExtension(string Name, Brush Brush, double Opacity)
        {
            this.Name = Name;
            this.Brush = Brush;
            this.Opacity = Opacity;
        }

        #region Properties
        [ConstructorArgument("Name")]
        public String Name { get; set; }
        [ConstructorArgument("Brush")]
        public Brush Brush { get; set; }
        [ConstructorArgument("Opacity")]
        public double Opacity { get; set; }
        [ConstructorArgument("Pen")]
        public Pen Pen { get; set; }
        #endregion

        #region MarkupExtension
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            
            if (Name == null)
                return null;
            
            
            // For example, Name "Save" gives the key "SaveGeometryKey".
            var resource_key = Name + "GeometryKey";
            
            var geo_path = Icons.get_geometric_path(resource_key);
            
            var icon_src = Icons.create_icon(resource_key,Brush,Pen);

            // Other targets receive the image source directly.
            if (serviceProvider.GetTargetProperty() == MenuItem.IconProperty)
                return new System.Windows.Controls.Image() {Source = icon_src };

            return icon_src;
        }
        #endregion

        
    }
}
