/*
 * Base for view models that hold their own subscriptions and release them together on Dispose.
 * Property-change notifications pass through to a lazily created PropertyChangedDemuxer, so
 * callers can subscribe to a single property by name. The backing overloads build properties that
 * are fed by observables, and they keep each subscription in a list that Dispose releases.
 * SelectorProperty keeps a list of items and picks its selection from a user choice, a
 * settings-supplied desired item or a default, then validates the result into the owner's error
 * state. Other disposables go into _dispose through set_dispose or concat_disposable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using briribex.collections;
using pelvario.utils;
using pelvario.ui.utility;

namespace pelvario.ui.shell
{
  // View model base that provides support for disposing having a key or data/observable simplified API.
  // Most view models can use this base.
  public abstract partial class DisposableViewModelBase : ViewModelBaseWithValidation, IPropertyChangedDemuxer, System.IObserver<System.ComponentModel.PropertyChangedEventArgs>, IObservableDemuxer<string,System.ComponentModel.PropertyChangedEventArgs,object>, System.IDisposable, IWillLetYouKnowWhenIDispose
  {
    /// <summary>
    /// Exposes the explicit IPropertyChangedDemuxer members to other code in the assembly without a
    /// cast at the call site.
    /// </summary>
    internal IPropertyChangedDemuxer as_demuxer()
    {
      return this;
    }

    /// <summary>
    /// Holds either the single disposable given to set_dispose or a CompositeDisposable grown by
    /// concat_disposable, and is released first in Dispose.
    /// </summary>
    protected System.IDisposable? _dispose;

    List<System.IDisposable>? _observable_properties_backing;
    List<System.IDisposable> _observable_properties
    {
      get { return _observable_properties_backing??=new List<System.IDisposable>(); }
    }
    PropertyChangedDemuxer? _property_changed_demuxer_backing;
    /// <summary>
    /// Created on first use with this view model as its source, so a view model that never
    /// subscribes by name never allocates one.
    /// </summary>
    PropertyChangedDemuxer _property_changed_demuxer => _property_changed_demuxer_backing??=new PropertyChangedDemuxer(this);
    
    System.IObservable<T> IPropertyChangedDemuxer.subscribe<T>(string property) => _property_changed_demuxer.subscribe<T>(property);
    System.IObservable<object?> IObservableDemuxer<string,System.ComponentModel.PropertyChangedEventArgs?,object?>.subscribe(string property) => ((IObservableDemuxer<string, System.ComponentModel.PropertyChangedEventArgs?, object?>) _property_changed_demuxer).subscribe(property);

    /// <summary>
    /// The three IObserver members forward every notification unchanged to the demuxer, which
    /// creates it if needed.
    /// </summary>
    void System.IObserver<System.ComponentModel.PropertyChangedEventArgs?>.OnNext(System.ComponentModel.PropertyChangedEventArgs? value)
    {
        _property_changed_demuxer.OnNext(value);
    }
    void System.IObserver<System.ComponentModel.PropertyChangedEventArgs?>.OnError(Exception error)
    {
        _property_changed_demuxer.OnError(error);
    }
    void System.IObserver<System.ComponentModel.PropertyChangedEventArgs?>.OnCompleted()
    {
        _property_changed_demuxer.OnCompleted();
    }

    /// <summary>
    /// The sink observes source directly, on whatever thread the source emits, unlike the mapped
    /// overload below.
    /// </summary>
    protected Property<T> backing<T>(string name, System.IObservable<T> source, T default_value = default)
    {
      var p = new ObservablePropertySink<T>(this, name, default_value);

      _observable_properties.Add(source.Subscribe(p));
      
      return p;
    }

    /// <summary>
    /// Values are moved onto the dispatcher before select runs, so the mapping and the property
    /// update both happen on the UI thread.
    /// </summary>
    protected Property<T> backing<T,TData>(string name, System.IObservable<TData> source, Func<TData,T> select, T default_value = default)
    {
      var prop = new ObservablePropertySink<T>(this, name, default_value);

      _observable_properties.Add(source
        .OnDispatcher()
        .Subscribe(d => prop.set(select(d)))
        );
      
      return prop;
    }

    /// <summary>
    /// Same as the full overload, with the default comparer and no validation steps.
    /// </summary>
    protected SelectorProperty<T,V> backing<T,V>(string name, IObservable<IEnumerable<T>> items, IObservable<InlineUserProperty<T>?> desired_item, Func<T,V> item_to_value, Func<V> select_default)
      => backing(name, items, desired_item, item_to_value, select_default, null, new List<PropertyValidation<V>>(0));

    /// <summary>
    /// Selector whose items are the values themselves, using an identity mapping.
    /// </summary>
    protected class SelectorProperty<T> : SelectorProperty<T,T>
    {
      public SelectorProperty(DisposableViewModelBase owner, string prop_name, Func<T> select_default, System.Collections.Generic.IEqualityComparer<T>? comparer, System.Collections.Generic.IReadOnlyList<PropertyValidation<T>> validation_steps) 
        : base(owner, prop_name, (i) => i, select_default, comparer, validation_steps)
      {
      }
    }
    
    protected partial class SelectorProperty<TItem,TValue> : System.IObserver<InlineUserProperty<TItem>>, System.IObserver<IEnumerable<TItem>>, System.IObservable<(TValue old, TValue @new)>
    {
      private readonly DisposableViewModelBase _owner;
      private readonly string _prop_name;
      private readonly System.Collections.ObjectModel.ObservableCollection<TItem> _items = new System.Collections.ObjectModel.ObservableCollection<TItem>();
      /// <summary>
      /// Read-only wrapper over _items, so views see changes to the list but cannot modify it.
      /// </summary>
      public System.Collections.ObjectModel.ReadOnlyObservableCollection<TItem> items { get; }
      private readonly IReadOnlyList<PropertyValidation<TValue>> _validation_steps;
      private readonly Func<TValue> _select_default;
      
      /// <summary>
      /// Decides both whether a selection actually changed and which item matches a requested
      /// value, and falls back to EqualityComparer&lt;TValue&gt;.Default when none is given.
      /// </summary>
      private readonly System.Collections.Generic.IEqualityComparer<TValue> _value_comparer;

      /// <summary>
      /// Starts as an empty instance and is never set to null, so _try_auto_select can read it at
      /// any time.
      /// </summary>
      private InlineUserProperty<TItem> _desired_item = new InlineUserProperty<TItem>();
      private readonly Func<TItem, TValue> _item_to_value;
      private TValue? _selected_item;
      /// <summary>
      /// Set once the user picks a value, and then blocks automatic selection unless the desired
      /// item has force_override.
      /// </summary>
      private bool _is_user_selected_item;

      /// <summary>
      /// While this is true, a write to selected_item counts as settings-mandated rather than a
      /// user choice.
      /// </summary>
      private bool _is_items_source_changing;
      

      public SelectorProperty(DisposableViewModelBase owner, string prop_name, Func<TItem, TValue> item_to_value, Func<TValue> select_default, System.Collections.Generic.IEqualityComparer<TValue>? value_comparer, IReadOnlyList<PropertyValidation<TValue>> validation_steps)
      {
        _owner = owner;
        this._prop_name = prop_name;
        _item_to_value = item_to_value;
        _select_default = select_default;
        this._value_comparer = value_comparer ?? System.Collections.Generic.EqualityComparer<TValue>.Default;
        _validation_steps = validation_steps;
        items = new System.Collections.ObjectModel.ReadOnlyObservableCollection<TItem>(_items);
      }

      public event SelectionChanged<TValue>? Changing;
      public event SelectionChanged<TValue>? Changed;

      public TValue? selected_item
      {
        get => _selected_item;
        // The assignment inside the condition also records who made the choice, so a write made
        // while the items source is changing clears the user flag and is reported as
        // SettingsMandatedSelection.
        set => _set_selected_item(value, (_is_user_selected_item=!_is_items_source_changing)?SelectionReason.UserSelection:SelectionReason.SettingsMandatedSelection);
      }


      public System.IDisposable Subscribe(System.IObserver<(TValue old,TValue @new)> observer)
      {
        // Drops the SelectionReason and only calls OnNext, because Changed is a plain event with
        // no error or completion.
        return Subscribe((_old, _new, reason) => observer.OnNext((_old,_new)));
      }

      public System.IDisposable Subscribe(SelectionChanged<TValue> callback)
      {
        Changed += callback;
        return System.Reactive.Disposables.Disposable.Create(() => Changed -= callback);
      }

      /// <summary>
      /// Yields only the new value of each change, and with start_now it yields the current
      /// selection first, even when nothing has been selected yet.
      /// </summary>
      public System.IObservable<TValue> observe_current(bool start_now = false)
      {
        var o = this.Select(vals => vals.@new);
        if (start_now) o = o.StartWith(selected_item!);
        return o;
      }

      void IObserver<InlineUserProperty<TItem>?>.OnNext(InlineUserProperty<TItem>? iup)
      {
        // A null desired item becomes a fresh empty instance, and selection is recomputed right
        // away with the new request.
        _desired_item = iup ?? new InlineUserProperty<TItem>();
        _try_auto_select();
      }

      void IObserver<InlineUserProperty<TItem>?>.OnError(Exception error){ }
      void IObserver<InlineUserProperty<TItem>?>.OnCompleted(){ }
      void IObserver<IEnumerable<TItem>?>.OnError(Exception error){ }

      void IObserver<IEnumerable<TItem>?>.OnCompleted(){ }

      private void _run_validation(TValue? val)
      {
        // For example, with two failing steps where one gives the error "x" and the other gives no
        // text, the property gets the fatal error "x". If every step passes, the error is cleared.
        var results = _validation_steps.Select(v => v.validate(val!)).Where(r => !r.valid);
        if (results.Count() > 0)
        {
          var errs = String.Join("\n", results.Where(r => !String.IsNullOrEmpty(r.error)).Select(r => r.error));
          _owner.set_error(_prop_name, errs, is_fatal: true);
        }
        else
          _owner.clear_error(_prop_name);
      }

      /// <summary>
      /// Order of preference: a forced desired item over a user choice, then a desired item when
      /// the user has not chosen, then the default. If none of them matches an item, no selection
      /// is made and only validation runs on the current value.
      /// </summary>
      private void _try_auto_select()
      {
        // if user already selected then we can override only if item requests it
        if (_is_user_selected_item && !_desired_item.force_override) return;

        // local function to make the control structures more readable
        bool desired_item_valid() => _desired_item?.has_value == true;

        // determine desired item and override value
        if (_is_user_selected_item)
        {
          // we are trying to auto select, can only do so if item requests overriding user choice
          if(desired_item_valid() && _desired_item.force_override && _try_match_item(_desired_item.value, out var t))
          {
            _set_selected_item(t, SelectionReason.SettingsMandatedSelection);
            return;
          }
        }
        else
        {
          // we haven't yet selected anything try desired item first
          if(desired_item_valid() && _try_match_item(_desired_item.value, out var t))
          {
            _set_selected_item(t, SelectionReason.SettingsMandatedSelection);
            return;
          }
        }

        // fallback on default item
        if (_try_match_item(_select_default(), out var vd))
          _set_selected_item(vd, SelectionReason.Other);
        else
          _run_validation(selected_item);
      }

      private void _set_selected_item(TValue value, SelectionReason reason)
      {
        // A value equal to the current one under the comparer raises no events, no property change
        // and no validation. Otherwise Changing sees the old field value, Changed fires after the
        // field is updated, and the owner's PropertyChanged and validation follow in that order.
        if (!_value_comparer.Equals(value, _selected_item))
        {
          Changing?.Invoke(_selected_item!, value, reason);
          var old = _selected_item;
          _selected_item = value;
          Changed?.Invoke(old!, value, reason);
          
          _owner.RaisePropertyChanged(_prop_name);
          _run_validation(value!);
        }
      }

      /// <summary>
      /// Returns the value mapped from the first item that is equal, not the requested value. For
      /// example, a case-insensitive string comparer asked for "abc" against an item "ABC" selects
      /// "ABC".
      /// </summary>
      private bool _try_match_item(TValue value, out TValue? match)
      {
        foreach(var item in _items)
        {
          var cmp = _item_to_value(item);
          if(_value_comparer.Equals(cmp, value))
          {
            match = cmp;
            return true;
          }
        }
        match = default;
        return false;
      }

      /// <summary>
      /// Maps the item to its value first, so a desired item matches any list item with an equal
      /// value.
      /// </summary>
      private bool _try_match_item(TItem item, out TValue? match)
      {
        return _try_match_item(_item_to_value(item), out match);
      }
    }
    
    /// <summary>
    /// These overloads wrap plain predicates, or predicates that return an error text, into
    /// PropertyValidation steps before the shared build.
    /// </summary>
    protected SelectorProperty<T> backing<T>(string name, IObservable<IEnumerable<T>> items, IObservable<InlineUserProperty<T>?> desired_item, Func<T> select_default, params Func<T,bool>[] validation_steps)
    {
      return backing(name, items, desired_item, select_default, validation_steps.Select(v => new PropertyValidation<T>(v)).ToList());
    }
    
    protected SelectorProperty<T> backing<T>(string name, IObservable<IEnumerable<T>> items, IObservable<InlineUserProperty<T>?> desired_item, Func<T> select_default, params Func<T,(bool valid, string? error)>[] validation_steps)
    {
      return backing(name, items, desired_item, select_default, validation_steps.Select(v => new PropertyValidation<T>(v)).ToList());
    }

    protected SelectorProperty<T> backing<T>(string name, IObservable<IEnumerable<T>> items, IObservable<InlineUserProperty<T>?> desired_item, Func<T> select_default, IReadOnlyList<PropertyValidation<T>> validation_steps)
    {
      return backing(name, items, desired_item, select_default, null, validation_steps);
    }

    protected SelectorProperty<T> backing<T>(string name, IObservable<IEnumerable<T>> items, IObservable<InlineUserProperty<T>?> desired_item, Func<T> select_default, System.Collections.Generic.IEqualityComparer<T>? comparer)
    {
      return backing(name, items, desired_item, select_default, comparer, new List<PropertyValidation<T>>(0));
    }
    
    /// <summary>
    /// Builds an identity selector and subscribes it to both the items stream and the desired-item
    /// stream.
    /// </summary>
    protected SelectorProperty<T> backing<T>(string name, IObservable<IEnumerable<T>> items, IObservable<InlineUserProperty<T>?> desired_item, Func<T> select_default, System.Collections.Generic.IEqualityComparer<T>? comparer, IReadOnlyList<PropertyValidation<T>> validation_steps)
    {
      var p = new SelectorProperty<T>(this,name, select_default, comparer, validation_steps);

      attach(p, items, desired_item);

      return p;
    }

    protected SelectorProperty<T,V> backing<T,V>(string name, IObservable<IEnumerable<T>> items, IObservable<InlineUserProperty<T>?> desired_item, Func<T,V> item_to_value, Func<V> select_default, System.Collections.Generic.IEqualityComparer<V>? comparer, IReadOnlyList<PropertyValidation<V>> validation_steps)
    {
      var p = new SelectorProperty<T, V>(this,name, item_to_value, select_default, comparer, validation_steps);

      attach(p, items, desired_item);

      return p;
    }

    /// <summary>
    /// Both streams are observed on the dispatcher, so list updates and auto-selection run on the
    /// UI thread. The two subscriptions are released by Dispose through _observable_properties.
    /// </summary>
    protected void attach<T,V>(SelectorProperty<T,V> selector_property, IObservable<IEnumerable<T>> items, IObservable<InlineUserProperty<T>?> desired_item)
    {
      _observable_properties.Add(items
        .OnDispatcher()
        .Subscribe(selector_property));

      _observable_properties.Add(desired_item
        .OnDispatcher()
        .Subscribe(selector_property)
        );
    }
    
    /// <summary>
    /// Throws if anything is already in _dispose, including after a call to concat_disposable, so
    /// it must come first and only once.
    /// </summary>
    protected void set_dispose(System.IDisposable disposable)
    {
      if (_dispose != null)
        throw new System.InvalidOperationException("Cannot set disposable twice");

      _dispose = disposable;
    }

    protected void set_dispose(params System.IDisposable[] garbage) => set_dispose(Disposable.Create(garbage));

    /// <summary>
    /// The Action form ignores the old and new values. In both forms the subscription is added to
    /// _dispose and ends on Dispose.
    /// </summary>
    protected void observe_property<T>(Property<T> property, Action callback) => observe_property(property, (_,_) => callback());
    protected void observe_property<T>(Property<T> property, PropertyChange<T> callback) => concat_disposable(property.Subscribe(t => callback(t.old_value, t.new_value)));
    
    protected T concated_disposable<T>(T disposable) where  T : System.IDisposable
    {
      concat_disposable(disposable);
      return disposable;
    }

    /// <summary>
    /// Upgrades _dispose to a CompositeDisposable and keeps any disposable already there. For
    /// example, set_dispose(a) followed by concat_disposable(b) leaves one composite that holds a
    /// and b.
    /// </summary>
    protected void concat_disposable(params System.IDisposable[] disposables)
    {
      var dispose = _dispose as System.Reactive.Disposables.CompositeDisposable;
      if (dispose == null)
      {
        dispose = new System.Reactive.Disposables.CompositeDisposable();
        if( _dispose != null)
          dispose.Add(_dispose);
        _dispose = dispose;
      }
      dispose.AddRange(disposables);
    }

    protected virtual void Dispose(bool disposing)
    {
      // disposing: true if being disposed; false if being finalized
    }

    /// <summary>
    /// Teardown order: the _dispose chain, then the backing subscriptions, then the demuxer, then
    /// the subclass hook, and last OnDisposed with true.
    /// </summary>
    public void Dispose()
    {
      Disposable.dispose(ref _dispose);
      Disposable.dispose(_observable_properties_backing);
      Disposable.dispose(ref _property_changed_demuxer_backing);
      Dispose(true);
      OnDisposed?.Invoke(true);
    }

    /// <summary> Notify listeners when disposed. This is a flag for checking dead viewmodel in callbacks and dispatched events OnDispatcher() as these are all dispatched across threads meaning the object can be dead in the callback time.  </summary>
    public event Action<bool> OnDisposed;
  }
}
