/*
 * Atomic int counter; increment and decrement return the updated value.
 */
using System.Threading;

namespace pelvario.utils
{
	class ThreadSafeCounter
	{
		int _count;
		public int increment() => Interlocked.Increment( ref _count );
		public int decrement() => Interlocked.Decrement( ref _count );
	}
}
