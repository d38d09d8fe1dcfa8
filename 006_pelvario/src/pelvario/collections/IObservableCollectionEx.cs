using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;

namespace pelvario.collections
{
	/// <summary>
	/// An observable collection that implements:
	/// - IList
	/// - INotifyCollectionChanged
	/// - IReadOnlyObservableCollectionEx
	/// - INotifyPropertyChanged
	/// </summary>
	public interface IObservableCollectionEx : 
		IList,
		INotifyCollectionChanged,
		IReadOnlyObservableCollectionEx,
		INotifyPropertyChanged
	{
		/// <summary>
		/// Update the contents of the collection.
		/// This differs from Clear() followed by AddRange() in 
		/// that it doesn't raise Reset under most conditions
		/// The collection will be left as is if all orders are consistent.
		/// </summary>
		void SetItems(IEnumerable items);
	}

	/// <summary>
	/// An observable collection with generic type parameter that implements:
	/// - IList
	/// - IList<T>
	/// - IReadOnlyList<T>
	/// - IReadOnlyObservableCollectionEx
	/// </summary>
	public interface IObservableCollectionEx<T> : 
		IList,
		IList<T>,
		INotifyCollectionChanged,
		IReadOnlyObservableCollectionEx<T>
	{
		/// <summary>
		/// Update the contents of the collection.
		/// This differs from Clear() followed by AddRange() in 
		/// that it doesn't raise Reset under most conditions
		/// The collection will be left as is if all orders are consistent.
		/// </summary>
		void SetItems(IEnumerable<T> items);

		/// <summary>
		/// Add one or more item to this collection.
		/// Raises a NotifyCollectionChanged event
		/// </summary>
		void AddRange(IEnumerable<T> items);
	}

}
