using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace briribex.collections
{
    /// <summary>
    /// A list that reports its changes (what ObservableCollection&lt;T&gt; offers).
    /// </summary>
    public interface IObservableCollection<T> : IList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
    }
}

namespace pelvario.ui.utility
{
    /// <summary>
    /// An observable collection fed from a stream; disposing it ends the subscription.
    /// </summary>
    public interface IRXCollection<T> : briribex.collections.IObservableCollection<T>, System.IDisposable
    {
    }
}

namespace pelvario.ui.utility
{
    /// <summary>
    /// An observable collection kept from a keyed table that also answers lookups by key.
    /// </summary>
    public interface ITableUpdateCollection<T, TKey> : IRXCollection<T>
    {
        bool TryGetValue(TKey key, out T result);
    }
}
