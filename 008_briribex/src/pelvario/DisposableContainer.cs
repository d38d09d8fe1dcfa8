/*
 * Holds one disposable at a time: replace disposes the current one before storing the new one, and
 * Dispose disposes it and clears the slot.
 */
using System;

namespace pelvario {
    class DisposableContainer : IDisposable {
        IDisposable _dispose;

        public DisposableContainer() {}
        public DisposableContainer(IDisposable dispose) => _dispose = dispose;

        public void replace(IDisposable dispose) => Disposable.replace(ref _dispose, dispose);

        public void Dispose() => Disposable.dispose(ref _dispose);
    }
}
