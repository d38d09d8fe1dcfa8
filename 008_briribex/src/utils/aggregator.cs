/*
 * Folds values from two sources into one aggregate: each incoming left or right value becomes a
 * Change of old and new value, is applied to the seed by the matching update function, and the
 * result goes to a callback. A ConcurrentOpGate lets one caller process at a time; values arriving
 * meanwhile are queued, and the caller holding the gate drains them in order before releasing it.
 */
using System;
using System.Collections.Generic;
using briribex.api.core;

namespace briribex.utils {
	internal class ConcurrentAggregator<TLeft, TRight, TAggregate> {
		private readonly Func<TAggregate, Change<TLeft>, TRight, TAggregate> _update_left;
		private readonly Func<TAggregate, TLeft, Change<TRight>, TAggregate> _update_right;
		private readonly Action<TAggregate> _on_update_completed;
		private TAggregate _seed;
		private TLeft _left;
		private TRight _right;

		/// <summary>
		/// Each queued entry carries the value and which side it came from; the other side's slot
		/// is default.
		/// </summary>
		private readonly ConcurrentOpGate<(TLeft lval, TRight rval, bool fromLeft)> gate = new ConcurrentOpGate<(TLeft lval, TRight rval, bool fromLeft)>();

		public ConcurrentAggregator(
			Func<TAggregate, Change<TLeft>, TRight, TAggregate> update_left,
			Func<TAggregate, TLeft, Change<TRight>, TAggregate> update_right,
			Action<TAggregate> on_update_completed,
			TAggregate seed,
			TLeft init_left = default(TLeft),
			TRight init_right = default(TRight)
		) {
			_update_left = update_left;
			_update_right = update_right;
			_on_update_completed = on_update_completed;
			_seed = seed;
			_left = init_left;
			_right = init_right;
		}

		public void on_left(TLeft lval) {
			// If another call is processing, the value is queued and this call returns at once;
			// the active caller processes it later.
			if (gate.try_enter((lval, default, true))) {
				process_left(lval);
			}
		}

		public void process_left(TLeft lval) {
			// Arguments evaluate left to right, so Change receives the old _left before the
			// assignment: with _left 3 and lval 5 it gets (3, 5) and _left becomes 5.
			_seed = _update_left(_seed, new Change<TLeft>(_left, _left = lval), _right);
			this._on_op_completed();
		}

		public void on_right(TRight rval) {
			if (gate.try_enter((default, rval, false))) {
				process_right(rval);
			}
		}

		public void process_right(TRight rval) {
			_seed = _update_right(_seed, _left, new Change<TRight>(_right, _right = rval));
			this._on_op_completed();
		}

		void _on_op_completed() {
			_on_update_completed(_seed);
			// False means a queued op was handed back and the gate stays busy, so this thread
			// processes it, recursing through process_left or process_right until the queue
			// empties.
			if (!gate.try_exit(out var continue_with)) {
				if (continue_with.fromLeft) {
					process_left(continue_with.lval);
				} else {
					process_right(continue_with.rval);
				}
			}
		}

	}

	internal class ConcurrentOpGate<T> {
		private bool _is_busy;
		private readonly Queue<T> _op_queue = new Queue<T>();

		/// <summary>
		/// Checking and setting _is_busy under one lock ensures only one caller gets true.
		/// </summary>
		public bool try_enter(T op) {
			lock (_op_queue) {
				if(_is_busy) {
					_op_queue.Enqueue(op); return false;
				}
				_is_busy = true;				
			}
			return true;
		}

		/// <summary>
		/// Busy is cleared only when the queue is empty and under the same lock, so a racing
		/// try_enter is either queued and returned here or finds the gate free.
		/// </summary>
		public bool try_exit(out T continue_with) {
			lock (_op_queue) {
				if (_op_queue.Count > 0) {
					continue_with = _op_queue.Dequeue();
					return false;
				}
				_is_busy = false;
			}
			continue_with = default(T);
			return true;
		}

	}
}
