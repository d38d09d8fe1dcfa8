using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace briribex.collections {
	/// <summary>
	/// A list that can be watched but not changed through this view; ObservableCollection already
	/// has every member, so a subclass only has to name the interface.
	/// </summary>
	public interface IReadOnlyObservableCollection<T> : IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged { }
}
