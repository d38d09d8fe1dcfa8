/*
 * Holds the choice of one child algo order: `algos` keeps one algo view-model per order type, and
 * one of them is selected. The constructor and `load_algo_data` only store pending data.
 * `_sync_formats` uses that data only after the first `selected_algo` getter call sets
 * `initialized`; it then adds default algos and picks the pending default order type.
 * `_select_algo` moves a subscription onto the selected algo's definition, so each definition
 * change raises PropertyChanged for `value`. `to_json` writes the selected algo into a new object,
 * and `from_json` reuses or creates the algo for the order type found there.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using briribex.collections;
using pelvario.collections;
using pelvario.ui.shell;
using pelvario.ui.utility;
using pelvario.spark.utilities;

namespace pelvario.spark
{

  internal class ChildJsonParamVM : IJsonParamVM
  {
    private JsonParamVMFactory _factory;
    private AlgoOrderSchema.ChildField _descriptor;
    private IAlgoVM _algo;
    /// <summary>
    /// Last data passed to `load_algo_data`. It is kept so `_sync_formats` can apply it once the
    /// view-model is initialized.
    /// </summary>
    private IReadOnlyDictionary<AlgoKey, AlgoData> _pending_data;
    private string _pending_default_order_type;
    private System.IDisposable _child_change_subscription;
    private bool _is_enabled_local = true;
    /// <summary>
    /// Combined with `_is_enabled_local` in `is_enabled`; the child is enabled only when both flags
    /// are true.
    /// </summary>
    private bool _is_enabled_by_parent = true;

    public ChildJsonParamVM(AlgoOrderSchema.ChildField descriptor,
                            string parent_path,
                            JsonParamVMFactory factory)
    {
      _descriptor = descriptor;
      this.parent_path = parent_path;
      this.index = -1;
      _factory = factory;
      // Sorted view of `algos`, ordered by `AlgoCollectionHelper.algo_vm_comparer`.
      algos_view = algos.create_sorted_wrapper(AlgoCollectionHelper.algo_vm_comparer);
      // Every selection change also raises PropertyChanged for `selected_algo`, so bindings to
      // that property see it.
      selected_algo_changed += (o, n) => _raise_property_changed(nameof(selected_algo));
      var af = _factory.algo_formats;
      // `initialized` is still false here, so this call only records the data and default order
      // type; no algos are added yet.
      load_algo_data(_factory.orders_model.factory.enabled_algo_orders_data(af),
                     OrderDataHelper.default_order_type(af));
    }

    public IJsonParamVM clone(string parent_path)
    {
      // The copy is filled through a JSON round trip. If this child is disabled or has no
      // selection, `to_json` gives null, so the copy takes the default path in `from_json`.
      var vm = new ChildJsonParamVM(_descriptor, parent_path, _factory);
      vm.from_json(to_json());
      return vm;
    }

    public void load_algo_data(
          IReadOnlyDictionary<AlgoKey, AlgoData> algo_data,
          string default_order_type)
    {
      _pending_data = algo_data;
      _pending_default_order_type = default_order_type;
      // Does nothing before the first `selected_algo` getter call.
      _sync_formats();
    }

    /// <summary>
    /// Keyed by `order_type`, so `algos` holds at most one view-model per order type.
    /// </summary>
    public ObservableKeyedCollection<IAlgoVM, string> algos { get; } =
      new ObservableKeyedCollection<IAlgoVM, string>(vm => vm.order_type);
    public IReadOnlyObservableCollection<IAlgoVM> algos_view { get; }

    public IAlgoVM selected_algo
    {
      get
      {
        // Initialize on first getter call.
        if (!initialized)
        {
          // Set before `_sync_formats`, which skips its work while `initialized` is false.
          initialized = true;
          _sync_formats();
          if (_algo != null && _algo.can_expand)
            _algo.is_expanded = true;
        }
        return _algo;
      }
      set
      {
        // A non-null value is always passed on. Null is accepted only when nothing is selected or
        // the current algo is no longer in `algos`; otherwise a null assignment is ignored.
        if (value != null || _algo == null || !algos.Contains(_algo))
          _select_algo(value);
      }
    }
    public event PropertyChange<IAlgoVM> selected_algo_changed;

    public event PropertyChangedEventHandler PropertyChanged;

    public string id => _descriptor.name;
    public string display_name => _descriptor.title;
    public int index { get; set; }
    public string display_name_with_index =>
      index >= 0 ? $"{display_name}[{index}]" : display_name;
    public int level => _descriptor.level;
    public string description => _descriptor.description;

    public bool is_enabled => _is_enabled_local && _is_enabled_by_parent;
    public bool is_enabled_local
    {
      get => _is_enabled_local;
      set
      {
        // `_set` raises nothing itself, so the change is reported here, and only for the combined
        // `is_enabled`.
        if (_set(ref _is_enabled_local, value))
          PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(is_enabled)));
      }
    }
    public bool is_enabled_by_parent
    {
      get => _is_enabled_by_parent;
      set
      {
        if (_set(ref _is_enabled_by_parent, value))
          PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(is_enabled)));
      }
    }
    /// <summary>
    /// False when no algo is selected.
    /// </summary>
    public bool is_valid => _algo?.is_valid ?? false;

    public string parent_path { get; }
    /// <summary>
    /// A child parameter never belongs to a one-of group.
    /// </summary>
    public string one_of_group => null;

    public bool initialized { get; private set; }

    public void make_default()
    {
      if (_algo == null)
      {
        // Falls back to `OrderTypes.Limit` when no default order type was loaded.
        var new_order_type = _pending_default_order_type ?? OrderTypes.Limit;
        // `GetOrAdd` reuses an algo already present for this order type instead of replacing it.
        selected_algo = algos.GetOrAdd(new_order_type, k => AlgoOrderVM.create_default(k, _factory));
      }
      else
      {
        // With a selection, the selected algo's own values are reset and the selection stays.
        _algo.load_default_values();
      }
    }

    public JToken to_json()
    {
      // Both a disabled child and one without a selection serialize to null.
      if (!is_enabled)
        return null;
      JObject child = null;
      if (_algo != null)
      {
        child = new JObject();
        _algo.assign_to(child);
      }
      return child;
    }
    public void from_json(JToken j)
    {
      if (j is JObject child)
      {
        var order_type = AlgoOrderSchema.get_order_type(child);
        // The order type read from the JSON picks the algo. A new one is created empty, so only
        // the loaded fields are filled.
        var algo = algos.GetOrAdd(order_type, k => AlgoOrderVM.create_empty(k, _factory));
        algo.load_from(child);
        selected_algo = algo;
      }
      else
      {
        // The selection is cleared first so `make_default` takes its branch that picks or creates
        // the default algo.
        _algo = null;
        make_default();
      }
    }

    public void flatten(ObservableCollection<AlgoParamsGroupVM> groups, AlgoParamsGroupVM current)
    {
      if (_algo != null)
        _algo.get_algo_params($"{current.title} → {display_name_with_index}", groups);
    }

    public void set_legs_number(int nlegs)
    {
      _algo?.set_legs_number(nlegs);
    }

    public IAlgoVM value
    {
      get => selected_algo;
      set => selected_algo = value;
    }
    public event PropertyChange<IAlgoVM> value_changed
    {
      add => selected_algo_changed += value;
      remove => selected_algo_changed -= value;
    }
    object IAlgoParamVM.value
    {
      get => selected_algo;
      set => selected_algo = (IAlgoVM)value;
    }
    /// <summary>
    /// Reports a value only while an algo is selected.
    /// </summary>
    bool IAlgoParamVM.has_value => _algo != null;

    /// <summary>
    /// This view-model does not track dirty or validity state: both events accept handlers but
    /// never raise them, and `revert` and `mark_committed` do nothing.
    /// </summary>
    bool IAlgoParamVM.is_dirty => false;
    event System.Action<bool> IAlgoParamVM.is_dirty_changed
    {
      add { }
      remove { }
    }
    event System.Action<bool> IAlgoParamVM.is_valid_changed
    {
      add { }
      remove { }
    }

    void IAlgoParamVM.revert() { }
    void IAlgoParamVM.mark_committed() { }

    // Reactive interface intended for redirection to View
    public System.IObservable<IAlgoVM> subscribe_selected_algo()
    {
      return Observable.Create<IAlgoVM>(o =>
      {
        // After initialization, a new subscriber first receives the current algo, then each later
        // selection.
        if (initialized && _algo != null)
          o.OnNext(_algo);
        selected_algo_changed += onext;
        // Disposing the subscription detaches the handler from `selected_algo_changed`.
        return Disposable.Create(() => selected_algo_changed -= onext);

        void onext(IAlgoVM oldval, IAlgoVM newval)
        {
          o.OnNext(newval);
        }
      });
    }

    private void _select_algo(IAlgoVM new_algo)
    {
      if (new_algo != _algo)
      {
        // Releases the previous algo's definition subscription so it stops raising notifications
        // here.
        if (_child_change_subscription != null)
          _child_change_subscription.Dispose();
        var old_algo = _algo;
        _algo = new_algo;
        // subscribe_definition emits at once, so every non-null selection also raises
        // PropertyChanged for value.
        _child_change_subscription = _algo?.subscribe_definition().Subscribe(_=>_on_child_changed());
        selected_algo_changed?.Invoke(old_algo, new_algo);
      }
    }

    private void _on_child_changed()
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(value)));
    }

    private void _sync_formats()
    {
      // Nothing happens until `initialized` is set and data has been loaded.
      if (initialized && _pending_data != null)
      {
        // Only entries in `OrderType` mode add algos. Order types already present keep their
        // existing view-model.
        foreach (var key in _pending_data.Values)
        {
          if (key.key.mode == AlgoKey.Mode.OrderType)
          {
            var order_type = key.key.order_type;
            if (! algos.ContainsKey(order_type))
              algos.Add(AlgoOrderVM.create_default(order_type, _factory));
          }
        }
        // Fix selected_algo if there was no previous selection or it was removed.
        if (_algo == null || !algos.ContainsKey(_algo.order_type))
        {
          // If the default order type is not among `algos`, the selection stays as it is.
          if (algos.TryGetValue(_pending_default_order_type, out var vm))
            selected_algo = vm;
        }
      }
    }

    #region cookie-cutter VM-type helpers

    /// <summary>
    /// The `_set` overloads assign the value and return true only when the comparer sees a change.
    /// They raise no event; callers decide what to notify.
    /// </summary>
    bool _set<T>(ref T backing, T new_value, [CallerMemberName] string prop = "")
    {
      T old_value;
      return _set(ref backing, new_value, out old_value, System.Collections.Generic.EqualityComparer<T>.Default, prop);
    }

    bool _set<T>(ref T backing, T new_value, out T old_value, [CallerMemberName] string prop = "")
    {
      return _set(ref backing, new_value, out old_value, System.Collections.Generic.EqualityComparer<T>.Default, prop);
    }

    bool _set<T>(ref T backing, T new_value, out T old_value, System.Collections.Generic.IEqualityComparer<T> comparer, [CallerMemberName] string prop = "")
    {
      if (!comparer.Equals(new_value, backing))
      {
        old_value = backing;
        backing = new_value;
        return true;
      }
      old_value = backing;
      return false;
    }

    void _raise_property_changed([CallerMemberName] string prop = "")
    {
      // The property name comes from the caller through `CallerMemberName`.
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
    }

    #endregion cookie-cutter VM-type helpers

  }

}
