using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Data;
using briribex;
using briribex.api;
using briribex.api.core;
using pelvario.ui.shell;

namespace pelvario.spark.filters
{
    /// <summary>
    /// A column filter over a list of values (securities, users, enum values, algos): a row passes
    /// when the key of its value is one of the values ticked. The list comes from a fixed
    /// collection, a stream of lists, a stream of values to add and remove, or a table. The state
    /// is made from the ticked keys and loaded back into them.
    /// </summary>
    internal static class DiscreteValuesFilterVM
    {
        public static IDataGridColumnPersistentFilter<TRow, T[]> Create<TRow, T>(IReadOnlyCollection<T> items, Func<TRow, T> get_row_val, string prop_name)
        {
            var vm = _plain<TRow, T>(get_row_val, prop_name);
            vm.add(items);
            return vm;
        }

        public static IDataGridColumnPersistentFilter<TRow, T[]> Create<TRow, T>(IObservable<IEnumerable<T>> items, Func<TRow, T> get_row_val, string prop_name)
        {
            var vm = _plain<TRow, T>(get_row_val, prop_name);
            items.Subscribe(vm.reset);
            return vm;
        }

        public static IDataGridColumnPersistentFilter<TRow, TState> Create<TRow, T, TState>(
            IObservable<IEnumerable<T>> items, Func<TRow, T> get_row_val, Func<IEnumerable<T>, TState> to_state,
            Func<TState, IObservable<IEnumerable<T>>> from_state, string prop_name)
        {
            var vm = new DiscreteValuesFilterVM<TRow, T, T, TState>(get_row_val, v => v, to_state, from_state, prop_name, null, null);
            items.Subscribe(vm.reset);
            return vm;
        }

        public static IDataGridColumnPersistentFilter<TRow, TState> Create<TRow, T, TState>(
            IObservable<(IEnumerable<T> to_add, IEnumerable<T> to_remove)> changes, Func<TRow, T> get_row_val,
            Func<IEnumerable<T>, TState> to_state, Func<TState, IObservable<IEnumerable<T>>> from_state, string prop_name,
            IEqualityComparer<T> comparer, IComparer<T> order)
        {
            var vm = new DiscreteValuesFilterVM<TRow, T, T, TState>(get_row_val, v => v, to_state, from_state, prop_name, comparer, order);
            changes.Subscribe(c => { vm.remove(c.to_remove); vm.add(c.to_add); });
            return vm;
        }

        /// <summary>
        /// The values come as a table fed through source; the list shows them in view.
        /// </summary>
        public static IDataGridColumnPersistentFilter<TRow, TState> CreateTableUpdate<TRow, T, TKey, TState>(
            Func<TRow, T> get_row_val, Func<T, TKey> key_fn, Func<TState, TKey[]> from_state, Func<TKey[], TState> to_state,
            out IObserver<TableUpdate<T, TKey>> source, out ListCollectionView view, string prop_name)
            where TKey : IEquatable<TKey>
        {
            var vm = new DiscreteValuesFilterVM<TRow, T, TKey, TState>(get_row_val, key_fn, keys => to_state(keys.ToArray()),
                s => Observable.Return<IEnumerable<TKey>>(from_state(s) ?? Array.Empty<TKey>()), prop_name, null, null);
            source = System.Reactive.Observer.Create<TableUpdate<T, TKey>>(t => { vm.remove(t.removed); vm.add(t.added); });
            view = vm.values;
            return vm;
        }

        public static IDataGridColumnPersistentFilter<TRow, TKey[]> CreateTableUpdate<TRow, T, TKey>(
            Func<TRow, T> get_row_val, Func<T, TKey> key_fn, out IObserver<TableUpdate<T, TKey>> source, out ListCollectionView view, string prop_name)
            where TKey : IEquatable<TKey> =>
            CreateTableUpdate<TRow, T, TKey, TKey[]>(get_row_val, key_fn, s => s, k => k, out source, out view, prop_name);

        /// <summary>
        /// The account and exchange filters the screens share: accounts are ticked by id and
        /// listed by name as the orders model knows them; exchanges are every venue but the unset one.
        /// </summary>
        public static class Common
        {
            public static IDataGridColumnPersistentFilter<TRow, uint[]> account<TRow>(OrdersModel model, Func<TRow, AccountTuple> get_row_val, string prop_name)
            {
                var vm = new DiscreteValuesFilterVM<TRow, AccountTuple, uint, uint[]>(get_row_val, a => a.id, ids => ids.ToArray(),
                    s => Observable.Return<IEnumerable<uint>>(s ?? Array.Empty<uint>()), prop_name, null, Comparer<AccountTuple>.Default);
                model.factory.subscribe_accounts().Select(d => d.Select(kv => new AccountTuple(kv.Key, kv.Value))).Subscribe(vm.reset);
                return vm;
            }

