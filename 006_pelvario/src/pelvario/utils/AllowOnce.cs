/*
 * Asserts through Log that check_access runs only once per instance, counting calls atomically.
 */
using briribex;

namespace pelvario.utils
{
	class AllowOnce
	{
		readonly string _name;
		readonly ThreadSafeCounter _counter = new ThreadSafeCounter();

		public AllowOnce( string name ) =>
			_name = name;

		public void check_access() =>
			Log.assert( _counter.increment() == 1,
				$"AllowOnce '{_name}' check_access was called twice." );
	}
}
