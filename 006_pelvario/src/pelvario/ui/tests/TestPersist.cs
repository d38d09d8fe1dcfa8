/*
 * Keeps persisted values in memory, as namespaces that each hold a dictionary of keys, and returns
 * tasks that are already completed. Errors go into the returned task instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using briribex;
using pelvario.ui.settings;
using pelvario.persist;

namespace pelvario.ui.tests
{
	public class TestPersist:IPersist
	{
		public Dictionary<string, Dictionary<string, object>> Values = new Dictionary<string, Dictionary<string, object>>();

		public Task @set<T>(string ns, string key, T value)
		{
			var task = new TaskCompletionSource<object>();
			try
			{
				// The namespace dictionary must already exist in Values. An unknown namespace
				// faults the task with KeyNotFoundException.
				this.Values[ns][key] = value;
				task.TrySetResult(null);
			} catch (Exception e)
			{
				task.TrySetException(e);
			}

			return task.Task;
		}

		public Task clear(string ns, string key)
		{
			var task = new TaskCompletionSource<object>();
			try
			{
				// A missing key is not an error: Remove returns false and the task still
				// completes.
				this.Values[ns].Remove(key);
				task.TrySetResult(null);
			} catch (Exception e)
			{
				task.TrySetException(e);
			}

			return task.Task;
		}

		public Task<T> @get<T>(string ns, string key)
		{
			var task = new TaskCompletionSource<T>();
			try
			{
				// Faults with KeyNotFoundException for an unknown namespace or key, and with
				// InvalidCastException when the stored value is not a T.
				var result = (T)this.Values[ns][key];
				task.TrySetResult(result);
			} catch (Exception e)
			{
				task.TrySetException(e);
			}

			return task.Task;
		}

		public async Task<IEnumerable<Tuple<T, DateTime>>> get_history<T>(string ns, string key)
		{
			var result = await @get<T>(ns, key);
			// Returns the current value as a one-entry history stamped with today's date.
			return new[] { Tuple.Create(result, DateTime.Today) };
		}

		public Task<IEnumerable<PersistResult<T>>> query<T>(string ns, string pattern)
		{
			throw new NotImplementedException();
		}

		public IDisposable subscribe<T>(string ns, string pattern, Action<IEnumerable<PersistResult<T>>> callback)
		{
			throw new NotImplementedException();
		}

		public void Dispose()
		{
		}
	}
}