            public static IDataGridColumnPersistentFilter<TRow, Venue[]> exchange<TRow>(Func<TRow, Venue> get_row_val, string prop_name) =>
                Create<TRow, Venue>(pelvario.ui.utility.EnumHelper.get_values_except(default(Venue)).ToList(), get_row_val, prop_name);
        }

        static DiscreteValuesFilterVM<TRow, T, T, T[]> _plain<TRow, T>(Func<TRow, T> get_row_val, string prop_name) =>
            new DiscreteValuesFilterVM<TRow, T, T, T[]>(get_row_val, v => v, v => v.ToArray(),
                s => Observable.Return<IEnumerable<T>>(s ?? Array.Empty<T>()), prop_name, null, null);
    }

    internal sealed class DiscreteValuesFilterVM<TRow, T, TKey, TState> : FilterVMBase<TRow, TKey, TState>
    {
        /// <summary>
        /// One value of the list and whether it is ticked.
        /// </summary>
        public sealed class Item : ViewModelBase
        {
            readonly DiscreteValuesFilterVM<TRow, T, TKey, TState> _owner;
            bool _is_selected;

            public Item(DiscreteValuesFilterVM<TRow, T, TKey, TState> owner, T value, bool is_selected)
            {
                _owner = owner;
                this.value = value;
                _is_selected = is_selected;
            }

            public T value { get; }

            public bool is_selected
            {
                get => _is_selected;
                set { if (Set(ref _is_selected, value)) _owner._on_ticked(this); }
            }
        }

        readonly Func<T, TKey> _key_fn;
        readonly Func<IEnumerable<TKey>, TState> _to_state;
        readonly Func<TState, IObservable<IEnumerable<TKey>>> _from_state;
        readonly IEqualityComparer<TKey> _comparer;
        readonly ObservableCollection<Item> _items = new ObservableCollection<Item>();
        HashSet<TKey> _selected;

        public DiscreteValuesFilterVM(Func<TRow, T> get_row_val, Func<T, TKey> key_fn, Func<IEnumerable<TKey>, TState> to_state,
                                      Func<TState, IObservable<IEnumerable<TKey>>> from_state, string prop_name,
                                      IEqualityComparer<TKey> comparer, IComparer<T> order)
            : base(r => key_fn(get_row_val(r)), prop_name)
        {
            _key_fn = key_fn;
            _to_state = to_state;
            _from_state = from_state;
            _comparer = comparer ?? EqualityComparer<TKey>.Default;
            _selected = new HashSet<TKey>(_comparer);
            values = new ListCollectionView(_items);
            if (order != null)
                values.CustomSort = Comparer<Item>.Create((a, b) => order.Compare(a.value, b.value));
        }

        /// <summary>
        /// The values to tick from.
        /// </summary>
        public ListCollectionView values { get; }

        public void add(IEnumerable<T> values)
        {
            foreach (var v in values ?? Enumerable.Empty<T>())
                if (!_items.Any(i => _comparer.Equals(_key_fn(i.value), _key_fn(v))))
                    _items.Add(new Item(this, v, _selected.Contains(_key_fn(v))));
        }

        public void remove(IEnumerable<T> values)
        {
            foreach (var v in values ?? Enumerable.Empty<T>())
                foreach (var i in _items.Where(i => _comparer.Equals(_key_fn(i.value), _key_fn(v))).ToList())
                    _items.Remove(i);
        }

        public void reset(IEnumerable<T> values)
        {
            _items.Clear();
            add(values);
        }

        void _on_ticked(Item item)
        {
            if (item.is_selected) _selected.Add(_key_fn(item.value));
            else _selected.Remove(_key_fn(item.value));
        }

        public override TState get_state() => _to_state(_selected.ToArray());
        protected override bool _get_active() => _selected.Count > 0;
        protected override bool _filter(TKey value) => _selected.Contains(value);

        protected override void _load_state_internal(TState state)
        {
            _selected = new HashSet<TKey>(_comparer);
            _tick_items();
            if (state == null) return;
            _from_state(state).Take(1).Subscribe(keys =>
            {
                _selected = new HashSet<TKey>(keys ?? Enumerable.Empty<TKey>(), _comparer);
                _tick_items();
                _raise_filter_changed();
            });
        }

        protected override void _clear()
        {
            _close();
            using (_clear_properties(false))
            {
                _selected = new HashSet<TKey>(_comparer);
                _tick_items();
            }
        }

        void _tick_items()
        {
            var selected = _selected;
            foreach (var i in _items.ToList())
                i.is_selected = selected.Contains(_key_fn(i.value));
        }
    }
}
