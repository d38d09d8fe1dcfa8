using System.Collections.Generic;

namespace briribex.api.core
{
    /// <summary>
    /// Mutable class to cache incoming updates, used by the client
    /// and by services to populate systematically similar updates
    /// without repeating code and causing memory churn.
    /// 
    /// If it does not expose its internals as readonly,
    /// you've created a memory leak ;)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class RawUpdate<T>
    {
        /// <summary>
        /// The lists are created once and afterwards only cleared, so one instance can be refilled
        /// for each batch.
        /// </summary>
        public RawUpdate()
        {
            is_reset = false;
            added_items = new List<T>();
            added_keys = new List<int>();
            changed_items = new List<T>();
            changed_keys = new List<int>();
            removed_keys = new List<int>();
        }

        public RawUpdate<T> MarkAsReset()
        {
            // Clear resets is_reset, so it must run before the flag is set. The other order would
            // leave a reset update that reports false.
            Clear();
            is_reset = true;
            return this;
        }

        public void Clear()
        {
            is_reset = false;
            added_items.Clear();
            added_keys.Clear();
            changed_items.Clear();
            changed_keys.Clear();
            removed_keys.Clear();
        }

        public bool is_reset { get; private set; }

        public List<T> added_items { get; }
        public List<int> added_keys { get; }

        public List<T> changed_items { get; }
        public List<int> changed_keys { get; }

        public List<int> removed_keys { get; }
    }
}
