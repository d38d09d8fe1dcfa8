using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace pelvario.collections
{
	/// <summary>
	/// A read-only view of an observable collection whose item type is not known to the reader.
	/// </summary>
	public interface IReadOnlyObservableCollectionEx : IEnumerable, INotifyCollectionChanged
	{
	}

	public interface IReadOnlyObservableCollectionEx<T> : IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged
	{
	}

	/// <summary>
	/// An ObservableCollection that can take a whole new content (SetItems) as a few moves,
	/// inserts and removals rather than a Reset, and several items at once (AddRange).
	/// </summary>
	public class ObservableCollectionEx<T> : ObservableCollection<T>, IObservableCollectionEx, IObservableCollectionEx<T>
	{
		public ObservableCollectionEx() { }

		public ObservableCollectionEx(IEnumerable<T> items) : base(items) { }

		/// <summary>
		/// Items not in the new content are removed; the rest are moved or inserted into its
		/// order. Nothing is raised when the order already matches.
		/// </summary>
		public void SetItems(IEnumerable<T> items)
		{
			var target = items.ToList();
			var keep = new HashSet<T>(target);
			for (var i = Count - 1; i >= 0; --i)
				if (!keep.Contains(this[i]))
					RemoveAt(i);
			for (var i = 0; i < target.Count; ++i)
			{
				if (i < Count && EqualityComparer<T>.Default.Equals(this[i], target[i]))
					continue;
				var at = IndexOf(target[i]);
				if (at > i)
					Move(at, i);
				else
					Insert(i, target[i]);
			}
			while (Count > target.Count)
				RemoveAt(Count - 1);
		}

		void IObservableCollectionEx.SetItems(IEnumerable items) => SetItems(items.Cast<T>());

		public void AddRange(IEnumerable<T> items)
		{
			foreach (var item in items)
				Add(item);
		}
	}
}
