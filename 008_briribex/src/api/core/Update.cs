using System;
using System.Collections.Generic;
using System.Linq;

namespace briribex.api.core
{
    /// <summary>
    /// A simple tuple that represents the changes of an object.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public readonly struct Change<T>
    {
        /// <summary> The previous state (exists) </summary>
        public readonly T Old;

        /// <summary> New state (exists) </summary>
        public readonly T New;

        /// <summary> Creates a change. </summary>
        public Change(T o, T n)
        {
            Old = o;
            New = n;
        }


        /// <summary>
        /// Produces a new change of the same type, with the product of merging the changes of two changes.
        /// This uses Change types that do not necessarily come from the same table-like original sequences we know.
        /// </summary>
        /// <param name="newer"></param>
        /// <returns></returns>
        public Change<T> merge(Change<T> newer)
        {
            // Keeps the earliest Old and the latest New. For example, {a=>b} merged with {b=>c}
            // gives {a=>c}.
            return new Change<T>(this.Old, newer.New);
        }

        /// <summary>
        /// Deconstructs this object into a key-value pair, useful for easier code readability.
        /// 
        /// <example>
        /// foreach(var (o, n) in changes) print($"{o}->{n}")
        /// </example>
        /// </summary>
        /// <param name="Old"></param>
        /// <param name="New"></param>
        public void Deconstruct(out T Old, out T New)
        {
            Old = this.Old;
            New = this.New;
        }

        public override string ToString()
        {
            // Doubled braces print literally, so a change from a to b prints as {a=>b}.
            return $"{{{Old}=>{New}}}";
        }
    };

    /// <summary>
    /// Reports the changes that just happened to a keyed enumerable, typically a list of objects available via a service stream.
    /// This uses an immutable hash for efficient and simple population of the 'change' collection when an item is modified multiple times.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TKey"></typeparam>
    public class Update<T, TKey> where TKey : IEquatable<TKey>
    {
        private readonly Func<T, TKey> _key;
        internal Update(IEnumerable<T> all, IEnumerable<T> added, IEnumerable<Change<T>> changes, IEnumerable<T> removed, Func<T, TKey> key_extractor)
        {
            // Null sequences become empty, but all is kept as given and may be null.
            this.added = added ?? new T[] { };
            this.removed = removed ?? new T[] { };
            this.changes = changes ?? new Change<T>[0];
            this.all = all;
            this._key = key_extractor;
        }

        /// <summary>
        /// Creates an update without any items or changes.
        /// </summary>
        /// <param name="key_extractor"></param>
        /// <returns></returns>
        public static Update<T, TKey> empty(Func<T, TKey> key_extractor)
        {
            return new Update<T, TKey>(new T[] { }, new T[] { }, new Change<T>[] { }, new T[] { }, key_extractor);
        }

        /// <summary>
        /// Produces a new update, with the product of merging the changes of two updates.
        /// This is a normal product, despite creating a new object.
        /// </summary>
        /// <param name="next"></param>
        /// <returns></returns>
        public Update<T, TKey> merge(Update<T, TKey> next)
        {
            // Adds and removes are keyed so each key appears at most once. A later value for a key
            // overwrites an earlier one.
            var pending_adds = new KeyedValueSet<TKey, T>(added, _key);
            var pending_changes = changed as ChangeDict<T, TKey> ?? new ChangeDict<T, TKey>(changes, _key);

            //Copied so this update's own sets are left as they are.
            var pending_removes = new KeyedValueSet<TKey, T>(removed, _key);

            foreach (var item in next.added)
            {
                //It was added (pending in prior merge)//
                var key = _key(item);

                // Removed earlier and now added again, the pair becomes one change from the
                // removed value to the new one. For example, removing B and then adding B2 gives
                // {B=>B2}.
                if (pending_removes.Remove(key, out T removed_item))
                {
                    //We were removing it.
                    //We now want to add it.
                    //This is as if we saw the item change.
                    //We use out of order positive 'change'
                    //update approach because it makes us easier
                    //to detect state changes.
                    pending_changes.AddOrMerge(new Change<T>(removed_item, item));
                    continue;
                }


                // Otherwise it is a plain add, replacing any pending add with the same key.
                pending_adds[key] = item;
                continue;
            }


            foreach (var item in next.changes)
            {
                // A change to an item still pending as an add stays an add holding the newest
                // value. Consumers therefore never see a change for an item they were not yet told
                // was added.
                var key = _key(item.Old);
                //It was added in prior change, update the add not the change.
                if (!pending_adds.Replace(key, item.New))
                {
                    pending_changes.AddOrMerge(item);
                }
            }


            foreach (var item in next.removed)
            {
                //It was added, remove our add
                var key = _key(item);

                //If we don't know about it, try to vacuum it from pending_changes, then pending_removes
                if (!pending_adds.Remove(key))
                {
                    // Removing a pending add cancels it entirely: add A, change A to A2, then
                    // remove A2 nets to nothing. A removed pending change reports its Old, the
                    // state consumers last saw.
                    pending_removes[key] =
                        pending_changes.TryRemove(key, out var pending_change) ? pending_change.Old : item;
                }
            }

            // The merged update takes next's full state and this update's key extractor, which was
            // also used for next's items above.
            return new Update<T, TKey>(next.all, pending_adds, pending_changes, pending_removes, this._key);
        }

