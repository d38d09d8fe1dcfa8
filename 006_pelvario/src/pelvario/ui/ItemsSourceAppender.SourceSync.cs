using System;
using System.Collections.Specialized;
using System.Linq;

namespace pelvario.ui
{
    public partial class ItemsSourceAppender
    {
        IDisposable _source_changes_sub;

        /// <summary>
        /// The main items follow Source: copied now and again on every change it reports.
        /// </summary>
        void _reset_source()
        {
            Disposable.dispose(ref _source_changes_sub);
            _copy_source();
            if (Source is INotifyCollectionChanged changes)
                _source_changes_sub = changes.Subscribe((s, e) => _copy_source());
        }

        void _copy_source()
        {
            _clear_source_wrapper();
            foreach (var item in Source?.Cast<object>() ?? Enumerable.Empty<object>())
                _source_wrapper.Add(item);
        }
    }
}
