/*
 * Holds one algo parameter value together with a committed baseline, and tracks dirty and valid
 * flags. The flags flip through toggle methods, and each flip is reported both through its own
 * event and through PropertyChanged. A value write is dropped when the comparer finds it equal to
 * the current value. Otherwise it raises value_changed and PropertyChanged, then revalidates.
 * AlgoStudioContentVMExtensions turns algo_root changes into an observable in the same style as
 * subscribe_value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using briribex.collections;
using briribex.utils;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.ui.utility;
using pelvario.utils;
using Newtonsoft.Json.Linq;
using System.Reactive.Linq;

namespace pelvario.spark
{
    class AlgoParamVM<T> : IAlgoParamVM<T>,
                           ITemplateSelectorKey
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChange<T>           value_changed;
        public event Action<bool> is_dirty_changed;
        public event Action< bool > is_valid_changed;

        public string id { get; }
        public string display_name { get; }

        public int index { get; set; }
        public string display_name_with_index
        {
            // The default index of -1 gives the plain name; index 2 gives "Name[2]".
            get { return index < 0 ? display_name : $"{display_name}[{index}]"; }
        }

        public int level { get { return 0; } }
        public string description { get; }

        public T value
        {
            get { return _value; }
            set
            {
                // Toggles only after a real change, when the dirty flag disagrees with the
                // comparison. A clean parameter set to a value unequal to the committed one
                // becomes dirty. A dirty parameter set back to the committed value becomes clean.
                if (_set_value(value) && is_dirty == _comparer.Equals(value, _committed_value))
                    _toggle_is_dirty();
            }
        }
        
        public bool is_enabled
        {
            // Enabled only when both the local and the parent flags are set.
            get { return _is_enabled_local && _is_enabled_by_parent; }
        }

        public bool is_enabled_local
        {
            get { return _is_enabled_local; }
            set
            {
                // _set raises PropertyChanged for is_enabled_local by caller name; is_enabled is
                // raised separately because it is derived.
                if (_set(ref _is_enabled_local, value))
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(is_enabled)));
            }
        }

        public bool is_enabled_by_parent
        {
            get { return _is_enabled_by_parent; }
            set
            {
                if (_set(ref _is_enabled_by_parent, value))
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(is_enabled)));
            }
        }

        public bool has_value
        {
            get { return _has_value; }
            set { _set(ref _has_value, value); }
        }

        public bool is_dirty { get; private set; }
        public bool is_valid { get { return _is_valid; } }

        public AlgoParamVM(string id, string display_name, string description)
            : this(id, display_name, description, default(T), EqualityComparer<T>.Default, null)
        {
        }

        public AlgoParamVM(string id, string display_name, string description, T value,              string template_key = null)
            : this(id, display_name, description, value, EqualityComparer<T>.Default, template_key)
        {
        }
        
        public AlgoParamVM(string id, string display_name, string description, T value,
                           IEqualityComparer<T> comparer, string template_key=null)
        {
            this.id           = id;
            this.display_name = display_name;
            // An empty description is stored as null.
            this.description  = description == "" ? null : description;
            index             = -1;
            
            _value            = value;
            // Starting with committed equal to value makes a new parameter clean; the initial
            // value is not passed to validate, and _is_valid starts true.
            _committed_value  = value;
            
            _comparer         = comparer;
            _template_key     = template_key;
        }
        
        #region IAlgoParam<T>
        object IAlgoParamVM.value
        {
            get { return value; }
            // Casting a value of the wrong type throws InvalidCastException; null throws when T is
            // a non-nullable value type.
            set { this.value = (T) value; }
        }
        #endregion

        #region ITemplateSelectorKey
        string ITemplateSelectorKey.key { get { return _template_key; } }
        #endregion

        public void revert()
        {
            if (is_dirty)
            {
                // Writes through the core setter, skipping the equality check but still raising
                // the change events, then clears the dirty flag.
                _set_value_core(_committed_value);
                _toggle_is_dirty();
            }
        }

        /// <summary>
        /// Each subscriber gets the current value at once, then every new value; disposing the
        /// subscription removes its handler.
        /// </summary>
        public IObservable<T> subscribe_value()
        {
            return Observable.Create<T>(
                o =>
                {
                    o.OnNext(_value);
                    this.value_changed += h;
                    return Disposable.Create(() => this.value_changed -= h);

                    void h(T oldval, T newval) =>
                        o.OnNext(newval);
                });
        }

        /// <summary>
        /// Makes the current value the new baseline and clears the dirty flag if it was set.
        /// </summary>
        public virtual void mark_committed()
        {
            _committed_value = _value;

            if (is_dirty)
                _toggle_is_dirty();
        }

        /// <summary>
        /// Every _set overload ends in the comparer-based overload, which writes the backing field
        /// and raises PropertyChanged under the caller's member name only when the value differs.
        /// </summary>
        private bool _set<TValue>(ref TValue backing, TValue new_value, [CallerMemberName] string prop="")
        {
            return _set(ref backing, new_value, EqualityComparer<TValue>.Default, prop);
        }

        private bool _set<TValue>(ref TValue backing, TValue new_value, out TValue old_value, [CallerMemberName] string prop="")
        {
            return _set(ref backing, new_value, out old_value, EqualityComparer<TValue>.Default, prop);
        }

        private bool _set<TValue>(ref TValue backing, TValue new_value, out TValue old_value, IEqualityComparer<TValue> comparer, [CallerMemberName] string prop="")
        {
            old_value = backing;
            return _set(ref backing, new_value, comparer, prop);
        }
        
        private bool _set<TValue>(ref TValue backing, TValue new_value, IEqualityComparer<TValue> comparer,       [CallerMemberName] string prop="")
        {
            if (comparer.Equals(backing, new_value))
                return false;

            backing = new_value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));

            return true;
        }

        bool _set_value(T new_value)
        {
            if (_comparer.Equals(new_value, _value))
                return false;

            _set_value_core(new_value);

            return true;
        }

        void _set_value_core(T new_value)
        {
            if (value_changed == null)
                _value = new_value;
            else
            {
                var old = _value;
                // The assignment happens inside the call's argument, so _value already holds the
                // new value when handlers run.
                value_changed(old, _value = new_value);
            }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(value)));

            // validate is overridable; the valid flag flips only when the result differs from the
            // current state.
            if (validate(new_value) != _is_valid)
                _toggle_is_valid();
        }

        protected void _toggle_is_dirty()
        {
            // This flips the flag rather than setting it, so every caller checks the current state
            // before calling.
            is_dirty = !is_dirty;
            is_dirty_changed?.Invoke(is_dirty);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(is_dirty)));
        }

        protected void _toggle_is_valid()
        {
            _is_valid = !_is_valid;
            is_valid_changed?.Invoke(is_valid);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(is_valid)));
        }

        protected void relay_property_changed(object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(sender, e);
        }

        protected void notify_property_changed(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        protected virtual bool validate(T new_value)
        {
            return true;
        }
        
        bool _has_value;
        bool _is_enabled_local       = true;
        bool _is_enabled_by_parent   = true;
        
        protected bool _is_valid     = true;

        protected IEqualityComparer<T> _comparer;

        readonly string                _template_key;

        T    _committed_value;
        T    _value;
    }
    
    static class AlgoStudioContentVMExtensions
    {
        /// <summary>
        /// Emits the current algo_root at subscription, then each new root passed to
        /// algo_root_changed, until the subscription is disposed.
        /// </summary>
        public static IObservable<IAlgoVM> observe_algo_root(this IAlgoStudioContentVM vm)
        {
            return Observable.Create<IAlgoVM>(
                o =>
                {
                    o.OnNext(vm.algo_root);
                    vm.algo_root_changed += h;
                    return Disposable.Create(() => vm.algo_root_changed -= h);

                    void h(IAlgoVM oldval, IAlgoVM newval) => 
                        o.OnNext(newval);
                });
        }
    }
}