        public IEnumerable<T> all { get; }
        public IEnumerable<T> added { get; }
        public IEnumerable<Change<T>> changes { get; }
        public IEnumerable<T> changed => changes.Select(c => c.New);
        public IEnumerable<T> removed { get; }

        /// <summary>
        /// For a reader (sparkcmd tail): the rows added, changed ({old=>new}) and removed.
        /// </summary>
        public override string ToString() => $"added: [{string.Join(", ", added)}] changed: [{string.Join(", ", changes)}] removed: [{string.Join(", ", removed)}]";

        public TKey key(T t)
        {
            return _key(t);
        }

        internal Func<T, TKey> key_extractor { get { return _key; } }
    }

    internal class KeyedValueSet<TKey, TValue> : IEnumerable<TValue>
    {
        private readonly Dictionary<TKey, TValue> _cache =
            new Dictionary<TKey, TValue>();
        /// <summary>
        /// When input items share a key, the last one is kept.
        /// </summary>
        public KeyedValueSet(IEnumerable<TValue> value, Func<TValue, TKey> key)
        {
            foreach(var item in value)
            {
                _cache[key(item)] = item;
            }
        }

        public TValue this[TKey key]
        {
            set { _cache[key] = value; }
        }

        public bool Remove(TKey key) { return _cache.Remove(key); }

        public bool Remove(TKey key, out TValue value)
        {
            // When the key is absent, value is default and nothing is removed.
            return _cache.TryGetValue(key, out value) && _cache.Remove(key);
        }

        /// <summary>
        /// Only overwrites an existing key and never adds one.
        /// </summary>
        public bool Replace(TKey key, TValue value)
        {
            if(_cache.ContainsKey(key))
            {
                _cache[key] = value;
                return true;
            }
            return false;
        }

        public IEnumerator<TValue> GetEnumerator()
        {
            // Items come out in the dictionary's order, not in input order.
            return _cache.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal class ChangeDict<T, TKey> : IEnumerable<Change<T>>
    {
        private Dictionary<TKey, Change<T>> _changes;
        private Func<Change<T>, TKey> _key;

        public ChangeDict(IEnumerable<Change<T>> changes, Func<T, TKey> key) 
        {
            // Changes are keyed by the key of their New value.
            _key = (x) => key(x.New);
            // ToDictionary throws ArgumentException when two input changes share a key.
            _changes = changes.ToDictionary(_key);
        }

        public Change<T>? AddOrMerge(Change<T> newer)
        {
            var key = _key(newer);

            if(_changes.TryGetValue(key, out var pending_change))
            {
                //merge the two changes into one.
                _changes[key] = pending_change.merge(newer);
                // Returns the change as it was before merging, or null when the key was new.
                return pending_change;
            }
            else
            {
                //or add this new change.
                _changes.Add(key, newer);
                return null;
            }
        }

        public bool Remove(TKey key) { return _changes.Remove(key); }

        public bool TryRemove(TKey key, out Change<T> result)
        {
            return _changes.TryGetValue(key, out result) && _changes.Remove(key);
        }

        public IEnumerator<Change<T>> GetEnumerator()
        {
            return _changes.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _changes.Values.GetEnumerator();
        }
    }

    internal class LegacyTableUpdate<T, TKey> where TKey : IEquatable<TKey>
    {
        public LegacyTableUpdate(TableUpdate<T, TKey> update)
        {
            this.state = update.state;
            // Each change is flattened into a removal of Old and an addition of New, so this form
            // carries no separate change list.
            this.added = update.added.Concat(update.changes.Select(t => t.New));
            this.removed = update.removed.Concat(update.changes.Select(t => t.Old));
        }

        public IReadOnlyDictionary<TKey, T> state { get; }
        public IEnumerable<T> added { get; }
        public IEnumerable<T> removed { get; }
    }
}
