/*
 * View model for one PNL cell: it pulls a typed value from each row, formats it to text on demand
 * and exposes foreground, background, border and font weight for binding. on_row reads the value
 * through the getter. A changed value clears the cached text and cell data and raises change
 * notifications, so both are rebuilt on the next read. Animations arrive through OnNext and
 * appearances through the extension method, and each overwrites only the properties it carries.
 * Ordering between cells of the same type uses the comparer given at construction.
 */
using briribex.utils;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.ui.spark;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace briribex.shell.pnl
{
    /// <summary>
    /// each view model gets a single pnl message
    /// 
    /// This is pretty much data, but really is not, because in strictly a DTO, you would send the colors 
    /// as well back from the controller as values.  The VM has a bit more logic to it, becauase it encapsulates
    /// basic invariant knowledge about Cell transformation?
    /// </summary>
    internal class PNLCellVM<TRow, TValue> : ViewModelBase, IObserver<PNLAnimation>, IPNLCellVM<TRow>, IComparable<PNLCellVM<TRow, TValue>>, IComparable
    {
        public PNLCellVM(PNLView.Columns column, Func<TRow, TValue> get)
            : this(column, get, null, EqualityComparer<TValue>.Default, Comparer<TValue>.Default)
        { }
        public PNLCellVM(PNLView.Columns column, Func<TRow, TValue> get, Func<TValue, string> fmt)
            : this(column, get, fmt, EqualityComparer<TValue>.Default, Comparer<TValue>.Default)
        { }

        public PNLCellVM(PNLView.Columns column, Func<TRow, TValue> get, Func<TValue, string> fmt, IEqualityComparer<TValue> eq_comparer, IComparer<TValue> comparer)
        {
            _column = column;
            _get = get;
            _fmt = fmt;
            _eq_comparer = eq_comparer;
            _comparer = comparer;
        }

        private IComparer _value_comparer;
        /// <summary>
        /// Built from the generic comparer on first read and reused after that.
        /// </summary>
        public IComparer value_comparer { get { return _value_comparer ?? (_value_comparer = _comparer.to_non_generic()); } }
        private readonly Func<TValue, string> _fmt;
        private readonly Func<TRow, TValue> _get;
        private readonly IEqualityComparer<TValue> _eq_comparer;
        private readonly IComparer<TValue> _comparer;
        private readonly PNLView.Columns _column;
        object IPNLCellVM.value { get { return value; } } // no type constraint on the interface


        private Color _foreground = Colors.Black;
        private Color _background = Colors.Transparent;
        private Color _border = Colors.Transparent;
        private string _text;
        private TValue _value;

        /// <summary>The cached cell data so the notify methods are more memory efficient in aggregate (in total)</summary>
        private IPNLCellData _cell_value;

        public IPNLCellData cell_data
        {
            get
            {
                // Built on first read. Reading text here also runs the formatter and caches its
                // result, so both caches fill together.
                return _cell_value ?? (_cell_value = new PNLCellValue<TValue>(_column, _value, text));
            }
        }

        public TValue value
        {
            get { return _value; }
            set
            {
                // Only a change that Set accepts clears the caches and notifies, so writing the
                // same value again keeps the cached text and cell data.
                if (Set(ref _value, value))
                {
                    _text = null;
                    _cell_value = null;
                    RaisePropertyChanged(nameof(cell_data), nameof(text));
                }
            }
        }

        public string text
        {
            // The formatter is tried first, then ToString; a null value with no formatter gives
            // null text, which is rebuilt on the next read. Text set directly stays until the next
            // value change clears it.
            get { return _text ?? (_text = _fmt?.Invoke(value) ?? value?.ToString()); }
            set { Set(ref _text, value); }
        }

        public Color foreground { get { return _foreground; } set { Set(ref _foreground, value); } }
        public Color background { get { return _background; } set { Set(ref _background, value); } }
        public Color border { get { return _border; } set { Set(ref _border, value); } }
        private FontWeight _font_weight;

        public FontWeight font_weight
        {
            get { return _font_weight; }
            set
            {
                Set(ref _font_weight, value);
            }
        }

        public void on_row(TRow row)
        {
            value = _get(row);
        }

        /// <summary>
        /// Colors are converted with argb_color. Border is not touched here, and properties the
        /// animation leaves unset keep their current values.
        /// </summary>
        public void OnNext(PNLAnimation animation)
        {
            if (animation.foreground.HasValue)
                foreground = animation.foreground.Value.argb_color();
            if (animation.background.HasValue)
                background = animation.background.Value.argb_color();
            if (animation.font_weight.HasValue)
                font_weight = FontWeight.FromOpenTypeWeight(animation.font_weight.Value);
        }

        public void OnError(Exception error) { }
        public void OnCompleted() { }
        private bool Equals(PNLCellVM<TRow, TValue> other)
        {
            return Equals(value, other.value);
        }

        public override string ToString() { return text; }

        /// <summary>
        /// A null other throws instead of sorting first or last.
        /// </summary>
        int IComparable<PNLCellVM<TRow, TValue>>.CompareTo(PNLCellVM<TRow, TValue> other)
        {
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            return _comparer.Compare(value, other.value);
        }

        /// <summary>
        /// Any object that is not a cell of exactly this generic type, including null, throws
        /// ArgumentException.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            var r = obj as PNLCellVM<TRow, TValue>;
            if (r == null)
                throw new ArgumentException(string.Format("The specified object is not of type {0} (actually {1}).", typeof(PNLCellVM<TRow, TValue>), obj?.GetType()), nameof(obj));
            return _comparer.Compare(value, r.value);
        }
    }
}
