using System;
using System.Reactive.Disposables;
using System.Text.RegularExpressions;
using System.Windows.Input;
using pelvario.ui;
using pelvario.ui.shell;

namespace pelvario.spark.filters
{
    /// <summary>
    /// Base of the column filters: a row passes while the filter is inactive, or when the
    /// column value read from it passes _filter. The state is what is saved and restored.
    /// </summary>
    internal abstract class FilterVMBase<TRow, T, TState> : ViewModelBaseWithValidation, IDataGridColumnPersistentFilter<TRow, TState>
    {
        readonly Func<TRow, T> _get_row_val;
        bool _open;

        protected FilterVMBase(Func<TRow, T> get_row_val, string prop_name)
        {
            _get_row_val = get_row_val;
            this.prop_name = prop_name;
            apply = new ActionCommand(() => { _close(); _raise_filter_changed(); });
            clear = new ActionCommand(() => { _clear(); _raise_filter_changed(); });
            cancel = new ActionCommand(_close);
        }

        sealed class ActionCommand : ICommand
        {
            readonly Action _action;
            public ActionCommand(Action action) => _action = action;
            public event EventHandler CanExecuteChanged { add { } remove { } }
            public bool CanExecute(object parameter) => true;
            public void Execute(object parameter) => _action();
        }

        public string prop_name { get; }
        public bool? active => _get_active();
        public bool open { get => _open; set => Set(ref _open, value); }
        public ICommand apply { get; }
        public ICommand clear { get; }
        public ICommand cancel { get; }

        public event Action filter_changed;

        public bool filter(TRow row) => active != true || _filter(_get_row_val(row));
        bool IDataGridColumnFilter.filter(object row) => !(row is TRow r) || filter(r);

        public void load_state(TState state)
        {
            _load_state_internal(state);
            _raise_filter_changed();
        }

        public abstract TState get_state();
        protected abstract bool _get_active();
        protected abstract bool _filter(T value);
        protected abstract void _load_state_internal(TState state);
        protected abstract void _clear();

        protected void _close() => open = false;

        protected void _raise_filter_changed()
        {
            RaisePropertyChanged(nameof(active));
            filter_changed?.Invoke();
        }

        /// <summary>
        /// Refreshes every binding of the filter when the returned scope ends (and raises
        /// filter_changed when raise_changed).
        /// </summary>
        protected IDisposable _clear_properties(bool raise_changed) => Disposable.Create(() =>
        {
            RaisePropertyChanged(string.Empty);
            if (raise_changed) _raise_filter_changed();
        });
    }

    internal static class ComparableMinMaxHelper
    {
        /// <summary>
        /// True when value lies within the active bounds (both inclusive).
        /// </summary>
        public static bool filter<T>(T value, IMinMaxState<T> state) where T : struct, IComparable<T> =>
            (!state.minimum.active || value.CompareTo(state.minimum.value.Value) >= 0)
            && (!state.maximum.active || value.CompareTo(state.maximum.value.Value) <= 0);
    }

    /// <summary>
    /// A range filter: the state holds an optional minimum and maximum.
    /// </summary>
    internal class ComparableMinMax<TRow, T, TState> : FilterVMBase<TRow, T, TState>
        where T : struct, IComparable<T>
        where TState : IMinMaxState<T>, new()
    {
        TState _state = new TState();

        public ComparableMinMax(Func<TRow, T> get_row_val, string prop_name) : base(get_row_val, prop_name) { }

        public override TState get_state() => _state;
        protected override bool _get_active() => _state.minimum.active || _state.maximum.active;
        protected override bool _filter(T value) => ComparableMinMaxHelper.filter(value, _state);
        protected override void _load_state_internal(TState state) => _state = state == null ? new TState() : state;

        protected override void _clear()
        {
            _close();
            using (_clear_properties(false)) _state = new TState();
        }
    }

    /// <summary>
    /// A text filter: the state is a regular expression matched against the column text.
    /// </summary>
    internal class RegexFilterVM<TRow> : FilterVMBase<TRow, string, string>
    {
        string _text;
        Regex _regex;

        public RegexFilterVM(Func<TRow, string> get_row_val, string prop_name) : base(get_row_val, prop_name) { }

        public string text
        {
            get => _text;
            set
            {
                try
                {
                    _regex = RegexFilterUtils.build_regex(value);
                    clear_error(nameof(text));
                }
                catch (ArgumentException e)
                {
                    _regex = null;
                    set_error(nameof(text), e.Message);
                }
                Set(ref _text, value);
            }
        }

        public override string get_state() => _text;
        protected override bool _get_active() => _regex != null;
        protected override bool _filter(string value) => _regex.IsMatch(value ?? string.Empty);
        protected override void _load_state_internal(string state) => text = state;

        protected override void _clear()
        {
            _close();
            using (_clear_properties(false)) text = null;
        }
    }
}
