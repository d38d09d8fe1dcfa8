using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace pelvario.ui.utility
{
    /// <summary>
    /// The items of an observable source that pass the filter, in the source's order; rebuilt on
    /// every change of the source until disposed.
    /// </summary>
    internal class ObservableFilterCollection<T> : ObservableCollection<T>, IDisposable
    {
        readonly IEnumerable<T> _source;
        readonly Func<T, bool> _filter;

        public ObservableFilterCollection(IEnumerable<T> source, Func<T, bool> filter)
        {
            _source = source;
            _filter = filter;
            _refresh(null, null);
            if (_source is INotifyCollectionChanged n) n.CollectionChanged += _refresh;
        }

        void _refresh(object sender, NotifyCollectionChangedEventArgs e)
        {
            Clear();
            foreach (var item in _source.Where(_filter).ToList())
                Add(item);
        }

        public void Dispose()
        {
            if (_source is INotifyCollectionChanged n) n.CollectionChanged -= _refresh;
        }
    }
}
