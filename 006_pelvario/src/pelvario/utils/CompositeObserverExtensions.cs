/*
 * Adds a delegate to a CompositeObserver as an OnNext-only observer, wrapped in an Rx
 * AnonymousObserver.
 */
using System;
using System.Reactive;

namespace pelvario.utils
{
    internal static class CompositeObserverExtensions {
        public static void Add<T>(this CompositeObserver<T> composite_observer, Action<T> on_next) {
            composite_observer.Add(new AnonymousObserver<T>(on_next));
        }
    }
}
