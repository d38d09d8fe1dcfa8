namespace pelvario
{
    /// <summary>
    /// A container class that wraps a reference type and uses dirtyness flags
    /// to track whether the value that changed.
    /// </summary>
    class RefValueContainer<T> where T : class
    {
        readonly object _lock = new object();
        T _value;
        bool _is_dirty;

        /// <summary>
        /// Returns the value only once per write or mark_dirty, and null otherwise. A stored null
        /// cannot be told apart from no change.
        /// </summary>
        public T read_new_value()
        {
            lock (_lock)
            {
                if (_is_dirty)
                {
                    _is_dirty = false;
                    return _value;
                }

                return null;
            }
        }

        public void write_value(T value)
        {
            lock (_lock)
            {
                _is_dirty = true;
                _value = value;
            }
        }

        /// <summary>
        /// Makes the next read return the current value again even though nothing new was written.
        /// </summary>
        public void mark_dirty()
        {
            lock (_lock)
            {
                _is_dirty = true;
            }
        }
    }
}
