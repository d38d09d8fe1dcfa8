using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using pelvario.ui;
using pelvario.utils;

namespace pelvario.spark
{
    /// <summary>
    /// The order book's sort: the columns sorted by, in order, as saved criteria and as the row
    /// comparer (ties go by order key). Equal to another sort or to a criteria list with the same
    /// criteria.
    /// </summary>
    internal sealed class OrderBookSortingData : IEquatable<IReadOnlyList<SortingCriteria>>
    {
        public OrderBookSortingData(IEnumerable<ICVOrderBookColumn> columns)
        {
            var cols = columns.ToList();
            sorting_criterion = cols.Select(c => new SortingCriteria(c.key.ToString(), c.SortDirection == ListSortDirection.Ascending)).ToList();
            comparer = new ComparerBuilder<OrderBookRowVM>(cols.Select(c => c.SortDirection == ListSortDirection.Descending ? c.comparer.reverse() : c.comparer))
                           .add(OrderBookRowVM.key_comparer).to_comparer();
        }

        public IReadOnlyList<SortingCriteria> sorting_criterion { get; }
        public IComparer<OrderBookRowVM> comparer { get; }

        public bool Equals(IReadOnlyList<SortingCriteria> other) => other != null && sorting_criterion.SequenceEqual(other);
        public override bool Equals(object obj) => obj is OrderBookSortingData d ? Equals(d.sorting_criterion) : Equals(obj as IReadOnlyList<SortingCriteria>);
        public override int GetHashCode() => sorting_criterion.Aggregate(0, (h, c) => HashCode.Combine(h, c));
        public override string ToString() => string.Join(", ", sorting_criterion);
    }
}
