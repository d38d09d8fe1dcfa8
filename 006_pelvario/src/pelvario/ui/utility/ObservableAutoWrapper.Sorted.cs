using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using briribex.collections;

namespace pelvario.ui.utility
{
    public static partial class ObservableAutoWrapper
    {
        /// <summary>
        /// The items of source ordered by comparer, sorted again on every change of source.
        /// </summary>
        public static IReadOnlyObservableCollection<T> create_sorted_wrapper<T>(this IEnumerable<T> source, IComparer<T> comparer)
        {
            return new SortedWrapper<T>(source, comparer);
        }

        class SortedWrapper<T> : ObservableCollection<T>, IReadOnlyObservableCollection<T>
        {
            public SortedWrapper(IEnumerable<T> source, IComparer<T> comparer)
            {
                void sort()
                {
                    var sorted = source.OrderBy(i => i, comparer).ToList();
                    if (sorted.SequenceEqual(this)) return;
                    Clear();
                    foreach (var item in sorted) Add(item);
                }
                sort();
                if (source is INotifyCollectionChanged notifying) notifying.CollectionChanged += (s, e) => sort();
            }
        }
    }
}
