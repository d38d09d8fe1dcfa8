using System;

namespace pelvario.utils
{
    /// <summary>
    /// A VersionContainer is a container which abstracts the concept of a version
    /// upon a particular type which is expensive to construct. The container may
    /// be used like the type which is contains to the elimination of recomputing
    /// the value oftentimes when it is the same, for this reason it should be
    /// marked as volatile and only used in a single thread context.
    /// </summary>
    /// <typeparam name="T">Type of the expensive contained object.</typeparam>
    internal class VersionContainer<T>
    {
        private readonly Func<T> _get_value;
        private ulong _version = 0;
        private T _last_value;
        /// <summary>
        /// Starting at MaxValue makes the first read differ from version 0, so the first access
        /// always computes the value.
        /// </summary>
        private ulong _last_read = ulong.MaxValue;

        public VersionContainer(Func<T> get_value) { _get_value = get_value; }

        // As the contained object is expensive the container treats it as an lvalue, for this
        // reason you should avoid doing mutations to the containee, rather, instead indicate
        // that the containee has mutated using the 'increment_version' method.
        public T value {
            get
            {
                // The delegate runs at most once per version, and only when value is read after a
                // change.
                if (_last_read != _version)
                {
                    _last_read = _version;
                    _last_value = _get_value();
                }
                return _last_value;
            }
        }

        /// <summary>
        /// Call after the source has changed; the next read of value recomputes it.
        /// </summary>
        public void increment_version() { ++_version; }
    }
}
