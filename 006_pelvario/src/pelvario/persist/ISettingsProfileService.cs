/*
 * Keeps settings profiles under uint ids: it adds or updates one or many profiles and returns
 * their ids, removes a profile by id, and streams table updates.
 */
using System.Collections.Generic;
using briribex.api.core;
using pelvario.spark;
using System;

namespace pelvario.persist
{
	internal interface ISettingsProfileService<T> where T : class, IEquatable<T>
	{
		uint add_or_update(SettingsProfile<T> value);

		IReadOnlyList<uint> add_or_update(IEnumerable<SettingsProfile<T>> value);

		void remove(uint id);

		IObservable<TableUpdate<SettingsProfile<T>, uint>> subscribe_all();
	}
}
