using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace pelvario.collections
{
	// The main creator for ObservantDictionary. Use this to create a dictionary from an ObservableCollection. 
	// The dictionary will be updated as the ObservableCollection is updated
	public static class ObservantDictionary
	{
		// This is like Linq`s ToDictionary, but monitors updates in the collection.
		// Create an ObservantDictionary from an ObservableCollection
		// Specify a method for translating models to 
		//  keys (using system's default equality comparison)
		//  values (using system's default equality comparison)
		public static ObservantDictionary<TKey,TValue,TModel> Create<TKey,TModel,TValue>(ObservableCollection<TModel> models, Func<TModel,TKey> key_selector, Func<TModel,TValue> value_selector){
			return new ObservantDictionary<TKey,TValue,TModel>(models, key_selector, value_selector);
		}
		public static ObservantDictionary<TKey,TView,TModel> Create<TKey,TModel,TView>(ObservableCollection<TModel> models, Func<TModel,TKey> key_selector, Func<TModel,TView> view_selector,IEqualityComparer<TKey> comparer){
			return new ObservantDictionary<TKey,TView,TModel>(models, key_selector, view_selector, comparer);
		}
	}

	// The observant dictionary class itself. 
	public class ObservantDictionary<TKey,TValue,TModel>:Dictionary<TKey,TValue>{
		private readonly ObservableCollection<TModel> _models;
		private readonly Func<TModel,TKey> _key;
		private readonly Func<TModel,TValue> _value;

		public ObservantDictionary(ObservableCollection<TModel> models, Func<TModel,TKey> key_selector, Func<TModel,TValue> view_selector):this(models,key_selector,view_selector,EqualityComparer<TKey>.Default){}

		public ObservantDictionary(ObservableCollection<TModel> models, Func<TModel,TKey> key_selector, Func<TModel,TValue> value_selector, IEqualityComparer<TKey> comparer):base(comparer){
			_key = key_selector;
			_value = value_selector;
			_models = models;
			// Existing items are added before the handler is attached, and no listener can
			// subscribe yet, so initial values raise no ValueCreated.
			foreach(TModel m in _models) _add(m);
			_models.CollectionChanged += _models_CollectionChanged;
		}

		public event Action<TValue,TModel> ValueCreated;
		public event Action<TValue> ValueDestroyed;

		private void _models_CollectionChanged(object sender,NotifyCollectionChangedEventArgs e){
			// Move changes only order, which keys ignore, so it is left unhandled.
			switch(e.Action){
				case NotifyCollectionChangedAction.Add:
					foreach(TModel m in e.NewItems) _add(m);
					break;
				case NotifyCollectionChangedAction.Remove:
					foreach(TModel m in e.OldItems) _remove(m);
					break;
				case NotifyCollectionChangedAction.Replace:
					// Old items go first so that a replacement with the same key does not collide
					// with the entry it replaces.
					foreach(TModel m in e.OldItems) _remove(m);
					foreach(TModel m in e.NewItems) _add(m);
					break;
				case NotifyCollectionChangedAction.Reset:
					{
						// Copy the values before Clear empties the dictionary, so every dropped
						// value still gets a ValueDestroyed after the reload.
						var old = Values.ToArray();
						Clear();
						foreach(TValue v in old) ValueDestroyed?.Invoke(v);

						foreach(TModel m in _models) _add(m);
					}
					break;
			}
		}
		private void _add(TModel m){
			var key = _key(m);
			var value = _value(m);
			// A duplicate key throws here, before ValueCreated is raised.
			Add(key,value);
			ValueCreated?.Invoke(value,m);
		}

		private void _remove(TModel m){
			// The key is recomputed from the model, so it must not have changed since the model
			// was added.
			var key = _key(m);
			var value = this[key];
			Remove(key);
			ValueDestroyed?.Invoke(value);
		}
	}
}
