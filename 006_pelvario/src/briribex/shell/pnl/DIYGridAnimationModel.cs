/*
 * Runs every registered trigger on each row, merges their frames into one timeline keyed by offset
 * and then trigger id, and replays it on the dispatcher, publishing the merged animation state of
 * all triggers after each frame. With a delay, rows are debounced so only the latest row is
 * processed after each wait. Each firing bumps the trigger's version, and a replay applies a
 * trigger's changes only while that version is unchanged, so a newer row for the same trigger
 * takes over from an older replay. _symbol_access lets a trigger's entries be cleared when it
 * fires again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using pelvario.ui.spark;

namespace briribex.shell.pnl
{
	internal class DIYGridAnimationModel<TColumn, TRow> : IObservable<ImmutableDictionary<SymbolKey<TColumn>, Animation>>
		where TColumn : struct
	{
		private readonly Subject<ImmutableDictionary<SymbolKey<TColumn>, Animation>> _subject = new Subject<ImmutableDictionary<SymbolKey<TColumn>, Animation>>();
		private ImmutableDictionary<int, int> _versions = ImmutableDictionary<int, int>.Empty; // trigger id -> version
		private readonly Dictionary<int, ITriggerAnimation<TRow, TColumn>> _triggers = new Dictionary<int, ITriggerAnimation<TRow, TColumn>>();
		/// <summary>
		/// Only the one-argument add_trigger advances this counter, so mixing in explicit ids can
		/// repeat a key and make Dictionary.Add throw.
		/// </summary>
		private int _trigger_id = 0;
		/// <summary>
		/// Merged animations of every trigger; subscribers always receive this whole map, never a
		/// delta.
		/// </summary>
		private ImmutableDictionary<SymbolKey<TColumn>, Animation> _full_state = ImmutableDictionary<SymbolKey<TColumn>, Animation>.Empty;
		private ImmutableDictionary<SymbolKey<TColumn>, int> _symbol_access = ImmutableDictionary<SymbolKey<TColumn>, int>.Empty; // symbol -> last trigger id that was referenced
		/// <summary>
		/// Null means rows go straight to processing with no debounce.
		/// </summary>
		private readonly TimeSpan? _delay;
		/// <summary>
		/// Debounce state: the newest row waiting, whether a wait loop is running, and whether a
		/// row arrived during the current wait.
		/// </summary>
		private TRow _pending_update;
		private bool _is_busy;
		private bool _is_dirty;

		public DIYGridAnimationModel()
		{
			// no debounce
		}

		public DIYGridAnimationModel(TimeSpan delay)
		{
			_delay = delay;
		}

		public void add_trigger(ITriggerAnimation<TRow, TColumn> trigger)
		{
			_triggers.Add(++_trigger_id, trigger);
		}

		public void add_trigger(int id, ITriggerAnimation<TRow, TColumn> trigger)
		{
			_triggers.Add(id, trigger);
		}

		public async void on_row(TRow r)
		{
			// Rows that arrive while a wait runs only replace the pending row and set the dirty
			// flag, and the loop waits again whenever that flag was set, so a burst of rows ends
			// in one pass on the newest.
			if (_delay.HasValue)
			{
				if (_is_busy)
				{
					_is_dirty = true;
					_pending_update = r;
				}
				else
				{
					_is_busy = true;
					_pending_update = r;
					// NOTE: because _is_busy, the following awaits will execute in a continuation on the initial calling thread's synchronization context (which will be the main thread, presumably)
					do
					{
						_is_dirty = false;
						var tid = Thread.CurrentThread.ManagedThreadId;
						await Task.Delay(_delay.Value).ConfigureAwait(true);
						var tid_ = Thread.CurrentThread.ManagedThreadId;
						Log.assert(tid == tid_, "Delayed execution returned on a different thread.");
						on_row(_pending_update, _triggers);
					} while (_is_dirty);
					_is_busy = false;
				}
			}
			else
				on_row(r, _triggers);
		}

		/// <summary>
		/// Public so a caller can run a chosen subset of triggers; only triggers that yield frames
		/// reset their state and bump their version.
		/// </summary>
		public void on_row(TRow r, IEnumerable<KeyValuePair<int, ITriggerAnimation<TRow, TColumn>>> triggers)
		{
			var timeline = ImmutableSortedDictionary<TimeSpan, ImmutableDictionary<int, ImmutableDictionary<SymbolKey<TColumn>, Animation>>>.Empty;
			foreach (var trigger in triggers)
			{
				// Materialized once because both the count and the loop below read it.
				var frames = trigger.Value.on_data(r).ToList();
				if (frames.Count > 0)
				{
					// reset visual state
					foreach (var key in _symbol_access)
						if (key.Value == trigger.Key)
						{
							_symbol_access = _symbol_access.Remove(key.Key);
							_full_state = _full_state.Remove(key.Key);
						}
					// add to timeline
					foreach (var f in frames)
					{
						// A trigger yielding two frames with the same offset makes Add throw
						// unless both carry the same map.
						if (timeline.TryGetValue(f.timestamp, out var t))
						{
							t = t.Add(trigger.Key, f.animation);
							timeline = timeline.SetItem(f.timestamp, t);
						}
						else
							timeline = timeline.Add(f.timestamp, ImmutableDictionary<int, ImmutableDictionary<SymbolKey<TColumn>, Animation>>.Empty.Add(trigger.Key, f.animation));
					}
					// The first firing of a trigger gives version 1.
					_versions = _versions.SetItem(trigger.Key, _versions.TryGetValue(trigger.Key, out var v) ? (v + 1) : 1);
				}
			}
			// Guards _animate, whose First() would throw on an empty timeline.
			if (timeline.Count > 0)
				_animate(timeline);
		}

		private void _animate(ImmutableSortedDictionary<TimeSpan, ImmutableDictionary<int, ImmutableDictionary<SymbolKey<TColumn>, Animation>>> timeline)
		{
			// Symbol to owning trigger id for the animations this replay has shown.
			var active = ImmutableDictionary<SymbolKey<TColumn>, int>.Empty;
			// Versions as they stand after this row's bumps; a later row that fires the same
			// trigger makes this replay skip that trigger's frames.
			var snapshot = _versions;
			var first = timeline.First();
			Log.assert(first.Key == TimeSpan.Zero, "");
			var begin = timeline.GetEnumerator();

			// Each frame's timestamp is an offset from the start of the replay. A frame at
			// TimeSpan.MaxValue ends the replay and is never shown. The callbacks ignore their
			// argument and read the shared enumerator.
			var start = DateTimeOffset.UtcNow;
			// The condition advances the shared enumerator, so the iterate step is the identity;
			// each frame is scheduled at start plus its offset. A two-second flash shows its arrow
			// at once and removes it two seconds later.
			Observable.Generate(begin, en => begin.MoveNext() && begin.Current.Key < TimeSpan.MaxValue, en => en, en => begin.Current.Value, en => start + begin.Current.Key)
				.ObserveOn(new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher, DispatcherPriority.ApplicationIdle))
				.Subscribe(changes =>
				{
					var builder = active.ToBuilder();
					// remove obselete animations
					foreach (var active_key in active)
						if (changes.TryGetValue(active_key.Value, out var ch) && !ch.ContainsKey(active_key.Key))
						{
							builder.Remove(active_key.Key);
							_symbol_access = _symbol_access.Remove(active_key.Key);
							_full_state = _full_state.Remove(active_key.Key);
						}
					// add animations
					foreach (var change in changes)
						if (_versions.TryGetValue(change.Key, out var version) && version == snapshot[change.Key])
							foreach (var update in change.Value)
							{
								_symbol_access = _symbol_access.SetItem(update.Key, change.Key);
								_full_state = _full_state.SetItem(update.Key, update.Value);
								builder[update.Key] = change.Key;
							}
					active = builder.ToImmutable();
					// Publishes on every frame, even when the version check dropped all changes.
					_subject.OnNext(_full_state);
				}
			);
		}

		public IDisposable Subscribe(IObserver<ImmutableDictionary<SymbolKey<TColumn>, Animation>> observer) => _subject.Subscribe(observer);
	}
}
