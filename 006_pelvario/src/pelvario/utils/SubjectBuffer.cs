/*
 * Forwards pushed values to subscribers unless a buffer or suspend request is open. While one is,
 * values are folded by the aggregate function, which by default keeps the latest. When the last
 * buffer request is released, the folded value is published once, if anything arrived. Subscribe
 * first replays the last published value when no request is open.
 */
using System;
using System.Reactive.Subjects;
using System.Threading;

namespace pelvario.utils {
	internal class SubjectBuffer<T>: ISubjectBuffer<T> {
		private class Aggregator {
			private readonly Func<T, T, T> _aggregate;

			public Aggregator(T seed, Func<T, T, T> aggregate) {
				result     = seed;
				_aggregate = aggregate;
			}

			public T          result { get; private set; }
			public bool is_merged { get; private set; }

			public void reset(T seed) {
				result    = seed;
				is_merged = false;
			}

			public void merge(T value) {
				is_merged = true;
				result    = _aggregate(result, value);
			}
		}

		private readonly Aggregator _aggregator;
		private readonly Subject<T> _subject = new Subject<T>();

		private int _n_buffer_reqs;
		private T   _last_value;

		public SubjectBuffer(T seed=default(T)): this(seed, (curr, next) => next) {}

		public SubjectBuffer(T seed, Func<T, T, T> aggregate) { _aggregator = new Aggregator(seed, aggregate); }

		public IDisposable buffer_updates() {
			lock(this) {
				// Only the first request reseeds the fold with the last published value. For
				// example, with 5 last published, 7 and 9 arrive and release publishes 9 once.
				if(++_n_buffer_reqs == 1) {_aggregator.reset(_last_value); }
			}

			return Disposable.Create(() => {
				lock(this) {
					if(--_n_buffer_reqs == 0 && _aggregator.is_merged) {
						_subject.OnNext(_last_value = _aggregator.result);
					}
				}

			});
		}


		public IDisposable suspend_updates() {
			Interlocked.Increment(ref _n_buffer_reqs);
			// Release only decrements, so values merged during a suspension are not published by
			// it.
			return Disposable.Create(() => Interlocked.Decrement(ref _n_buffer_reqs));
		}

		public IDisposable Subscribe(IObserver<T> observer) {
			lock(this) {
				if(_n_buffer_reqs == 0) { observer.OnNext(_last_value); }
				return _subject.Subscribe(observer);
			}
		}

		public void OnCompleted() {}
		public void OnError(Exception error) {}

		public void OnNext(T value) {
			lock(this) {
				if(_n_buffer_reqs == 0) {
					_subject.OnNext(_last_value = value);
					return;
				}

				_aggregator.merge(value);
			}
		}
	}
}
