using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace pelvario.utils
{
    /// <summary>
    /// A flags value (raw) seen through a mask: result holds the raw flags the mask lets through.
    /// The enum's underlying type must be int.
    /// </summary>
    internal class EnumMaskInt32<T> where T : struct, Enum
    {
        readonly BehaviorSubject<T> _result = new BehaviorSubject<T>(default(T));
        T _mask, _raw;

        public T mask { get => _mask; set { _mask = value; _update(); } }
        public T raw { get => _raw; set { _raw = value; _update(); } }
        public T result => _result.Value;

        /// <summary>
        /// The result now and after each change of it.
        /// </summary>
        public IObservable<T> observe_result() => _result.DistinctUntilChanged();

        void _update() => _result.OnNext((T)(object)((int)(object)_mask & (int)(object)_raw));
    }
}
