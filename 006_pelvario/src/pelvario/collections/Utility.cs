/*
 * Provides selectors that pick one or several items from an observable collection, either by
 * equality or by a key read from each item. When the requested item is not in the collection yet,
 * a selector records what it wants, subscribes to CollectionChanged, and selects the item when an
 * add or replace brings it in. The subscription is attached only when the first pending request
 * appears. It is detached once nothing is pending, either after a match or, for the single
 * selectors, when a value is set directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Predicate = System.Func<string, bool>;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using pelvario.ui.shell;
using pelvario.ui;
using System.Reactive;
using System.Windows;
using System.Windows.Threading;
using briribex.collections;
using System.Reactive.Subjects;

namespace pelvario.collections
{
	/// <summary>
	/// Helper/wrapper class for exposing and selecting an item in a briribex.collections.IObservableCollection.
	/// </summary>
	class ItemSelector<T>: ViewModelBase
	{
		/// <summary>
		/// Used only when matching newly added items against the pending value; the initial check
		/// in try_select goes through items.Contains instead.
		/// </summary>
		private readonly IEqualityComparer<T> _eq_comparer;
		private readonly IRaiseNotifyPropertyChanged _owner;
		private readonly Property<T> _value;
		private readonly string _prop_name;
		/// <summary>
		/// True exactly while _on_items_CollectionChanged is attached; it keeps the handler from
		/// being attached twice.
		/// </summary>
		private bool _waiting_to_select_desired_item;
		private T _desired_value;

		public ItemSelector( IRaiseNotifyPropertyChanged owner, string prop_name,
			IObservableCollection<T> items )
			: this( owner, prop_name, items, EqualityComparer<T>.Default ){}

		public ItemSelector( IRaiseNotifyPropertyChanged owner, string prop_name, 
			IObservableCollection<T> items, IEqualityComparer<T> eq_comparer)
		{
			_owner = owner;
			_prop_name = prop_name;
			_eq_comparer = eq_comparer;
			this.items = items;
			// The Property's change notification runs alongside the owner's, because the value
			// setter also raises _prop_name on _owner.
			_value = backing( "value", default(T) );
		
			// Preselects the first item if there is one. Otherwise it waits for the first change
			// event that brings new items.
			if(items.Count > 0)
				_value.set( items[0] );
			else
			{
				// Declared before it is assigned so that the lambda can refer to itself when it
				// unsubscribes.
				System.Collections.Specialized.NotifyCollectionChangedEventHandler handler = null;
				handler = (sender, e) =>
					{
						// A pending try_select takes priority: the one-shot first-item selection
						// is dropped rather than overriding what was requested.
						if ( _waiting_to_select_desired_item )
							items.CollectionChanged -= handler;
						else
						{
							// Events without new items, such as removals or a reset, leave the
							// handler attached for the next event.
							if ( e.NewItems != null )
							{
								_value.set( e.NewItems.OfType<T>().FirstOrDefault() );
								items.CollectionChanged -= handler;
							}
						}

					};
				items.CollectionChanged += handler;
			}
		}

		public IObservableCollection<T> items { get; private set; }

		public T value
		{
			get { return _value.Value; }
			set
			{
				_value.set( value );
				// Any explicit assignment, including one made by the handler, cancels the pending
				// wait, so a late arrival of the desired item cannot override it.
				if ( _waiting_to_select_desired_item )
				{
					items.CollectionChanged -= _on_items_CollectionChanged;
					_waiting_to_select_desired_item = false;
				}
				_owner.raise_notify_property_changed( _prop_name );
			}
		}

		public bool try_select(T value)
		{
			if(items.Contains(value))
			{
				this.value = value;
				return true;
			}
			else
			{
				// Repeated misses only replace _desired_value; the last requested value is the one
				// waited for.
				if(!_waiting_to_select_desired_item)
				{
					items.CollectionChanged += _on_items_CollectionChanged;
					_waiting_to_select_desired_item = true;
				}
				_desired_value = value;
				return false;
			}
		}

		private void _on_items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if(e.NewItems != null)
			{
				// Stops at the first match; the setter then unsubscribes this handler.
				foreach ( T item in e.NewItems )
				{
					if(_eq_comparer.Equals(item, _desired_value))
					{
						value = item;
						break;
					}
				}
			}
		}
	}
		
	class MultiItemSelector<T> : ViewModelBase
	{
		private readonly IEqualityComparer<T> _eq_comparer;
		/// <summary>
		/// Built with the same comparer, so matching against new items uses eq_comparer.
		/// </summary>
		private HashSet<T> _desired_items;
		
		public MultiItemSelector( IObservableCollection<T> items )
			: this( items, EqualityComparer<T>.Default ){}

		public ObservableCollection<T> selected_items { get; }=
			new ObservableCollection<T>();

		public MultiItemSelector(IObservableCollection<T> items, IEqualityComparer<T> eq_comparer)
		{
			this.items = items;
			_eq_comparer = eq_comparer;
			_desired_items = new HashSet<T>(eq_comparer);
		}

		public IObservableCollection<T> items { get; }

		public bool try_select( T value )
		{
			if(items.Contains(value))
			{
				selected_items.Add( value );
				return true;
			}
			else
			{
				// An empty set means no handler is attached yet.
				if(_desired_items.Count == 0)
					items.CollectionChanged += _on_items_CollectionChanged;

				_desired_items.Add( value );
				return false;
			}
		}

		private void _on_items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add
				|| e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
			{
				// Remove returns true only for pending values, so each pending value is selected
				// at most once, when it first arrives.
				foreach(T item in e.NewItems)
					if(_desired_items.Remove( item ))
						selected_items.Add( item );

				if(_desired_items.Count == 0)
					items.CollectionChanged -= _on_items_CollectionChanged;
			}
		}
	}

	/// <summary>
	/// Similar to ItemSelector, but can be used for lists that have
	/// unique indexes.  With this we can wait for values to exist when
	/// the index is known but the value hasn't been loaded yet.
	/// 
	/// This class is useful when controls need to be bound to lists of items
	/// (such as a combo box body), but need to select a value in a separate
	/// thread (where the list is being populated).  Once the selection has
	/// been made, the list becomes locked until the desired value appears.
	/// This way, the displayed selection isn't temporarily cleared as the
	/// bound list changes.
	/// </summary>
	class KeyedItemSelector<T,TKey> : ViewModelBase
		where TKey : struct, IEquatable<TKey>
	{
		private readonly IRaiseNotifyPropertyChanged _owner;
		private readonly Property<T> _value;
		private readonly Func<T, TKey> _key_selector;
		private readonly string _prop_name;

		public KeyedItemSelector( IRaiseNotifyPropertyChanged owner, string prop_name,
			IObservableCollection<T> items, Func<T, TKey> key)
		{
			_owner = owner;
			_prop_name = prop_name;
			this.items = items;
			_key_selector = key;
			_value = backing( "value", default(T) );
		}

		public IObservableCollection<T> items { get; }

		public T value
		{
			get { return _value.Value; }
			set
			{
				_value.set( value );
				// desired_key doubles as the flag for whether the collection handler is attached.
				if ( desired_key != null )
				{
					items.CollectionChanged -= _on_items_CollectionChanged;
					desired_key = null;
				}
				_owner.raise_notify_property_changed( _prop_name );
			}
		}

		/// <summary>
		/// Holds the pending key while waiting; a later miss replaces it, so only the most recent
		/// key is waited for.
		/// </summary>
		public TKey? desired_key
		{
			get; private set;
		}

		public bool try_select( TKey key )
		{
			T value;
			if( items.TryGetFirst( i => _key_selector(i).Equals(key), out value ) )
			{
				this.value = value;
				return true;
			}
			else
			{				
				if(desired_key == null)
					items.CollectionChanged += _on_items_CollectionChanged;
				desired_key = key;
				return false;
			}
		}

		public IObservable<T> subscribe_value()
		{
			// Each subscriber gets the current value at once, then every later change, until it
			// disposes the subscription.
			return Observable.Create<T>( o =>
			{
	            o.OnNext( value );
                PropertyChange<T> t = (oldval, newval) => o.OnNext( newval );
                _value.Changed += t;
                return Disposable.Create( () => _value.Changed -= t );
			} );
		}

		private void _on_items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			 if(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add
				|| e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
			{
				foreach(T item in e.NewItems)
				{
					TKey key = _key_selector(item);
					// desired_key is set whenever this handler is attached, and the setter clears
					// it only after detaching, so Value is present here.
					if(key.Equals(desired_key.Value))
					{
						value = item;
						break;
					}
				}
			}
		}
	}

	class KeyedMultiSelector<T, TKey>: ViewModelBase
		where TKey : struct, IEquatable<TKey>
	{
		private readonly Func<T, TKey> _key_selector;
		/// <summary>
		/// A set, so requesting the same missing key twice records it once.
		/// </summary>
		private HashSet<TKey> _desired_keys = new HashSet<TKey>();

		public ObservableCollectionEx<T> selected_items { get; } =
			new ObservableCollectionEx<T>();

		public KeyedMultiSelector( IObservableCollection<T> items, 
			Func<T, TKey> key )
		{
			this.items = items;
			_key_selector = key;
		}

		public IObservableCollection<T> items { get; }

		/// <summary>
		/// Evaluated on each enumeration, so it reflects the current selected_items.
		/// </summary>
		public IEnumerable<TKey> selected_keys => selected_items.Select( _key_selector );

		public bool try_select( TKey key ) => try_select( key, true );

		public bool try_select( TKey key, bool reattempt_on_collection_change )
		{
			T value;
			if ( items.TryGetFirst( i => _key_selector( i ).Equals( key ), out value ) )
			{
				selected_items.Add( value );
				return true;
			}
			else
			{
				// With false, a missing key is simply reported as not found and nothing waits for
				// it.
				if ( reattempt_on_collection_change )
				{
					if ( _desired_keys.Count == 0 )
						items.CollectionChanged += _on_items_CollectionChanged;

					_desired_keys.Add( key );
				}
				return false;
			}
		}

		private void _on_items_CollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
		{
			if ( e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add
			   || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace )
			{
				foreach ( T item in e.NewItems )
				{
					// Removing the key both tests whether it was pending and clears it; for
					// example, pending keys {1, 2} with item key 2 added leaves {1}, and the
					// handler stays attached.
					if( _desired_keys.Remove( _key_selector( item ) ) )
						selected_items.Add( item );
				}

				if ( _desired_keys.Count == 0 )
					items.CollectionChanged -= _on_items_CollectionChanged;
			}
		}
	}

	static class KeyedSelectorExtensions
	{
		/// <summary>
		/// Returns true when every key was found now, false when none was, and null for a partial
		/// match. For example, 3 keys with 2 found gives null, while an empty sequence gives true
		/// because 0 == 0. Keys that are not found stay pending through the default reattempt.
		/// </summary>
		public static bool? try_select<T, TKey>( this KeyedMultiSelector<T, TKey> selector,
			IEnumerable<TKey> keys )
			where TKey : struct, IEquatable<TKey>
		{
			var selected_count = 0;
			var key_count = 0;
			foreach ( var key in keys )
			{
				if( selector.try_select( key ) )
					++selected_count;
				++key_count;
			}
			if ( key_count == selected_count ) return true;
			if ( selected_count == 0 ) return false;
			return null;
		}
	}
}
