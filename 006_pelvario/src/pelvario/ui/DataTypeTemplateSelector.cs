/*
 * Chooses a DataTemplate by the item's runtime type from the templates placed in Map, falling back
 * to Default.
 */
using briribex.collections;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace pelvario.ui
{
    [ContentProperty("Map")]
    class DataTypeTemplateSelector : DataTemplateSelector
    {
        private KeyedCollection<DataTemplate, object> _c = new KeyedCollection<DataTemplate, object>(t => t.DataTemplateKey);
        public IList Map { get { return _c; } }
        public DataTemplate Default { get; set; }


        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Matches the exact runtime type only, not base types; a null item or an unmapped type
            // returns Default, which may itself be null.
            return item == null || !_c.TryGetValue(new DataTemplateKey(item.GetType()), out var template) ? Default : template;
        }
    }
}
