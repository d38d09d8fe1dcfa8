/*
 * An asynchronous keyed store whose add, update, remove and bulk save calls each return a Task of
 * UpdateResult for the key type. subscribe streams the whole dictionary as a read-only map.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace briribex.utils.proto
{
	internal interface IDictionaryServer<TKey, T>
	{
		Task<UpdateResult<TKey>> add_or_update(T value);

		/// <summary>
		/// This form takes the key along with one factory that builds a value from the key and
		/// another that builds a new value from the key and an existing value.
		/// </summary>
		Task<UpdateResult<TKey>> add_or_update(TKey key, Func<TKey, T> add_value_factory, Func<TKey, T, T> update_value_factory);

		Task<UpdateResult<TKey>> remove(TKey id);

		Task<UpdateResult<TKey>> save_all(IEnumerable<T> values);

		IObservable<IReadOnlyDictionary<TKey, T>> subscribe();
	}
	// IPersistDictionaryServer is in PersistDictionaryServer.cs, UpdateError in UpdateResult.cs.
}
