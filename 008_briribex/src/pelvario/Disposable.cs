/*
 * Builds IDisposable objects from delegates, plus helpers that dispose and null a reference,
 * dispose and clear a list, or swap one disposable for another. The Create overloads nest: several
 * actions become several disposables, which are then folded into one. CreateDisposeOnce and the
 * ref helpers rely on nulling the reference so that a second call finds nothing to dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace pelvario {
    public static class Disposable {
        /// <summary>
        /// Runs the action on every Dispose call with no guard, so disposing twice runs it twice.
        /// </summary>
        private class AnonymousDisposable : IDisposable {
            Action _action;
            public AnonymousDisposable(Action a) => _action = a;
            public void Dispose() => _action?.Invoke();
        }

        private class FinalizeableAnonymousDisposable : IDisposable {
            private Action<bool> _action;
            public FinalizeableAnonymousDisposable(Action<bool> dispose) => _action = dispose;
            ~FinalizeableAnonymousDisposable() => Dispose(false);
            public void Dispose() {
                GC.SuppressFinalize(this);
                Dispose(true);
            }
            /// <summary>
            /// Receives true from Dispose and false from the finalizer, which Dispose suppresses;
            /// clearing _action makes any later call do nothing.
            /// </summary>
            protected virtual void Dispose(bool disposing) {
                _action?.Invoke(disposing);
                _action = null;
            }
        }

        public static IDisposable Create(Action a) => new AnonymousDisposable(a);
        public static IDisposable Create(Action<bool> a) => new FinalizeableAnonymousDisposable(a);

        public static IDisposable Create(params Action[] actions) => 
            Create(actions
                    .Select(a=>Create(a))
                    .ToArray());

        public static IDisposable Create(params IDisposable[] disposables) {
            // A single item is returned unwrapped; otherwise each item is disposed in order, and
            // exceptions are swallowed so one failure does not stop the rest. An empty array gives
            // a disposable that does nothing.
            return disposables.Length == 1 ? disposables.First() : Create( () => 
            {
                foreach (var item in disposables) {
                    try {
                        item?.Dispose();
                    } catch { }
                }
            });
        }

        public static IDisposable CreateDisposeOnce(Action a) {

            IDisposable dispose = Create(a);
            // The lambda captures the local, so the first call disposes it and sets it to null;
            // later calls see null and do nothing.
            return Create(() => Disposable.dispose(ref dispose));
        }

        public static IDisposable empty {
            get{ return Create(()=>{}); }
        }

        public static void dispose<T>(ref T item) where T : class, IDisposable
        {
            if (item != null)
                item.Dispose();
            item = null;
        }

        public static void dispose<T>(IList<T> items) where T : IDisposable
        {
            if(items != null)
            {
                foreach (var item in items)
                    item.Dispose();
                items.Clear();
            }
        }

        /// <summary>
        /// Unlike dispose, a second call finds null and throws ObjectDisposedException.
        /// </summary>
        public static void dispose_once<T>(ref T item) where T : class, IDisposable
        {
            if (item == null)
                throw new ObjectDisposedException("item");
            item.Dispose();
            item = null;
        }

        public static void replace<T>(ref T current, T newval)
            where T : IDisposable
        {
            if (current != null)
                current.Dispose();
            current = newval;
        }


        /// <summary>
        /// The collection is enumerated only when Dispose runs, so it sees the contents at that
        /// moment; items that are not IDisposable are skipped.
        /// </summary>
        public static IDisposable wrap_collection<T>(IEnumerable<T> collection)=>
            Create(()=> {
                foreach (var item in collection)
                    (item as IDisposable)?.Dispose();
            });

    }
}
