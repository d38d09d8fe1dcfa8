using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace pelvario.ui.utility
{
    // More of ObservableAutoWrapper (ObservableAutoWrapper.cs): two collections kept equal both ways.
    public static partial class ObservableAutoWrapper
    {
        /// <summary>
        /// Fills b with the items of a, then copies every later change of either collection to the other
        /// (the changed one is copied whole) until disposed.
        /// </summary>
        public static IDisposable connect_two_way<T>(ObservableCollection<T> a, ObservableCollection<T> b)
        {
            var copying = false;
            void copy(ObservableCollection<T> from, ObservableCollection<T> to)
            {
                if (copying) return;
                copying = true;
                try
                {
                    to.Clear();
                    foreach (var item in from) to.Add(item);
                }
                finally { copying = false; }
            }
            NotifyCollectionChangedEventHandler a_changed = (s, e) => copy(a, b), b_changed = (s, e) => copy(b, a);
            copy(a, b);
            a.CollectionChanged += a_changed;
            b.CollectionChanged += b_changed;
            return Disposable.Create(() =>
            {
                a.CollectionChanged -= a_changed;
                b.CollectionChanged -= b_changed;
            });
        }
    }
}
