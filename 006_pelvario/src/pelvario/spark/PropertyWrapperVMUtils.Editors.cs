using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using pelvario.collections;
using briribex.collections;
using pelvario.ui.shell;

namespace pelvario.spark
{
    // More of PropertyWrapperVMUtils: the editors of one value of a predicate (a bound, a range, a
    // choice from a list), shown by the template their key names.
    internal static partial class PropertyWrapperVMUtils
    {
        public static ITemplatedPropertyWrapperVM<T> create_vm<T, TValue>(string was_casing, Func<T, TValue> getter, Action<T, TValue> setter, string label = null) =>
            new ValueVM<T, TValue>(was_casing, getter, setter) { label = label };

        /// <summary>
        /// auxiliary_sources: named streams the editor's template reads beside the value (e.g. the
        /// securities a criteria editor picks from).
        /// </summary>
        public static ITemplatedPropertyWrapperVM<T> create_vm<T, TValue, TSources>(string was_casing, Func<T, TValue> getter, Action<T, TValue> setter,
                                                                                      TSources auxiliary_sources)
            where TSources : IReadOnlyDictionary<string, IObservable<object>> =>
            new ValueVM<T, TValue>(was_casing, getter, setter) { auxiliary_sources = auxiliary_sources };

        public static ITemplatedPropertyWrapperVM<T> create_selector_vm<T, TValue>(string selector, IObservableCollection<TValue> items, Func<T, TValue> getter, Action<T, TValue> setter) =>
            new ValueVM<T, TValue>(selector, getter, setter) { items = items };

        /// <summary>
        /// The stored values become selected_items on load_from, and are written back as they are.
        /// </summary>
        public static ITemplatedPropertyWrapperVM<T> create_multi_selector_vm<T, TValue>(string selector, IObservableCollection<TValue> items, Func<T, IEnumerable<TValue>> getter, Action<T, IEnumerable<TValue>> setter) =>
            new MultiVM<T, TValue>(selector, items, new ObservableCollection<TValue>(),
                                   (p, sel) => { sel.Clear(); foreach (var v in getter(p) ?? Enumerable.Empty<TValue>()) sel.Add(v); },
                                   (p, sel) => setter(p, sel.ToList()));

        /// <summary>
        /// The predicate stores the key of the chosen item; an item not yet in items is selected
        /// when it arrives (KeyedItemSelector).
        /// </summary>
        public static ITemplatedPropertyWrapperVM<T> create_keyed_selector_vm<T, TValue, TKey>(string selector, IObservableCollection<TValue> items, Func<T, TKey> getter, Action<T, TKey> setter, Func<TValue, TKey> key)
            where TKey : struct, IEquatable<TKey> =>
            new KeyedVM<T, TValue, TKey>(selector, items, getter, setter, key);

        /// <summary>
        /// The predicate stores the keys of the chosen items; missing ones are selected when they
        /// arrive (KeyedMultiSelector).
        /// </summary>
        public static ITemplatedPropertyWrapperVM<T> create_keyed_multi_selector_vm<T, TValue, TKey>(string selector, IObservableCollection<TValue> items, Func<T, IEnumerable<TKey>> getter, Action<T, IEnumerable<TKey>> setter, Func<TValue, TKey> key)
            where TKey : struct, IEquatable<TKey>
        {
            var s = new KeyedMultiSelector<TValue, TKey>(items, key);
            return new MultiVM<T, TValue>(selector, items, s.selected_items,
                                          (p, sel) => { sel.Clear(); s.try_select(getter(p) ?? Enumerable.Empty<TKey>()); },
                                          (p, sel) => setter(p, s.selected_keys.ToList()));
        }

        /// <summary>
        /// An editable value (e.g. a size preset row); it shows as its value.
        /// </summary>
        public static IMutableValueWrapperVM<T> create_mutable_vm<T>(T init) => new MutableVM<T> { value = init };

        sealed class MutableVM<T> : ViewModelBase, IMutableValueWrapperVM<T>
        {
            T _value;
            public T value { get => _value; set => Set(ref _value, value); }
            public override string ToString() => value?.ToString() ?? "";
        }

        sealed class MultiVM<T, TValue> : ViewModelBase, ITemplatedPropertyWrapperVM<T>
        {
            readonly Action<T, ObservableCollection<TValue>> _load;
            readonly Action<T, ObservableCollection<TValue>> _assign;

            public MultiVM(string key, IObservableCollection<TValue> items, ObservableCollection<TValue> selected_items,
                           Action<T, ObservableCollection<TValue>> load, Action<T, ObservableCollection<TValue>> assign)
            {
                this.key = key;
                this.items = items;
                this.selected_items = selected_items;
                _load = load;
                _assign = assign;
            }

            public string key { get; }
            public IObservableCollection<TValue> items { get; }
            public ObservableCollection<TValue> selected_items { get; }

            public void assign_to(T p) => _assign(p, selected_items);
            public void load_from(T p) => _load(p, selected_items);
        }

        sealed class KeyedVM<T, TValue, TKey> : ViewModelBase, ITemplatedPropertyWrapperVM<T> where TKey : struct, IEquatable<TKey>
        {
            readonly KeyedItemSelector<TValue, TKey> _selector;
            readonly Func<T, TKey> _getter;
            readonly Action<T, TKey> _setter;
            readonly Func<TValue, TKey> _key;

            public KeyedVM(string key, IObservableCollection<TValue> items, Func<T, TKey> getter, Action<T, TKey> setter, Func<TValue, TKey> item_key)
            {
                this.key = key;
                _getter = getter;
                _setter = setter;
                _key = item_key;
                _selector = new KeyedItemSelector<TValue, TKey>(this, nameof(value), items, item_key);
            }

            public string key { get; }
            public IObservableCollection<TValue> items => _selector.items;
            public TValue value { get => _selector.value; set => _selector.value = value; }

            /// <summary>
            /// A key still waiting for its item is written back as it was loaded; nothing is
            /// written while no item is chosen.
            /// </summary>
            public void assign_to(T p)
            {
                var k = _selector.desired_key ?? (value == null ? (TKey?) null : _key(value));
                if (k.HasValue) _setter(p, k.Value);
            }

            public void load_from(T p) => _selector.try_select(_getter(p));
        }

        /// <summary>
        /// One value read from a predicate (load_from) and written back to it (assign_to).
        /// </summary>
        sealed class ValueVM<T, TValue> : ViewModelBase, ITemplatedPropertyWrapperVM<T>
        {
            readonly Func<T, TValue> _getter;
            readonly Action<T, TValue> _setter;
            TValue _value;

            public ValueVM(string key, Func<T, TValue> getter, Action<T, TValue> setter)
            {
                this.key = key;
                _getter = getter;
                _setter = setter;
            }

            public string key { get; }
            public string label { get; set; }
            public IObservableCollection<TValue> items { get; set; }
            public IReadOnlyDictionary<string, IObservable<object>> auxiliary_sources { get; set; }
            public TValue value { get => _value; set => Set(ref _value, value); }

            public void assign_to(T p) => _setter(p, value);
            public void load_from(T p) => value = _getter(p);
        }
    }
}
