/*
 * A string-keyed dictionary of T that also answers dynamic member reads, so dynamic code and
 * bindings can read entries as if they were properties. Writing through the indexer raises
 * PropertyChanged named after the key. The explicit IDictionary mutators (Add, Remove, Clear)
 * change the store without raising any event.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;

namespace pelvario.ui
{
    public class ObservableExpandoObject<T>
        : DynamicObject, IDictionary<string,T>, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            var success = _cells.TryGetValue( binder.Name, out T result_T );

            // A name in brackets is retried without its first and last characters, e.g. "[Title]"
            // looks up "Title". This happens only after the plain name misses.
            if ( ! success  &&  binder.Name.StartsWith( "[" ) )
            {
                var subscript = binder.Name.Substring( 1, binder.Name.Length - 2 );
                success = _cells.TryGetValue( subscript, out result_T );
            }

            // On a miss, result is default(T) and false is returned.
            result = result_T;
            return success;
        }

        void raise_property_changed( params string[] properties )
        {
            // The handler is copied once, so an unsubscribe between the null check and the calls
            // cannot leave a null delegate.
            var h = PropertyChanged;

            if ( h != null )
            {
                foreach ( var property in properties )
                {
                    h( this, new PropertyChangedEventArgs( property ) );
                }
            }
        }

        readonly Dictionary<string,T>
            _cells = new Dictionary<string, T>();

        public T this[ string key ]
        {
            // Reading a missing key throws, as Dictionary does.
            get => _cells[ key ];
            set
            {
                _cells[ key ] = value;
                // Notifies on every write, even when the value is unchanged.
                raise_property_changed( key );
            }
        }

        int  ICollection<KeyValuePair<string,T>>.Count => _cells.Count;
        bool ICollection<KeyValuePair<string,T>>.IsReadOnly => false;

        ICollection<string>  IDictionary<string,T>.Keys => _cells.Keys;
        ICollection<T>       IDictionary<string,T>.Values => _cells.Values;

        void ICollection<KeyValuePair<string,T>>.Add( KeyValuePair<string,T> item ) => _cells.Add( item.Key, item.Value );
        void  IDictionary<string,T>.Add( string key, T value ) => _cells.Add( key, value );

        void ICollection<KeyValuePair<string,T>>.Clear() => _cells.Clear();

        bool ICollection<KeyValuePair<string,T>>.Contains( KeyValuePair<string,T> item ) => _cells.Contains( item );
        bool  IDictionary<string,T>.ContainsKey( string key ) => _cells.ContainsKey( key );

        void ICollection<KeyValuePair<string,T>>.CopyTo( KeyValuePair<string,T>[] array, int arrayIndex )
            => ( (ICollection<KeyValuePair<string,T>>) _cells ).CopyTo( array, arrayIndex );

        IEnumerator IEnumerable.GetEnumerator() => _cells.GetEnumerator();
        IEnumerator<KeyValuePair<string,T>> IEnumerable<KeyValuePair<string,T>>.GetEnumerator() => _cells.GetEnumerator();

        /// <summary>
        /// The pair is removed by key alone; its value is not compared.
        /// </summary>
        bool  ICollection<KeyValuePair<string,T>>.Remove( KeyValuePair<string,T> item ) => _cells.Remove( item.Key );
        bool    IDictionary<string,T>.Remove( string key ) => _cells.Remove( key );

        bool IDictionary<string,T>.TryGetValue( string key, out T value ) => _cells.TryGetValue( key, out value );
    }

    /// <summary>
    /// Closes T as object so entries can hold values of any type.
    /// </summary>
    public class ObservableExpandoObject : ObservableExpandoObject<object>
    {
    }
}
