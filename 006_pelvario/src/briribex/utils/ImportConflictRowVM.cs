/*
 * Holds one import conflict row: the component it concerns, a display text, the affected parts
 * with their row count, and an editable value whose equality with a fixed error value drives an
 * observable has_error flag.
 */
using System;
using System.Collections.Generic;
using briribex.collections;
using pelvario.ui;
using pelvario.ui.shell;

namespace briribex.utils
{
    internal class ImportConflictRowVM<T, TComponent> :  ViewModelBase, ITemplateSelectorKey where TComponent : struct
    {
        private readonly DelegateProperty<bool> _has_error;

        public TComponent                     component         { get; }

        private string _text;

        public string                         text
        {
            get => _text;
            set => Set(ref _text, value);
        }
        public IReadOnlyCollection<T>         affected_parts    { get; }
        public int num_affected_rows { get; }

        private object _value;

        public object value
        {
            get => _value;
            // has_error is recomputed only when Set returns true, so assigning the same value
            // again does not refresh it.
            set { if (Set(ref _value, value)) _has_error.refresh(); }
        }

        public bool has_error => _has_error.Value;

        /// <summary>
        /// Templates are chosen by the component's string form, so rows with equal component values
        /// share a template.
        /// </summary>
        string ITemplateSelectorKey.key => component.ToString();

        public ImportConflictRowVM(TComponent component, string text,
                                   IReadOnlyCollection<T> affected_parts, object error_value, object value,
                                   int num_affected_rows)
        {
            this.component = component;
            this.text      = text;
            this.affected_parts    = affected_parts;
            this.num_affected_rows = num_affected_rows;
            // Assigned to the field rather than the property because the setter calls
            // _has_error.refresh(), and _has_error is not created until the next line.
            _value = value;
            _has_error = backing(nameof(has_error), () => Equals(this.value, error_value));
        }

        public          IObservable<bool> subscribe_has_error() => _has_error.observe_current();
        public virtual  void              on_conflicts_resolved() { }
    }
}
