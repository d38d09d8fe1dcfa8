using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;

namespace pelvario.ui.shell
{
    public delegate void PropertyChange<T>(T old_value, T new_value);

    /// <summary>
    /// Lets a helper object raise PropertyChanged on the view model that owns it.
    /// </summary>
    public interface IRaiseNotifyPropertyChanged
    {
        void raise_notify_property_changed(string prop);
    }

    /// <summary>
    /// A settable value with change events; observing it yields (old, new) pairs.
    /// </summary>
    public interface IProperty<T> : IObservable<(T old_value, T new_value)>
    {
        event PropertyChange<T> Changing;
        event PropertyChange<T> Changed;
        T Value { get; set; }
    }

    /// <summary>
    /// INotifyPropertyChanged base of the view models, with backing properties that raise the
    /// notification under their name when their value changes.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IRaiseNotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) => PropertyChanged?.Invoke(this, e);

        public void RaisePropertyChanged([CallerMemberName] string name = "") => OnPropertyChanged(new PropertyChangedEventArgs(name));

        public void RaisePropertyChanged(params string[] names)
        {
            foreach (var name in names) RaisePropertyChanged(name);
        }

        void IRaiseNotifyPropertyChanged.raise_notify_property_changed(string prop) => RaisePropertyChanged(prop);

