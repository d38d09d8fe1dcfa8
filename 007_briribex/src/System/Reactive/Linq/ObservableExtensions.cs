/*
 * Rx helper operators for IObservable sequences. They reduce bursts of values to a heartbeat or to
 * the latest value, and race a source against a delayed fallback to get a first value within a
 * timeout. They also adapt delegates and add/remove callbacks into observables, including
 * throttles that emit the first value at once and the latest one after each wait. Further helpers
 * pair values with their predecessors, share one source with a ref-counted replay, switch between
 * inner sequences one at a time, and fan out or replace subscriptions.
 */
using System;
using System.Linq;
using System.Collections.Immutable;
using System.Threading.Tasks;

namespace System.Reactive.Linq
{
	public static class ObservableExtensions
	{
		// Convert an observable of T to an observable of bool.
		// Emit true for every time T emits, and emit false after a duration if T has not emitted any new values.
		// Only changes to true/false are propagated forward.
		public static IObservable<bool> AsHeartbeat<T>(this IObservable<T> source, TimeSpan duration)
		{
			// Throttle emits only after the source has been quiet for duration. With a 2s duration
			// and values at 0s and 1s, true comes at 0s, the repeat at 1s is dropped, and false
			// comes at 3s.
			var timeout = source.Throttle(duration).Select(_ => false);
			var events = source.Select(_ => true);
			return timeout.Merge(events).DistinctUntilChanged();
		}

		public static IObservable<T> BufferLatest<T>(this IObservable<T> source, TimeSpan throttle)
		{
			// Empty windows are dropped, and a window holding a, b, c emits only c.
			return source.Buffer(throttle).Where(vals => vals.Count > 0).Select(vals => vals[vals.Count - 1]);
		}

		public static IObservable<(T1,T2)> CombineLatest<T1,T2>(this IObservable<T1> source, IObservable<T2> second) 
			=> source.CombineLatest(second, (v1,v2)=>(v1,v2));

		public static async Task<(T value, bool success)> FirstAsyncTask<T>(this IObservable<T> source, TimeSpan timeout)
			where T : class
		{
			// A delayed (default, false) tuple races the source, and FirstAsync takes whichever
			// arrives first. If the source completes empty, Merge still waits for the fallback, so
			// the task ends with success false after the timeout.
			return await source
				.Select(val => (val, success: true))
				.Merge(
					Observable.Return((value: default(T), success: false))
						.Delay(timeout)
				)
				.FirstAsync();
		}

		public static async Task<(T value, bool success)> FirstAsyncTask<T>(this IObservable<T> source, Func<T, bool> predicate, TimeSpan timeout)
			where T : class
		{
			// Values that fail the predicate never win the race.
			return await source.Where(predicate)
				.Select(val => (val, success: true))
				.Merge(
					Observable.Return((value: default(T), success: false))
						.Delay(timeout)
				)
				.FirstAsync();
		}

		public static async Task<(TResult value, bool success)> FirstAsyncTask<T, TResult>(this IObservable<T> source, Func<T, bool> predicate, Func<T, TResult> selector, TimeSpan timeout)
			where T : class
		{
			// The selector runs only on the first matching value.
			return await source.Where(predicate)
				.Select(val => (selector(val), success: true))
				.Merge(
					Observable.Return((value: default(TResult), success: false))
						.Delay(timeout)
				)
				.FirstAsync();
		}

		public static IObservable<T> FromAction<T>(ref Action<T> event_source)
		{
			// The caller's delegate is given one forwarder to the subscribers' handlers, so raising
			// it reaches every current subscriber.
			Action<T> handlers = null;
			event_source += value => handlers?.Invoke(value);
			// Handlers are added on subscribe and removed on dispose, so invoking event_source
			// with no subscribers does nothing.
			return Observable.FromEvent<Action<T>, T>(
				cb => handlers += cb,
				cb => handlers -= cb
			);
		}

