/*
 * Buckets values into groups by the key function and reference-counts each distinct value inside
 * its group, so the common group exists only while exactly one key is present. Direct add, remove
 * and clear calls change the groups at once and raise either common_value_group_changed, when the
 * single group appears, disappears or changes key, or common_values_changed, when the values of an
 * unchanged single group change. While a deferral handle is open, calls are only tallied in two
 * pending count maps. When the last handle is disposed, the tallies are replayed onto the groups
 * and one combined event is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using briribex.collections;
using pelvario.collections;

namespace briribex.utils
{
    // Observes a group of T values and maintains a dictionary of distinct values
    //   (key -> value collection of key, fires events as needed when the dictionary
    //   or the single common key-value pair (if any) changes.
    internal class CommonValueGroupMonitor<T, TKey> where TKey : class
    {
        private readonly IEqualityComparer<TKey> _key_comparer;
        private readonly IEqualityComparer<T>    _value_comparer;

        /// <summary>
        /// One reference-count map per key, holding the distinct values seen for that key. A key is
        /// present only while its map is non-empty, because both remove paths delete emptied maps.
        /// </summary>
        private readonly Dictionary<TKey, RefCountMap<T>> _value_groups;

        /// <summary>
        /// A view over _value_groups that exposes each group's counted values (its map's Keys)
        /// rather than the map itself.
        /// </summary>
        public IReadOnlyDictionary<TKey, IReadOnlyCollection<T>> distinct_value_groups { get; }

        /// <summary>
        /// Null unless TryGetSingle succeeds on the groups, so with zero groups or with two or more
        /// groups there is no common group.
        /// </summary>
        public KeyValuePair<TKey, IReadOnlyCollection<T>>? common_value_group
        {
            get
            {
                if(!distinct_value_groups.TryGetSingle(out KeyValuePair<TKey, IReadOnlyCollection<T>> res))
                    return null;
                return res;
            } 
        }
        
        private readonly Func<T, TKey> _key;

        public CommonValueGroupMonitor(Func<T, TKey> key)
            : this(key, EqualityComparer<TKey>.Default, EqualityComparer<T>.Default)
        {
        }

        public CommonValueGroupMonitor(Func<T, TKey> key, IEqualityComparer<TKey> key_comparer, IEqualityComparer<T> value_comparer)
        {
            _key = key;
            _key_comparer = key_comparer;
            _value_comparer = value_comparer;

            _deferred_adds = new RefCountMap<T>(value_comparer);
            _deferred_removes = new RefCountMap<T>(value_comparer);

            _value_groups = new Dictionary<TKey, RefCountMap<T>>(key_comparer);

            distinct_value_groups = new MappedDictionary<TKey, RefCountMap<T>, IReadOnlyCollection<T>>(
                _value_groups,
                rcm => rcm.Keys);
        }

        /// <summary>
        /// Raised with the new common group, or with null when there stops being one.
        /// </summary>
        public event Action<KeyValuePair<TKey, IReadOnlyCollection<T>>?> common_value_group_changed;
        /// <summary>
        /// Raised with the removed and added values when the common group keeps its key but its
        /// contents change.
        /// </summary>
        public event Action<(IReadOnlyCollection<T> removed, IReadOnlyCollection<T> added)> common_values_changed;

#region mutators

        public void add(T value)
        {
            // A pending remove of the same value is cancelled first, so an add that follows a
            // remove during deferral nets out to nothing.
            if(_is_deferred)
            {
                // don't bother to decrement "removes" past 0
                if(!_deferred_removes.decrement(value))
                    _deferred_adds.increment(value);

                return;
            }

            var key = _key(value);
            
            if(_value_groups.TryGetValue(key, out var rcm))
            {
                // Only the single-group case reports value changes, because with two or more
                // groups there is no common group to describe.
                if(rcm.increment_adds_key(value) && _value_groups.Count == 1)
                {
                    common_values_changed?.Invoke((Array.Empty<T>(), new[] { value }));
                }     
            }
            else
            {
                _value_groups.Add(key, rcm = new RefCountMap<T>(_value_comparer));
                
                rcm.increment(value);
                
                // Going from 0 to 1 group creates a common group. Going from 1 to 2 destroys it.
                // With three or more groups no event is needed, since the common group was already
                // null.
                if(_value_groups.Count == 1)
                {
                    common_value_group_changed?.Invoke(distinct_value_groups.First());
                }
                else if(_value_groups.Count == 2)
                {
                    common_value_group_changed?.Invoke(null);
                }
            }
        }

        public void remove(T value)
        {
            if(_is_deferred)
            {
                // don't bother to decrement "adds" past 0
                if(!_deferred_adds.decrement(value))
                    _deferred_removes.increment(value);
                
                return;
            }
            
            var key = _key(value);
            
            // A value whose key has no group, or whose decrement reports false, changes nothing
            // and raises no event.
            if(_value_groups.TryGetValue(key, out var rcm) && rcm.decrement_removes_key(value))
            {
                // An emptied group is dropped. If one group remains, it becomes the common group;
                // for example, groups K1 and K2 minus the last K2 value report K1.
                if(rcm.Count == 0)
                {
                    _value_groups.Remove(key);
                    if(_value_groups.Count == 0)
                        common_value_group_changed?.Invoke(null);
                    else if(_value_groups.Count == 1)
                        common_value_group_changed?.Invoke(distinct_value_groups.First());
                }
                else if(_value_groups.Count == 1)
                {
                    common_values_changed?.Invoke((new[] { value }, Array.Empty<T>()));
                }
            }
        }

        public void clear()
        {
            if(_is_deferred)
            {
                _deferred_adds.Clear();
                _deferred_removes.Clear();
                _reset_requested = true;
                return;
            }

            // Only a monitor with exactly one group had a common group, so only that case raises
            // events: first an empty values change, then null for the group.
            if(_value_groups.Count == 1)
            {
                _value_groups.Clear();

                common_values_changed?.Invoke((Array.Empty<T>(), Array.Empty<T>()));
                common_value_group_changed?.Invoke(null);
            }
            else
            {
                _value_groups.Clear();
            }
        }

#endregion mutators

#region deferral
        
        private bool _is_deferred => _deferral_count > 0;

        private RefCountMap<T> _deferred_adds;
        private RefCountMap<T> _deferred_removes;
        private int            _deferral_count;
        
        private bool           _reset_requested;

        /// <summary>
        /// The common key is captured when this handle is created, so that on the final disposal
        /// the key before the deferral can be compared with the key after it. Handles nest through
        /// _deferral_count.
        /// </summary>
        public IDisposable deferr_updates()
        {
            var last_fired_common_key = common_value_group?.Key;

            ++_deferral_count;

            return Disposable.Create(() =>
            {
                --_deferral_count;
                
                // Inner disposals return here. So does a deferral in which nothing was recorded,
                // which raises no event.
                if(_deferral_count > 0 || _deferred_adds.Count == 0 && _deferred_removes.Count == 0 && !_reset_requested)
                    return;
                
                List<T> reset_old_values = null;
                // A clear made during deferral is applied before the replay, and the old common
                // values are kept for the diff further down.
                if(_reset_requested)
                {
                    reset_old_values = common_value_group?.Value.ToList();
                    _value_groups.Clear();
                    _reset_requested = false;
                }
                
                if(_deferred_adds.Count > 0 || _deferred_removes.Count > 0)
                {
                    // Removes are replayed before adds. A remove whose key has no group is
                    // skipped.
                    foreach(var kv in _deferred_removes)
                    {
                        var key = _key(kv.Key);

                        if(_value_groups.TryGetValue(key, out var rcm))
                        {
                            rcm.decrement(kv.Key, kv.Value);
                            if(rcm.Count == 0)
                                _value_groups.Remove(key);
                        }
                    }
                    
                    foreach(var kv in _deferred_adds)
                    {
                        var key = _key(kv.Key);

                        if(!_value_groups.TryGetValue(key, out var rcm))
                            _value_groups.Add(key, rcm = new RefCountMap<T>(_value_comparer));
                        
                        rcm.increment(kv.Key, kv.Value);
                    }
                }

                // The three branches pick one event. A key change reports the new group. An
                // unchanged non-null key after a clear reports a diff. An unchanged non-null key
                // otherwise reports the pending tallies.
                if(!EqualityComparer.null_check_equals(last_fired_common_key, common_value_group?.Key))
                {
                    common_value_group_changed?.Invoke(common_value_group);
                }
                else if(last_fired_common_key != null && reset_old_values != null)
                {
                    // Here the key is non-null and equal before and after, so a common group
                    // exists. Example: with K holding {a,b}, clear() then add(c) under key K gives
                    // removed [a,b] and added [c].
                    var new_values = common_value_group.Value.Value;
                    var new_set = new HashSet<T>(new_values, _value_comparer);
                    var old_set = new HashSet<T>(reset_old_values, _value_comparer);
                    common_values_changed?.Invoke((reset_old_values.Where(v => !new_set.Contains(v)).ToList(),
                                                   new_values.Where(v => !old_set.Contains(v)).ToList()));
                }
                else if(last_fired_common_key != null)
                {
                    // The pending maps are passed through as the removed and added collections,
                    // listing each pending value once regardless of its count.
                    common_values_changed?.Invoke((CollectionHelper.wrap_mutable_as_read_only<KeyValuePair<T, int>, T>(_deferred_removes, kv => kv.Key),
                                                   CollectionHelper.wrap_mutable_as_read_only<KeyValuePair<T, int>, T>(_deferred_adds, kv => kv.Key)));
                }
                
                // New pending maps are created here rather than clearing the ones just handed to
                // the event.
                _deferred_adds    = new RefCountMap<T>(_value_comparer);
                _deferred_removes = new RefCountMap<T>(_value_comparer);
            });
        }

#endregion deferral
    }
}
