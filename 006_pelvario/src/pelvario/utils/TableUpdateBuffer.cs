/*
 * Table updates are buffered the same way. While any buffer or suspend request is open, incoming
 * updates are merged, using the key function, into a builder seeded from the last published
 * update. Releasing the last buffer request publishes the merged table only if it has added,
 * removed or changed rows. Subscribe hands the new observer a snapshot of the last update inside a
 * buffer request, so updates arriving meanwhile are held until release.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using briribex.api.core;

namespace pelvario.utils {
	/// <summary>
	/// A facility that allows to merge incremental updates into a single update to notify.
	/// This is a wrapper over subject that produces updates.
	/// </summary>
	internal class TableUpdateBuffer<T, TKey>: ISubjectBuffer<TableUpdate<T, TKey>>
	where TKey: System.IEquatable<TKey> {
		private struct BufferRequest: IDisposable {
			private readonly TableUpdateBuffer<T, TKey> _owner;

			public BufferRequest(TableUpdateBuffer<T, TKey> owner) { _owner = owner; }

			/// <summary>
			/// Each Dispose counts as one release of the shared counter, so the returned handle
			/// must be disposed once per call.
			/// </summary>
			public void Dispose() {
				lock(_owner) {
					if(--_owner._num_buffer_reqs == 0) {
						var agg_update = _owner._aggregator.to_table();
						_owner._aggregator = null;
						if(agg_update.changed.Any() || agg_update.added.Any() || agg_update.removed.Any())
							_owner._subject.OnNext(_owner._last_update = agg_update);
					}
				}
			}
		}

		private struct SuspensionRequest: IDisposable {
			private readonly TableUpdateBuffer<T, TKey> _owner;

			public SuspensionRequest(TableUpdateBuffer<T, TKey> owner) { _owner = owner; }

			/// <summary>
			/// Releasing the last suspension leaves the builder in place. The next OnNext merges
			/// into it and, with the count at zero, publishes the merged result and clears it.
			/// </summary>
			public void Dispose() { lock(_owner) { _owner._num_buffer_reqs--; } }
		}

		private readonly Subject<TableUpdate<T, TKey>> _subject = new Subject<TableUpdate<T, TKey>>();
		private readonly Func<T, TKey>                 _key;

		private readonly BufferRequest     _buffer_req;
		private readonly SuspensionRequest _suspension_req;

		private int _num_buffer_reqs;

		private TableUpdate<T, TKey>       _last_update;
		private TableUpdate<T, TKey>.Builder _aggregator;

		public TableUpdateBuffer(Func<T, TKey> key) {
			_key          = key;
			_last_update  = TableUpdate<T, TKey>.mk_empty(key);
			_buffer_req   = new BufferRequest(this);
			_suspension_req = new SuspensionRequest(this);
		}

		public IDisposable buffer_updates() {
			_on_buffer_request();
			return _buffer_req;
		}

		public IDisposable suspend_updates() {
			_on_buffer_request();
			return _suspension_req;
		}

		public IDisposable Subscribe(IObserver<TableUpdate<T, TKey>> observer) {
			using(buffer_updates()) {
				observer.OnNext(_last_update.as_snapshot());
				return _subject.Subscribe(observer);
			}
		}

		public void OnCompleted() {}
		public void OnError(Exception error) {}

		public void OnNext(TableUpdate<T, TKey> table) {
			lock(this) {
				if(_aggregator != null) {
					_aggregator.merge_table(table, _key);
					if(_num_buffer_reqs == 0) {
						_subject.OnNext(_last_update = _aggregator.to_table());
						_aggregator = null;
					}
				} else { _subject.OnNext(_last_update = table); }
			}
		}

		private void _on_buffer_request() {
			lock(this) {
				if(++_num_buffer_reqs == 1) {_aggregator = _last_update.to_builder(); }
			}
		}
	}
}