        /// <summary>
        /// Stores value and raises PropertyChanged; returns false (and raises nothing) when it equals the field.
        /// </summary>
        protected bool Set<T>(ref T field, T value, [CallerMemberName] string name = "")
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            RaisePropertyChanged(name);
            return true;
        }

        protected Property<T> backing<T>(string name, T initial_value = default) => new Property<T>(this, name, initial_value);

        /// <summary>
        /// A computed property: read through get, recomputed when one of depends_on is raised.
        /// </summary>
        protected DelegateProperty<T> backing<T>(string name, Func<T> get) => backing(name, get, Array.Empty<string>());

        protected DelegateProperty<T> backing<T>(string name, Func<T> get, params string[] depends_on)
        {
            var p = new DelegateProperty<T>(this, name, get);
            if (depends_on.Length > 0)
                PropertyChanged += (s, e) => { if (depends_on.Contains(e.PropertyName)) p.refresh(); };
            return p;
        }

        /// <summary>
        /// A property read from a source value (e.g. settings); set replaces the source and
        /// raises PropertyChanged unless comparer finds the two sources equal.
        /// </summary>
        protected PropertyAutoWrapper<TSource, T> backing<TSource, T>(string name, TSource source, Func<TSource, T> get, IEqualityComparer<TSource> comparer) =>
            new PropertyAutoWrapper<TSource, T>(this, name, source, get, comparer);

        public class PropertyAutoWrapper<TSource, T>
        {
            readonly ViewModelBase _owner;
            readonly string _name;
            readonly Func<TSource, T> _get;
            readonly IEqualityComparer<TSource> _comparer;
            TSource _source;

            public PropertyAutoWrapper(ViewModelBase owner, string name, TSource source, Func<TSource, T> get, IEqualityComparer<TSource> comparer)
            {
                _owner = owner;
                _name = name;
                _source = source;
                _get = get;
                _comparer = comparer ?? EqualityComparer<TSource>.Default;
            }

            public T Value => _get(_source);
            public T view => Value;

            public void set(TSource source)
            {
                if (_comparer.Equals(_source, source)) return;
                _source = source;
                _owner.RaisePropertyChanged(_name);
            }
        }

        public class Property<T> : IProperty<T>
        {
            protected readonly ViewModelBase _owner;
            protected readonly string _name;
            protected T _value;

            public Property(ViewModelBase owner, string name, T initial_value = default)
            {
                _owner = owner;
                _name = name;
                _value = initial_value;
            }

            public event PropertyChange<T> Changing;
            public event PropertyChange<T> Changed;

            public virtual T Value
            {
                get => _value;
                set => set(value);
            }

            /// <summary>
            /// Changing, store, Changed, then PropertyChanged on the owner; false when the value is unchanged.
            /// </summary>
            public bool set(T value)
            {
                var old = _value;
                if (EqualityComparer<T>.Default.Equals(old, value)) return false;
                Changing?.Invoke(old, value);
                _value = value;
                Changed?.Invoke(old, value);
                _owner.RaisePropertyChanged(_name);
                return true;
            }

            public bool set_new(T value) => set(value);

            public IDisposable Subscribe(IObserver<(T old_value, T new_value)> observer)
            {
                PropertyChange<T> h = (o, n) => observer.OnNext((o, n));
                Changed += h;
                return Disposable.Create(() => Changed -= h);
            }

            public IObservable<T> observe_current(bool start_now = false)
            {
                var o = this.Select(v => v.new_value);
                return start_now ? Observable.Defer(() => o.StartWith(Value)) : o;
            }

            public override string ToString() => $"{_name}={Value}";
        }

        public class DelegateProperty<T> : Property<T>
        {
            readonly Func<T> _get;
            bool _computed;

            public DelegateProperty(ViewModelBase owner, string name, Func<T> get) : base(owner, name) => _get = get;

            public override T Value
            {
                get
                {
                    if (!_computed) { _value = _get(); _computed = true; }
                    return _value;
                }
                set => set(value);
            }

            /// <summary>
            /// Recomputes the value; a change raises the events and PropertyChanged.
            /// </summary>
            public void refresh()
            {
                if (!_computed) { _owner.RaisePropertyChanged(_name); return; }
                set(_get());
            }
        }
    }

    /// <summary>
    /// A property fed from a stream: set is called by the subscription.
    /// </summary>
    public class ObservablePropertySink<T> : ViewModelBase.Property<T>, IObserver<T>
    {
        public ObservablePropertySink(ViewModelBase owner, string name, T initial_value = default) : base(owner, name, initial_value) { }

        public void OnNext(T value) => set(value);
        public void OnError(Exception error) { }
        public void OnCompleted() { }
    }

    /// <summary>
    /// A property a user may set; bypass_setter changes the value without counting as a user set.
    /// </summary>
    public class UserProperty<T> : IObservable<(T old_value, T new_value)>
    {
        readonly ViewModelBase.Property<T> _property;

        public UserProperty(ViewModelBase.Property<T> property) => _property = property;

        public bool setter_called { get; private set; }

        public T Value
        {
            get => _property.Value;
            set { setter_called = true; _property.set(value); }
        }

        public void bypass_setter(T value) => _property.set(value);

        public IObservable<T> observe_current(bool start_now = false) => _property.observe_current(start_now);

        public IDisposable Subscribe(IObserver<(T old_value, T new_value)> observer) => _property.Subscribe(observer);
    }

    /// <summary>
    /// One validation step of a property: valid, or not with an optional message.
    /// </summary>
    public class PropertyValidation<T>
    {
        readonly Func<T, (bool valid, string error)> _validate;

        public PropertyValidation(Func<T, bool> validate) : this(v => (validate(v), null)) { }
        public PropertyValidation(Func<T, (bool valid, string error)> validate) => _validate = validate;

        public (bool valid, string error) validate(T value) => _validate(value);
    }

    public interface IValidationViewModel
    {
        void set_error(string property, string message, bool is_fatal = false);
        void clear_error(string property);
    }

    /// <summary>
    /// ViewModelBase with per-property errors for WPF validation (INotifyDataErrorInfo).
    /// </summary>
    public abstract class ViewModelBaseWithValidation : ViewModelBase, INotifyDataErrorInfo, IValidationViewModel
    {
        readonly Dictionary<string, (string message, bool is_fatal)> _errors = new Dictionary<string, (string, bool)>();

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors => _errors.Count > 0;

        public bool HasFatalErrors => _errors.Values.Any(e => e.is_fatal);

        public IEnumerable GetErrors(string propertyName) =>
            propertyName != null && _errors.TryGetValue(propertyName, out var e) ? new[] { e.message } : Array.Empty<string>();

        public void set_error(string property, string message, bool is_fatal = false)
        {
            if (_errors.TryGetValue(property, out var e) && e == (message, is_fatal)) return;
            _errors[property] = (message, is_fatal);
            _raise_errors_changed(property);
        }

        public void clear_error(string property)
        {
            if (_errors.Remove(property)) _raise_errors_changed(property);
        }

        /// <summary>
        /// A validation pass (validation_assert inside it). Each assert records its outcome at
        /// once, so closing the pass has nothing left to do.
        /// </summary>
        protected IDisposable validation() => Disposable.empty;

        /// <summary>
        /// Records the outcome of one check of a property: its error is set when the check failed,
        /// cleared when it passed.
        /// </summary>
        protected void validation_assert(bool valid, string message, string property)
        {
            if (valid) clear_error(property);
            else set_error(property, message);
        }

        void _raise_errors_changed(string property)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(property));
            RaisePropertyChanged(nameof(HasErrors));
        }
    }
}
