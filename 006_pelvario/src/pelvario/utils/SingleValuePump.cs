/*
 * Holds one current value. Each assignment runs destroy on the previous value, if one was set,
 * then init on the new one, then raises value_changed, which observable exposes as an IObservable.
 * Dispose destroys the current value only if one was ever assigned.
 */
using System;
using System.Reactive.Linq;

namespace pelvario.utils
{
	internal class SingleValuePump<T>: IDisposable
	{
		private readonly Action<T> _init    = null;
		private readonly Action<T> _destroy = null;

		/// <summary>
		/// By default no init runs, and values implementing IDisposable are disposed when replaced.
		/// </summary>
		public SingleValuePump(): this(null, val => (val as IDisposable)?.Dispose()) {}

		public SingleValuePump(Action<T> init, Action<T> destroy)
		{
			_init    = init;
			_destroy = destroy;
		}

		public event Action<T> value_changed;

		public T value
		{
			get { return _value; }
			set
			{
				if(_value_present) { _destroy?.Invoke(_value); }

				_value_present = true;
				_value = value;
				    _init?.Invoke(value);
				value_changed?.Invoke(value);
			}
		}

		public IObservable<T> observable =>
		  Observable.FromEvent<Action<T>, T>(cb => value_changed += cb, cb => value_changed -= cb);

		public void Dispose()
		{
			if(_value_present) { _destroy?.Invoke(_value); }
		}

		private T _value;
		private bool _value_present;
	}
}
