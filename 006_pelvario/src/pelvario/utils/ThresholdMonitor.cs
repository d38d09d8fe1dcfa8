/*
 * Counts joins, calling activate when the count rises past threshold and deactivate when it falls
 * back to it; with threshold 0, the first join activates and disposing the last handle
 * deactivates.
 */
using System;
using System.Threading;

namespace pelvario.utils
{
	class ThresholdMonitor
	{
		public readonly int threshold;
		readonly Action _activate;
		readonly Action _deactivate;
		int _count;

		public ThresholdMonitor( Action activate, Action deactivate, int threshold = 0 )
		{
			if( threshold < 0 )
				throw new ArgumentException( "Threshold is less than zero.", nameof( threshold ) );

			this.threshold = threshold;
			_activate = activate;
			_deactivate = deactivate;
		}

		public bool active => Volatile.Read( ref _count ) > threshold;

		public IDisposable join()
		{
			_increment();
			return Disposable.Create( _decrement );
		}

		void _increment()
		{
			if( Interlocked.Increment( ref _count ) == threshold + 1 )
			{
				_activate();
			}
		}

		void _decrement()
		{
			if( Interlocked.Decrement( ref _count ) == threshold )
			{
				_deactivate();
			}
		}
	}
}
