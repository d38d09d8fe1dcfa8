/*
 * Picks a WPF Style for an item by reading a key from the item and looking it up in a map of
 * key/style pairs declared as XAML content, returning Default when no key can be read or the key
 * is not mapped. The base class reads keys only from items that implement IStyleSelectorKey. The
 * Type-keyed variant also falls back to the item's runtime type. The string and Type subclasses
 * close the generic parameters.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using briribex.collections;

namespace pelvario.ui
{
    [ContentProperty( nameof( Map ) )]
    internal class KeyedStyleSelectorBase<TKey> : StyleSelector
    {
        public IList Map => _c;

        /// <summary>
        /// Entries are indexed by each pair's Key, so SelectStyle looks up by key instead of
        /// scanning the list.
        /// </summary>
        KeyedCollection<StyleSelectorKeyValueBase<TKey>, TKey>
            _c =   new KeyedCollection<StyleSelectorKeyValueBase<TKey>, TKey>( kv => kv.Key );

        public Style Default { get; set; }

        public override Style SelectStyle( object item, DependencyObject container )
        {
            return _try_get_item_key( item, out var key ) && _c.TryGetValue( key, out var kv )
                ?       kv.Value
                :       Default;
        }

        protected virtual bool _try_get_item_key( object item, out TKey result )
        {
            switch ( item )
            {
                case IStyleSelectorKey<TKey> key:
                    result = key.key;
                    // A null key counts as no key, so the caller falls through to Default.
                    return result != null;
                default:
                    result = default(TKey);
                    return false;
            }
        }
    }

    [ContentProperty( nameof( Value ) )]
    internal class StyleSelectorKeyValueBase<TKey>
    {
        public TKey    Key   { get; set; }
        public Style   Value { get; set; }
    }

    internal class KeyedStyleSelector : KeyedStyleSelectorBase<string>
    {
        // nothing to see here, just allows me to instantiate as an object in XAML
    }

    internal class StyleSelectorKeyValue : StyleSelectorKeyValueBase<string>
    {
        // nothing to see here, just allows me to instantiate as an object in XAML
    }

    internal class TypeKeyedStyleSelector : KeyedStyleSelectorBase<System.Type>
    {
        protected override bool _try_get_item_key( object item, out System.Type result )
        {
            // A non-null key from IStyleSelectorKey wins; otherwise the runtime type is used. For
            // example, a plain string item with no key interface maps by typeof(string).
            if ( ! base._try_get_item_key( item, out result ) )
            {
                // Only a null item ends without a key, which yields Default.
                if ( item == null )
                {
                    return false;
                }
                else
                {
                    result = item.GetType();
                }
            }

            return true;
        }
    }

    internal class StyleSelectorTypedKeyValue : StyleSelectorKeyValueBase<System.Type>
    {
    }
}
