/*
 * Chooses a DataTemplate in three steps. It first tries the key the item exposes through
 * ITemplateSelectorKey, then the item's runtime type when TryMatchType is set, and finally
 * Default. Keys are plain objects, so string keys and Type keys can share one map.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using briribex.collections;

namespace pelvario.ui
{
    [ContentProperty( nameof( Map ) )]
    internal class KeyedTemplateSelector : DataTemplateSelector
    {
        public IList   Map  => _map;

        private readonly KeyedCollection<TemplateSelectorKeyValue, object>
            _map = new KeyedCollection<TemplateSelectorKeyValue, object>( kv => kv.Key );

        public DataTemplate   Default  { get; set; }
        public bool           TryMatchType  { get; set; }

        public override DataTemplate SelectTemplate( object item, DependencyObject container )
        {
            // A null item skips both lookups and gets Default.
            if ( item != null )
            {
                if ( item is ITemplateSelectorKey key )
                {
                    if ( key.key != null  &&  _map.TryGetValue( key.key, out var kv ) )
                    {
                        return kv.Value;
                    }
                }

                // Only the exact runtime type matches, so a subclass of a mapped type falls
                // through to Default.
                if ( TryMatchType  &&  _map.TryGetValue( item.GetType(), out var kv2 ) )
                {
                    return kv2.Value;
                }
            }

            return Default;
        }
    }

    [ContentProperty( nameof( Value ) )]    
    internal class TemplateSelectorKeyValue
    {        
        public object    Key            { get; set; }
        public DataTemplate   Value     { get; set; }
    }
}