		public static IObservable<T> FromEvent<T>(Action<Action> add_handler, Action<Action> remove_handler, Func<T> selector)
		{
			return Observable.Create<T>(o =>
			{
				// The handler ignores the event's data and pulls a fresh value from selector.
				// Calling it before add_handler gives each subscriber the current value at once.
				Action handler = () => o.OnNext(selector());
				handler();
				add_handler(handler);
				return pelvario.Disposable.Create(() => remove_handler(handler));
			});
		}

		public static IObservable<T> FromEventThrottle<T>(Action<Action<T>> add_handler, Action<Action<T>> remove_handler, TimeSpan throttle)
		{
			// The add/remove pair is adapted into the IDisposable-returning form of the overload
			// below.
			return FromEventThrottle<T>(
				cb =>
				{
					add_handler(cb);
					return pelvario.Disposable.Create(() => remove_handler(cb));
				},
				throttle
			);
		}

		public static IObservable<T> FromEventThrottle<T>(Func<Action<T>, IDisposable> add_handler, TimeSpan throttle)
		{
			return Observable.Create<T>(o =>
			{
				// This state is per subscription and is shared by every invocation of cb.
				T last_value = default(T);
				bool busy = false;
				bool dirty = false;

				Action<T> cb = async (value) =>
				{
					last_value = value;
					// The first value is emitted at once, and values that arrive during the wait
					// only overwrite last_value and set dirty. With a 100ms throttle and values a,
					// b, c at 0, 30 and 60ms, a is emitted at 0ms and c at 100ms, while b is never
					// emitted.
					if (busy)
					{
						dirty = true;
					}
					else
					{
						busy = true;
						do
						{
							dirty = false;
							o.OnNext(last_value);
							await Task.Delay(throttle);
						}
						while (dirty);
						busy = false;
					}
				};

				// The disposable from add_handler is what ends the subscription.
				return add_handler(cb);
			});
		}

		public static IObservable<TResult> FromEventThrottle<T, TResult>(
			Action<Action<T>> add_handler,
			Action<Action<T>> remove_handler,
			Func<T, TResult> selector,
			TimeSpan throttle
		)
		{
			return FromEventThrottle<T, TResult>(
				cb =>
				{
					add_handler(cb);
					return pelvario.Disposable.Create(() => remove_handler(cb));
				},
				selector,
				throttle
			);
		}

		public static IObservable<TResult> FromEventThrottle<T, TResult>(
			Func<Action<T>, IDisposable> add_handler,
			Func<T, TResult> selector,
			TimeSpan throttle
		)
		{
			return Observable.Create<TResult>(o =>
			{
				T last_value = default(T);
				bool busy = false;
				bool dirty = false;

				Action<T> cb = async (value) =>
				{
					last_value = value;

					if (busy)
					{
						dirty = true;
					}
					else
					{
						busy = true;
						do
						{
							// The selector runs only at emission time, on the latest raw value, so
							// skipped values never reach it.
							var last_value_selected = selector(last_value);
							dirty = false;
							o.OnNext(last_value_selected);
							await Task.Delay(throttle);
						}
						while (dirty);
						busy = false;
					}
				};

				return add_handler(cb);
			});
		}

		public static IObservable<(TSource last, TSource next)> PairWithPrevious<TSource>(this IObservable<TSource> source)
			=> source.PairWithPrevious(default(TSource));

		public static IObservable<(TSource last, TSource next)> PairWithPrevious<TSource>(this IObservable<TSource> source, TSource default_value)
			=> source.Scan((default_value, default_value), (last, next) => (last.Item2, next));

