using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace pelvario.ui.utility {
    /// <summary>
    ///     Beholds a sequence emitted by an <see cref="IObservable{T}"/> into a reusable collection.
    /// </summary>
    public partial class BeholderCollection<T> : ObservableCollection<T>, IDisposable {
        IDisposable? _dispose;

        public BeholderCollection(IObservable<IEnumerable<T>> o) {
            // The subscription lives until Dispose. Each emitted sequence goes to on_next.
            _dispose = o.Subscribe(on_next);
        }

        public void Dispose() {
            Disposable.dispose(ref _dispose);
        }
    }
}
