using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace pelvario.persist
{
	/// <summary>
	/// Values are scoped by namespace and key; query and subscribe take a pattern instead of a
	/// single key.
	/// </summary>
	public interface IPersist : IDisposable
	{
		Task set<T>(string ns, string key, T value);

		Task clear(string ns, string key);

		Task<T> get<T>(string ns, string key);

		Task<IEnumerable<PersistResult<T>>> query<T>(string ns, string pattern);

		/// <summary>
		/// The callback gets all matching results; disposing the handle stops the callbacks.
		/// </summary>
		IDisposable subscribe<T>(string ns, string pattern, Action<IEnumerable<PersistResult<T>>> callback);
	}

	/// <summary>
	/// The logged-in user's own store, apart from the one shared by all users.
	/// </summary>
	public interface IUserPersist : IPersist
	{
	}

	public interface IUserPersistFactory
	{
		IEnumerable<string> users();

		/// <summary>
		/// Returns the store for one user, as named by users().
		/// </summary>
		IUserPersist get_persist_for(string user);
	}
}
