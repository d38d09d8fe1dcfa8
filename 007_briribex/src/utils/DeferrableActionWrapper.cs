using System;
using System.Linq;
using System.Reactive.Disposables;

namespace briribex.utils
{
	/// <summary>
	/// Runs flagged actions now or, while a defer_execution scope is open, once when the last scope
	/// closes (in the order they were given to the constructor). execute() names every action.
	/// While a supress_execution scope is open, execute does nothing at all.
	/// </summary>
	public class DeferrableActionWrapper
	{
		private readonly (int flag, Action action)[] _actions;
		private int _defer_count, _suppress_count, _pending;

		public DeferrableActionWrapper(Action action) : this((1, action)) { }
		public DeferrableActionWrapper(params (int flag, Action action)[] actions) { _actions = actions; }

		public bool is_execution_deferred => _defer_count > 0;

		public void execute() => execute(_actions.Select(a => a.flag).ToArray());

		public void execute(params int[] flags)
		{
			if (_suppress_count > 0) return;
			if (_defer_count > 0) { foreach (var f in flags) _pending |= f; return; }
			foreach (var f in flags) foreach (var a in _actions) if (a.flag == f) a.action();
		}

		public IDisposable defer_execution()
		{
			++_defer_count;
			return Disposable.Create(() =>
			{
				if (--_defer_count > 0) return;
				var flags = _pending;
				_pending = 0;
				foreach (var a in _actions) if ((flags & a.flag) != 0) a.action();
			});
		}

		/// <summary>
		/// Forgets the actions asked for while deferred, so the closing scope runs none of them.
		/// </summary>
		public void cancel_pending_execution() => _pending = 0;

		public IDisposable supress_execution()
		{
			++_suppress_count;
			return Disposable.Create(() => --_suppress_count);
		}
	}
}
