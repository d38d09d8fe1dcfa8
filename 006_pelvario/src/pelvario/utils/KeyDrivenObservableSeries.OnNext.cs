using System;

namespace pelvario.utils
{
    internal partial class KeyDrivenObservableSeries<TKey, TValue>
    {
        /// <summary>
        /// A new key replaces the previous key's series: its values go on to the subscribers
        /// until the next key comes. Nothing happens after Dispose.
        /// </summary>
        public void OnNext(TKey key) {
            lock (_lock) {
                if (_is_disposed) return;
                Disposable.dispose(ref _current_key_sub);
                var subject = _value_subject;
                _current_key_sub = _selector(key).Subscribe(v => subject.OnNext(v));
            }
        }
    }
}