		public static IObservable<T> RefCountReplay<T>(this IObservable<T> source, int buffer_size)
		{
			if (buffer_size < 0) throw new ArgumentException("Buffer size is less than zero.", nameof(buffer_size));
			// A zero-size buffer needs no replay, so plain Publish().RefCount() is used.
			if (buffer_size == 0) return source.Publish().RefCount();

			// The counter and ReplaySubject are shared by all subscriptions. The subject outlives
			// disconnection, so a later subscriber still receives the retained values before the
			// source is subscribed again.
			int num_subscribers = 0;
			var replay = new Subjects.ReplaySubject<T>(buffer_size);
			IDisposable source_sub = null;
			return Observable.Create<T>(o =>
			{
				// The observer is attached to the replay before the source is connected, so it
				// also sees values the source emits synchronously during Subscribe.
				var sub = replay.Subscribe(o);
				if (System.Threading.Interlocked.Increment(ref num_subscribers) == 1)
				{
					source_sub = source.Subscribe(replay);
				}
				return pelvario.Disposable.Create(() =>
				{
					sub.Dispose();
					if (System.Threading.Interlocked.Decrement(ref num_subscribers) == 0)
					{
						source_sub.Dispose();
					}
				});
			});
		}

		public static IObservable<TResult> SelectManyInSeries<TSource, TResult>(this IObservable<TSource> source, Func<TSource, IObservable<TResult>> select_next)
		{
			return Observable.Create<TResult>(o =>
			{
				// Each outer value disposes the previous inner subscription before subscribing the
				// next, so only the latest inner sequence forwards values. A null inner sequence
				// leaves nothing subscribed, and only the OnNext of inner sequences is forwarded.
				var locker = new object();
				bool is_disposed = false;
				IDisposable inner_sub = null;
				IDisposable outer_sub = source.Subscribe(value =>
				{
					lock(locker)
					{
						// After disposal, outer values that arrive late start no new inner
						// subscription.
						if (!is_disposed)
						{
							inner_sub?.Dispose();
							inner_sub = select_next(value)?.Subscribe(o.OnNext);
						}
					}
				});

				return pelvario.Disposable.Create(() =>
				{
					IDisposable a, b;
					lock (locker)
					{
						is_disposed = true;
						// The references are taken under the lock and disposed outside it.
						a = outer_sub; outer_sub = null;
						b = inner_sub; inner_sub = null;
					}
					a?.Dispose();
					b?.Dispose();
				});
			});
		}

		public static IObservable<T> StartWith<T>(this IObservable<T> source, Func<T> get_value)
		{
			return Observable.Create<T>(o =>
			{
				// get_value runs on each subscription, not when the operator is built.
				o.OnNext(get_value());
				return source.Subscribe(o);
			});
		}

		public static IObservable<T> StartWith<T>(this IObservable<T> source, Func<T> get_value, Func<bool> can_get_value)
		{
			return Observable.Create<T>(o =>
			{
				// can_get_value is checked on each subscription, and the initial value is skipped
				// when it returns false.
				if (can_get_value()) o.OnNext(get_value());
				return source.Subscribe(o);
			});
		}

		public static IDisposable Subscribe<T>(this IObservable<T> source, params IObserver<T>[] observers)
		{
			// Each notification is passed to the observers in array order.
			return source.Subscribe(
				value => { for (int i = 0; i < observers.Length; i++) observers[i].OnNext(value); },
	            error => { for (int i = 0; i < observers.Length; i++) observers[i].OnError(error); },
	            () => { for (int i = 0; i < observers.Length; i++) observers[i].OnCompleted(); }
			);
		}

		public static IDisposable SubscribeEach<T>(this IObservable<T> source, Func<T,IDisposable> subscribe_value)
		{
			IDisposable value_sub = null;
			var source_sub = source.Subscribe(value =>
			{
				// The previous per-value subscription is disposed before the next one is created,
				// so at most one is alive at a time.
				pelvario.Disposable.dispose(ref value_sub);
				value_sub = subscribe_value(value);
			});

			return pelvario.Disposable.Create(() =>
			{
				pelvario.Disposable.dispose(ref source_sub);
				pelvario.Disposable.dispose(ref value_sub);
			});
		}

		public static IObservable<TResult> TrySelect<T,TResult>(this IObservable<T> source, Func<T,(TResult value, bool success)> try_select)
		{
			// Tuples with success false are dropped, and only the values of the others pass
			// through.
			return source.Select(try_select).Where(ts => ts.success).Select(ts => ts.value);
		}
	}
}
