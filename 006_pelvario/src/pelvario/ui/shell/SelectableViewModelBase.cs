/*
 * Gives view models a selectable flag and, in the generic form, a held value that can be sorted
 * and formatted. The abstract base keeps selection in a backing property and republishes each
 * change both through the is_selected_changed event and as an observable of new values. The
 * generic class adds a value backing property, orders instances by that value with a supplied or
 * default comparer, and formats them by handing formatting to the value itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reactive.Linq;

namespace pelvario.ui.shell
{
    /// <summary>
    /// A view model base that allows a user to select a value.
    /// </summary>
    public abstract class SelectableViewModelBase : ViewModelBaseWithValidation, ISelectable
    {

        protected SelectableViewModelBase()
        {
            _is_selected = backing(nameof(is_selected), false);
            // The old value is dropped; subscribers receive only the new selection state.
            _is_selected.Changed += (oldval, newval) => is_selected_changed?.Invoke(newval);
        }

        /// <summary>
        /// When a value is selected or un-selected we'll raise this event.
        /// </summary>
        public event Action<bool> is_selected_changed;

        private readonly ViewModelBase.Property<bool> _is_selected;

        public bool is_selected
        {
            get { return _is_selected.Value; }
            set { _is_selected.@set(value); }
        }

        public IObservable<bool> observe_is_selected()
        {
            // Each notification from the backing property is projected to its Item2, so
            // subscribers see just the new bool.
            return _is_selected.Select(vals => vals.Item2);
        }
    }

    /// <summary>
    /// A selectable value view model.
    /// </summary>
    /// <typeparam name="T">The value type being displayed.</typeparam>
    public class SelectableViewModelBase<T> : SelectableViewModelBase, IComparable<SelectableViewModelBase<T>>, IComparable, IFormattable
    {
        /// <summary>
        /// Starts from default(T) and, through the chained constructor, the default comparer for T.
        /// </summary>
        public SelectableViewModelBase() :
            this(default(T))
        {
        }

        public SelectableViewModelBase(T initial_value) :
            this(initial_value, Comparer<T>.Default)
        {
        }

        public SelectableViewModelBase(T initial_value, IComparer<T> comparer)
        {
            _value = backing<T>(nameof(value), initial_value);
            // A null comparer falls back to the default ordering for T.
            _comparer = comparer ?? Comparer<T>.Default;
        }

        private readonly ViewModelBase.Property<T> _value;

        public T value
        {
            get { return _value.Value; }
            set { _value.@set(value); }
        }

        private readonly IComparer<T> _comparer;

        public int CompareTo(SelectableViewModelBase<T> other)
        {
            // Instances are ordered by their values alone; selection state plays no part.
            return _comparer.Compare(value, other.value);
        }

        public int CompareTo(object obj)
        {
            return CompareTo(obj as SelectableViewModelBase<T>);
        }

        public override string ToString()
        {
            return ToString(null, CultureInfo.CurrentCulture);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Gives null when the value is null or its type does not implement IFormattable.
            return (value as IFormattable)?.ToString(format, formatProvider);
        }
    }
}
