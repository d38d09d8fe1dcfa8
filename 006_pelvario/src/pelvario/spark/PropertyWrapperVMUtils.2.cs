using System;
using System.Collections.Generic;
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
