/*
 * A collection interface that re-declares Count to settle the clash between ICollection and the
 * read-only observable collection.
 */
using System.Collections.Generic;
using System.Collections;
using System.Collections.Immutable;

namespace briribex.collections {
	internal interface IObservableCollectionAddRemoveOnly<T> : ICollection<T>, IReadOnlyObservableCollection<T> {
		new int Count { get; }

	}
}
